using System.Linq.Expressions;

namespace NordeTor.UI.Services.SqliteService;

/// <summary>
/// Generic SQLite-net repository for table T. The WithChildren variants go through
/// SQLiteNetExtensions and load or write foreign-key associations, descending the whole tree only
/// when recursive is true. FindRecordsWithChildren is the only one whose recursive flag defaults to
/// true; the rest default to false.
/// </summary>
public interface ISqliteRepository<T>
{
    /// <summary>
    /// Returns all records of a table
    /// </summary>
    public Task<IEnumerable<T>> GetAllRecords();

    /// <summary>
    /// Returns all records of a table including
    /// FK associations.
    /// </summary>
    /// <param name="recursive">True will eager load all children</param>
    public Task<IEnumerable<T>> GetAllRecordsWithChildren(bool recursive = false);

    /// <summary>
    /// Returns a record based on the primary key
    /// </summary>
    public Task<T> GetRecordById(long pk);

    /// <summary>
    /// Returns a record based on a linq expression passed as argument.
    /// </summary>
    public Task<T> GetRecord(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// Returns a single record including associations.
    /// </summary>
    /// <param name="pk">Primary key</param>
    /// <param name="recursive">If true scope loads all children recursively.</param>
    public Task<T> GetRecordWithChildren(long pk, bool recursive = false);

    /// <summary>
    /// Returns a list of records which are matching a linq expression
    /// </summary>
    public Task<IEnumerable<T>> FindRecords(Expression<Func<T, bool>> predicate);

    /// <summary>
    /// Return records with associations.
    /// </summary>
    /// <param name="predicate">Linq expression to match</param>
    /// <param name="recursive">True will load all associations recursively</param>
    public Task<IEnumerable<T>> FindRecordsWithChildren(Expression<Func<T, bool>> predicate, bool recursive = true);

    /// <summary>
    /// Add a record into the table
    /// </summary>
    /// <param name="record">Model class</param>
    public Task<bool> AddRecord(T record);

    /// <summary>
    /// Add records into the table at once.
    /// </summary>
    public Task<bool> AddRecords(IEnumerable<T> records);

    /// <summary>
    /// Update a record into the table
    /// </summary>
    /// <param name="record">Model class</param>
    public Task<bool> UpdateRecord(T record);

    /// <summary>
    /// Update a list of records at once.
    /// </summary>
    public Task<bool> UpdateRecords(IEnumerable<T> records);

    /// <summary>
    /// Delete a record from the table 
    /// </summary>
    /// <param name="record">Model class</param>
    public Task<bool> DeleteRecord(T record);

    /// <summary>
    /// Deletes the record with its children.
    /// Its a override for scenarios when the record has
    /// Foriegn Key references.
    /// </summary>
    public Task DeleteRecordWithChildren(T record);

    /// <summary>
    /// Deletes a record from the table based on primary key
    /// </summary>
    public Task<bool> DeleteRecord(object primaryKey);

    /// <summary>
    /// Adds a record to a table with its associations
    /// </summary>
    /// <param name="recursive"> True will load children recursively</param>
    public Task AddRecordWithChildren(T record, bool recursive = false);

    /// <summary>
    /// Adds multiple records to a table with their children associations.
    /// </summary>
    /// <param name="recursive"> True will load children recursively</param>
    public Task AddRecordsWithChildren(IEnumerable<T> records, bool recursive = false);

    /// <summary>
    /// This methods performs either add/update operation depending on whether the
    /// records already exist or are being added newly in DB.
    /// Used for records with children references.
    /// </summary>
    /// <param name="recursive">True = performs insert/update on entire children tree</param>
    public Task AddOrUpdateRecordWithChildren(T record, bool recursive = false);

    /// <summary>
    /// Same as AddOrUpdateRecordWithChildren but operates on
    /// multiple records.
    /// </summary>
    public Task AddOrUpdateRecordsWithChildren(IEnumerable<T> records, bool recursive = false);

    /// <summary>
    /// Returns the number of records in the table.
    /// </summary>
    public Task<int> GetNumberOfRecords();

    /// <summary>
    /// Executes a write query and returns the number of affected rows.
    /// </summary>
    public Task<int> ExecuteQuery(string query, params object[] args);

    /// <summary>
    /// Queries DB table in batches. The batch size parameter decide the number
    /// of records fetched per call.
    /// After processing each batch of records the offset is increased by batch size
    /// for the next call to fetch records.
    /// When this method returns a null value it means no records are left in the table to read.
    /// </summary>
    public Task<IEnumerable<T>> GetRecordsInBatchAsync(int batchSize);

    /// <summary>
    /// Delete records from a table in batches based on the primary key in the given list.
    /// </summary>
    /// <param name="primaryKeys">List of primary keys</param>
    public Task<int> DeleteRecordsAsync(IEnumerable<int> primaryKeys);
}
