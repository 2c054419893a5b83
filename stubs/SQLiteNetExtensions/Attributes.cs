// Stand-in for SQLiteNetExtensions (not served by any registry here), written from its callers: the
// database models mark foreign keys with [ForeignKey(typeof(Target))] and relations with
// [OneToOne], [OneToMany] and [ManyToMany(typeof(Intermediate))], each with CascadeOperations.
using SQLite;

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// Which operations a relation passes on to the related objects.
    /// </summary>
    [Flags]
    public enum CascadeOperation
    {
        None = 0,
        CascadeRead = 1 << 0,
        CascadeInsert = 1 << 1,
        CascadeDelete = 1 << 2,
        All = CascadeRead | CascadeInsert | CascadeDelete,
    }

    /// <summary>
    /// A column that holds the primary key of a row of another table. The column is indexed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : IndexedAttribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        /// <summary>The type whose table the key points into.</summary>
        public Type ForeignType { get; }
    }

    /// <summary>
    /// A property that holds related objects rather than a column; sqlite-net ignores it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class RelationshipAttribute : IgnoreAttribute
    {
        /// <summary>The operations passed on to the related objects.</summary>
        public CascadeOperation CascadeOperations { get; set; }

        internal bool IsCascadeRead => CascadeOperations.HasFlag(CascadeOperation.CascadeRead);

        internal bool IsCascadeInsert => CascadeOperations.HasFlag(CascadeOperation.CascadeInsert);

        internal bool IsCascadeDelete => CascadeOperations.HasFlag(CascadeOperation.CascadeDelete);
    }

    /// <summary>
    /// One related object. The key is either a [ForeignKey] of this type pointing at the related
    /// type, or a [ForeignKey] of the related type pointing back at this one.
    /// </summary>
    public class OneToOneAttribute : RelationshipAttribute
    {
    }

    /// <summary>
    /// A list of related objects, each with a [ForeignKey] pointing back at this type.
    /// </summary>
    public class OneToManyAttribute : RelationshipAttribute
    {
    }

    /// <summary>
    /// A list of related objects joined through an intermediate table that has a [ForeignKey] to
    /// each side.
    /// </summary>
    public class ManyToManyAttribute : RelationshipAttribute
    {
        public ManyToManyAttribute(Type intermediateType)
        {
            IntermediateType = intermediateType;
        }

        public Type IntermediateType { get; }
    }
}
