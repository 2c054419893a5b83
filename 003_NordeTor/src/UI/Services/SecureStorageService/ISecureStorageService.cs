namespace NordeTor.UI.Services.SecureStorageService;

/// <summary>
/// Keeps string values by key in the platform's secure storage.
/// </summary>
public interface ISecureStorageService
{
    /// <summary>
    /// Returns null when nothing is stored under the key.
    /// </summary>
    Task<string> GetAsync(string key);

    Task SetAsync(string key, string value);

    /// <summary>
    /// Removes every stored value.
    /// </summary>
    void RemoveAll();
}
