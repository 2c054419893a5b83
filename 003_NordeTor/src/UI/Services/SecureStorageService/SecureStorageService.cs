/*
 * Passes every call straight to the default MAUI SecureStorage instance, so callers depend on
 * ISecureStorageService rather than the static platform API.
 */
using Microsoft.Maui.Storage;

namespace NordeTor.UI.Services.SecureStorageService;

/// <summary>
/// Wraps MAUI SecureStorage.
/// </summary>
public class SecureStorageService : ISecureStorageService
{
    public Task<string> GetAsync(string key)
    {
        return SecureStorage.Default.GetAsync(key);
    }

    public Task SetAsync(string key, string value)
    {
        return SecureStorage.Default.SetAsync(key, value);
    }

    /// <summary>
    /// This call is synchronous and clears every stored key, not only keys this service wrote.
    /// </summary>
    public void RemoveAll()
    {
        SecureStorage.Default.RemoveAll();
    }
}
