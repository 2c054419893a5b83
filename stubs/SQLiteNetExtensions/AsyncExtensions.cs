// Stand-in for SQLiteNetExtensionsAsync (not served by any registry here), written from its only
// caller, SqliteRepository: the WithChildren reads and writes and the recursive delete on an async
// sqlite-net connection. Each runs in one transaction of the connection.
using System.Collections;
using System.Linq.Expressions;
using SQLite;
using SQLiteNetExtensions.Extensions;

namespace SQLiteNetExtensionsAsync.Extensions
{
    /// <summary>
    /// Reading and writing models together with their related objects.
    /// </summary>
    public static class AsyncExtensions
    {
        /// <summary>
        /// Reads the rows that match the filter (all rows without one), each with its related objects.
        /// </summary>
        public static async Task<List<T>> GetAllWithChildrenAsync<T>(this SQLiteAsyncConnection connection, Expression<Func<T, bool>> filter = null, bool recursive = false)
            where T : new()
        {
            List<T> elements = null;
            await connection.RunInTransactionAsync(c =>
            {
                var table = c.Table<T>();
                elements = (filter == null ? table : table.Where(filter)).ToList();
                foreach (var element in elements)
                {
                    Relations.GetChildren(c, element, recursive);
                }
            });
            return elements;
        }

        /// <summary>
        /// Reads the row with the primary key, with its related objects; throws when there is none.
        /// </summary>
        public static async Task<T> GetWithChildrenAsync<T>(this SQLiteAsyncConnection connection, object pk, bool recursive = false)
            where T : new()
        {
            T element = default;
            await connection.RunInTransactionAsync(c =>
            {
                element = c.Get<T>(pk);
                Relations.GetChildren(c, element, recursive);
            });
            return element;
        }

        public static Task InsertWithChildrenAsync(this SQLiteAsyncConnection connection, object element, bool recursive = false)
        {
            return connection.RunInTransactionAsync(c => Relations.InsertWithChildren(c, element, false, recursive));
        }

        public static Task InsertOrReplaceWithChildrenAsync(this SQLiteAsyncConnection connection, object element, bool recursive = false)
        {
            return connection.RunInTransactionAsync(c => Relations.InsertWithChildren(c, element, true, recursive));
        }

        public static Task InsertAllWithChildrenAsync(this SQLiteAsyncConnection connection, IEnumerable elements, bool recursive = false)
        {
            return connection.RunInTransactionAsync(c =>
            {
                foreach (var element in elements)
                {
                    Relations.InsertWithChildren(c, element, false, recursive);
                }
            });
        }

        public static Task InsertOrReplaceAllWithChildrenAsync(this SQLiteAsyncConnection connection, IEnumerable elements, bool recursive = false)
        {
            return connection.RunInTransactionAsync(c =>
            {
                foreach (var element in elements)
                {
                    Relations.InsertWithChildren(c, element, true, recursive);
                }
            });
        }

        /// <summary>
        /// Deletes the element; with recursive, its related objects of relations that cascade deletes too.
        /// </summary>
        public static Task DeleteAsync(this SQLiteAsyncConnection connection, object element, bool recursive)
        {
            return connection.RunInTransactionAsync(c => Relations.Delete(c, element, recursive));
        }
    }
}
