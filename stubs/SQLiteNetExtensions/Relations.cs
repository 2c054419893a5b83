// Stand-in for SQLiteNetExtensions (not served by any registry here), written from its callers:
// SqliteRepository reads, inserts, replaces and deletes database models "with children". This file
// finds the relations that the attributes describe and reads and writes the related rows through
// sqlite-net, with parameters in every statement.
using System.Collections;
using System.Reflection;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    /// <summary>
    /// The relations of a model type and the operations on them.
    /// </summary>
    internal static class Relations
    {
        /// <summary>
        /// Loads the related objects of the element. Its own relations are always loaded; with
        /// recursive, related objects load theirs too, through relations that cascade reads.
        /// </summary>
        public static void GetChildren(SQLiteConnection connection, object element, bool recursive)
        {
            GetChildren(connection, element, recursive, new HashSet<(Type, object)>());
        }

        /// <summary>
        /// Inserts the element (or replaces the row with its key) and writes its relations. With
        /// recursive, related objects of relations that cascade inserts are inserted first.
        /// </summary>
        public static void InsertWithChildren(SQLiteConnection connection, object element, bool replace, bool recursive)
        {
            InsertWithChildren(connection, element, replace, recursive, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        /// <summary>
        /// Deletes the element; with recursive, first the related objects of relations that cascade
        /// deletes, and the join rows of its many-to-many relations.
        /// </summary>
        public static void Delete(SQLiteConnection connection, object element, bool recursive)
        {
            Delete(connection, element, recursive, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        private static void GetChildren(SQLiteConnection connection, object element, bool recursive, HashSet<(Type, object)> loaded)
        {
            var type = element.GetType();
            var key = PrimaryKey(connection, element);
            if (!loaded.Add((type, key)))
            {
                return;
            }

            foreach (var (property, relation) in RelationProperties(type))
            {
                var related = ReadRelation(connection, element, key, property, relation);
                property.SetValue(element, related);
                if (recursive && relation.IsCascadeRead && related != null)
                {
                    foreach (var child in AsObjects(related))
                    {
                        GetChildren(connection, child, true, loaded);
                    }
                }
            }
        }

        private static object ReadRelation(SQLiteConnection connection, object element, object key, PropertyInfo property, RelationshipAttribute relation)
        {
            var originType = element.GetType();
            switch (relation)
            {
                case OneToManyAttribute _:
                {
                    var childType = ListItemType(property.PropertyType);
                    var childMapping = connection.GetMapping(childType);
                    var foreignKey = ForeignKeyColumn(childMapping, childType, originType);
                    var children = connection.Query(childMapping, $"select * from \"{childMapping.TableName}\" where \"{foreignKey.Name}\" = ?", key);
                    return ToList(property.PropertyType, childType, children);
                }
                case OneToOneAttribute _:
                {
                    var targetType = property.PropertyType;
                    var targetMapping = connection.GetMapping(targetType);
                    var ownKey = ForeignKeyProperty(originType, targetType);
                    if (ownKey != null)
                    {
                        var targetKey = ownKey.GetValue(element);
                        return targetKey == null ? null : connection.Find(targetKey, targetMapping);
                    }
                    var inverseKey = ForeignKeyColumn(targetMapping, targetType, originType);
                    return connection.Query(targetMapping, $"select * from \"{targetMapping.TableName}\" where \"{inverseKey.Name}\" = ? limit 1", key).FirstOrDefault();
                }
                case ManyToManyAttribute manyToMany:
                {
                    var otherType = ListItemType(property.PropertyType);
                    var otherMapping = connection.GetMapping(otherType);
                    var joinMapping = connection.GetMapping(manyToMany.IntermediateType);
                    var joinToOrigin = ForeignKeyColumn(joinMapping, manyToMany.IntermediateType, originType);
                    var joinToOther = ForeignKeyColumn(joinMapping, manyToMany.IntermediateType, otherType);
                    var others = connection.Query(otherMapping,
                        $"select * from \"{otherMapping.TableName}\" where \"{otherMapping.PK.Name}\" in " +
                        $"(select \"{joinToOther.Name}\" from \"{joinMapping.TableName}\" where \"{joinToOrigin.Name}\" = ?)", key);
                    return ToList(property.PropertyType, otherType, others);
                }
                default:
                    // Any other relation, such as many-to-one or a text blob, keeps the value its
                    // property already holds in this stub, and GetChildren sets that same value
                    // back; SQLiteNetExtensions reads a many-to-one through the element's foreign
                    // key and a text blob from its serialized column.
                    return property.GetValue(element);
            }
        }

        private static void InsertWithChildren(SQLiteConnection connection, object element, bool replace, bool recursive, HashSet<object> written)
        {
            if (!written.Add(element))
            {
                return;
            }

            var originType = element.GetType();
            var relations = RelationProperties(originType).ToList();

            // Objects that this element points at must have their keys before the element is written.
            foreach (var (property, relation) in relations.Where(r => r.Relation is OneToOneAttribute))
            {
                var ownKey = ForeignKeyProperty(originType, property.PropertyType);
                var target = property.GetValue(element);
                if (ownKey == null)
                {
                    continue;
                }
                if (target != null && recursive && relation.IsCascadeInsert)
                {
                    InsertWithChildren(connection, target, replace, true, written);
                }
                SetKey(ownKey, element, target == null ? null : PrimaryKey(connection, target));
            }

            // A new element under an auto-increment key (still 0) is inserted, so that it gets its
            // own key rather than replacing the row with key 0.
            var pk = connection.GetMapping(originType).PK;
            if (replace && !(pk != null && pk.IsAutoInc && Convert.ToInt64(pk.GetValue(element)) == 0))
            {
                connection.InsertOrReplace(element);
            }
            else
            {
                connection.Insert(element);
            }

            var key = PrimaryKey(connection, element);
            foreach (var (property, relation) in relations)
            {
                var related = property.GetValue(element);
                switch (relation)
                {
                    case OneToManyAttribute _:
                    {
                        var childType = ListItemType(property.PropertyType);
                        var foreignKey = ForeignKeyProperty(childType, originType);
                        foreach (var child in AsObjects(related))
                        {
                            SetKey(foreignKey, child, key);
                            WriteRelated(connection, child, replace, recursive && relation.IsCascadeInsert, written);
                        }
                        break;
                    }
                    case OneToOneAttribute _ when ForeignKeyProperty(originType, property.PropertyType) == null && related != null:
                    {
                        var inverseKey = ForeignKeyProperty(property.PropertyType, originType);
                        SetKey(inverseKey, related, key);
                        WriteRelated(connection, related, replace, recursive && relation.IsCascadeInsert, written);
                        break;
                    }
                    case ManyToManyAttribute manyToMany:
                    {
                        var otherType = ListItemType(property.PropertyType);
                        var joinMapping = connection.GetMapping(manyToMany.IntermediateType);
                        var joinToOrigin = ForeignKeyColumn(joinMapping, manyToMany.IntermediateType, originType);
                        var joinToOther = ForeignKeyColumn(joinMapping, manyToMany.IntermediateType, otherType);
                        connection.Execute($"delete from \"{joinMapping.TableName}\" where \"{joinToOrigin.Name}\" = ?", key);
                        foreach (var other in AsObjects(related))
                        {
                            if (recursive && relation.IsCascadeInsert)
                            {
                                InsertWithChildren(connection, other, replace, true, written);
                            }
                            var join = Activator.CreateInstance(manyToMany.IntermediateType);
                            joinToOrigin.SetValue(join, ConvertKey(key, joinToOrigin.ColumnType));
                            joinToOther.SetValue(join, ConvertKey(PrimaryKey(connection, other), joinToOther.ColumnType));
                            connection.Insert(join);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a related object whose key to the element was just set: inserted with its own
        /// children when the relation cascades inserts, else only its key column is updated.
        /// </summary>
        private static void WriteRelated(SQLiteConnection connection, object related, bool replace, bool insert, HashSet<object> written)
        {
            if (insert)
            {
                InsertWithChildren(connection, related, replace, true, written);
            }
            else
            {
                connection.Update(related);
            }
        }

        private static void Delete(SQLiteConnection connection, object element, bool recursive, HashSet<object> deleted)
        {
            if (!deleted.Add(element))
            {
                return;
            }

            if (recursive)
            {
                var originType = element.GetType();
                var key = PrimaryKey(connection, element);
                foreach (var (property, relation) in RelationProperties(originType))
                {
                    if (relation is ManyToManyAttribute manyToMany)
                    {
                        var joinMapping = connection.GetMapping(manyToMany.IntermediateType);
                        var joinToOrigin = ForeignKeyColumn(joinMapping, manyToMany.IntermediateType, originType);
                        connection.Execute($"delete from \"{joinMapping.TableName}\" where \"{joinToOrigin.Name}\" = ?", key);
                    }
                    if (relation.IsCascadeDelete)
                    {
                        foreach (var child in AsObjects(property.GetValue(element)))
                        {
                            Delete(connection, child, true, deleted);
                        }
                    }
                }
            }

            connection.Delete(element);
        }

        private static IEnumerable<(PropertyInfo Property, RelationshipAttribute Relation)> RelationProperties(Type type)
        {
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var relation = property.GetCustomAttribute<RelationshipAttribute>(true);
                if (relation != null && property.CanWrite)
                {
                    yield return (property, relation);
                }
            }
        }

        /// <summary>
        /// The property of the type that is a [ForeignKey] to the foreign type, or null.
        /// </summary>
        private static PropertyInfo ForeignKeyProperty(Type type, Type foreignType)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType == foreignType);
        }

        private static TableMapping.Column ForeignKeyColumn(TableMapping mapping, Type type, Type foreignType)
        {
            // Foreign keys are found only through a [ForeignKey] attribute that names the foreign
            // type, so a type with two such properties to one type always resolves to the first;
            // SQLiteNetExtensions also accepts foreign-key property names given on the
            // relationship attribute, which this stub never reads.
            var property = ForeignKeyProperty(type, foreignType)
                ?? throw new InvalidOperationException($"{type.Name} has no [ForeignKey(typeof({foreignType.Name}))] property.");
            return mapping.FindColumnWithPropertyName(property.Name);
        }

        private static object PrimaryKey(SQLiteConnection connection, object element)
        {
            var mapping = connection.GetMapping(element.GetType());
            return mapping.PK?.GetValue(element);
        }

        private static void SetKey(PropertyInfo foreignKey, object element, object key)
        {
            if (foreignKey == null)
            {
                return;
            }
            foreignKey.SetValue(element, key == null ? DefaultOf(foreignKey.PropertyType) : ConvertKey(key, foreignKey.PropertyType));
        }

        private static object ConvertKey(object key, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            return key == null || target.IsInstanceOfType(key) ? key : Convert.ChangeType(key, target);
        }

        private static object DefaultOf(Type type)
        {
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        }

        private static Type ListItemType(Type listType)
        {
            return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments().First();
        }

        private static object ToList(Type listType, Type itemType, IEnumerable<object> items)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
            foreach (var item in items)
            {
                list.Add(item);
            }
            if (listType.IsArray)
            {
                var array = Array.CreateInstance(itemType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return list;
        }

        private static IEnumerable<object> AsObjects(object related)
        {
            if (related == null)
            {
                return Enumerable.Empty<object>();
            }
            return related is IEnumerable items && !(related is string) ? items.Cast<object>().Where(i => i != null).ToList() : new[] { related };
        }
    }
}
