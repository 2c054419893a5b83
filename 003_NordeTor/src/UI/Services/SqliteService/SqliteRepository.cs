using System.Linq.Expressions;
using SQLite;
using SQLiteNetExtensionsAsync.Extensions;

namespace NordeTor.UI.Services.SqliteService;

/// <summary>
/// sqlite-net repository for table T over the shared connection. The WithChildren variants go
/// through SQLiteNetExtensions.
/// </summary>
public class SqliteRepository<T> : ISqliteRepository<T> where T : new()
{
    /// <summary>
    /// SQLite allows at most 999 parameters in one statement.
    /// </summary>
    private const int MaxParametersPerStatement = 500;

    private readonly ISqliteConnectionProvider _sqliteConnectionProvider;

    /// <summary>
    /// Position of the next batch read by GetRecordsInBatchAsync.
    /// </summary>
    private int _batchOffset;

    public SqliteRepository(ISqliteConnectionProvider sqliteConnectionProvider)
    {
        _sqliteConnectionProvider = sqliteConnectionProvider;
    }

    private SQLiteAsyncConnection Connection => _sqliteConnectionProvider.SqliteAsyncConnection;

    public async Task<IEnumerable<T>> GetAllRecords()
    {
        return await Connection.Table<T>().ToListAsync();
    }

    public async Task<IEnumerable<T>> GetAllRecordsWithChildren(bool recursive = false)
    {
        return await Connection.GetAllWithChildrenAsync<T>(null, recursive);
    }

    /// <summary>
    /// Returns null when no record has that key.
    /// </summary>
    public Task<T> GetRecordById(long pk)
    {
        return Connection.FindAsync<T>(pk);
    }

    /// <summary>
    /// Returns the first match; throws InvalidOperationException when no record matches.
    /// </summary>
    public Task<T> GetRecord(Expression<Func<T, bool>> predicate)
    {
        return Connection.Table<T>().Where(predicate).FirstAsync();
    }

    public Task<T> GetRecordWithChildren(long pk, bool recursive = false)
    {
        return Connection.GetWithChildrenAsync<T>(pk, recursive);
    }

    public async Task<IEnumerable<T>> FindRecords(Expression<Func<T, bool>> predicate)
    {
        return await Connection.Table<T>().Where(predicate).ToListAsync();
    }

    public async Task<IEnumerable<T>> FindRecordsWithChildren(Expression<Func<T, bool>> predicate, bool recursive = true)
    {
        return await Connection.GetAllWithChildrenAsync(predicate, recursive);
    }

    public async Task<bool> AddRecord(T record)
    {
        return await Connection.InsertAsync(record) > 0;
    }

    public async Task<bool> AddRecords(IEnumerable<T> records)
    {
        return await Connection.InsertAllAsync(records) > 0;
    }

    public async Task<bool> UpdateRecord(T record)
    {
        return await Connection.UpdateAsync(record) > 0;
    }

    public async Task<bool> UpdateRecords(IEnumerable<T> records)
    {
        return await Connection.UpdateAllAsync(records) > 0;
    }

    public async Task<bool> DeleteRecord(T record)
    {
        return await Connection.DeleteAsync(record) > 0;
    }

    public Task DeleteRecordWithChildren(T record)
    {
        return Connection.DeleteAsync(record, true);
    }

    public async Task<bool> DeleteRecord(object primaryKey)
    {
        return await Connection.DeleteAsync<T>(primaryKey) > 0;
    }

    public Task AddRecordWithChildren(T record, bool recursive = false)
    {
        return Connection.InsertWithChildrenAsync(record, recursive);
    }

    public Task AddRecordsWithChildren(IEnumerable<T> records, bool recursive = false)
    {
        return Connection.InsertAllWithChildrenAsync(records, recursive);
    }

    public Task AddOrUpdateRecordWithChildren(T record, bool recursive = false)
    {
        return Connection.InsertOrReplaceWithChildrenAsync(record, recursive);
    }

    public Task AddOrUpdateRecordsWithChildren(IEnumerable<T> records, bool recursive = false)
    {
        return Connection.InsertOrReplaceAllWithChildrenAsync(records, recursive);
    }

    public Task<int> GetNumberOfRecords()
    {
        return Connection.Table<T>().CountAsync();
    }

    public Task<int> ExecuteQuery(string query, params object[] args)
    {
        return Connection.ExecuteAsync(query, args);
    }

    /// <summary>
    /// Reads the next batch in primary-key order and moves the offset past it. Returns null, and
    /// starts over at the first record, once no records are left.
    /// </summary>
    public async Task<IEnumerable<T>> GetRecordsInBatchAsync(int batchSize)
    {
        var mapping = await Connection.GetMappingAsync<T>();
        var records = await Connection.QueryAsync<T>(
            $"SELECT * FROM \"{mapping.TableName}\" ORDER BY \"{mapping.PK.Name}\" LIMIT ? OFFSET ?",
            batchSize, _batchOffset);

        if (records.Count == 0)
        {
            _batchOffset = 0;
            return null;
        }

        _batchOffset += records.Count;
        return records;
    }

    /// <summary>
    /// Deletes in chunks, the keys passed as parameters. The deleted records were read before the
    /// batch offset, so the offset moves back by the number deleted and the next batch starts at
    /// the first record not yet read.
    /// </summary>
    public async Task<int> DeleteRecordsAsync(IEnumerable<int> primaryKeys)
    {
        var mapping = await Connection.GetMappingAsync<T>();
        var keys = primaryKeys.ToList();
        int deleted = 0;

        foreach (var chunk in keys.Chunk(MaxParametersPerStatement))
        {
            var placeholders = string.Join(",", chunk.Select(_ => "?"));
            deleted += await Connection.ExecuteAsync(
                $"DELETE FROM \"{mapping.TableName}\" WHERE \"{mapping.PK.Name}\" IN ({placeholders})",
                chunk.Cast<object>().ToArray());
        }

        _batchOffset = Math.Max(0, _batchOffset - deleted);
        return deleted;
    }
}
