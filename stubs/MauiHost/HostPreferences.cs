// Stands in for the Windows platform's Preferences and SecureStorage: values are kept in files
// under the host's data folder, one file per shared name.
using System.Globalization;
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace MauiHost
{
    /// <summary>
    /// A set of string values kept in one JSON file, written again on every change.
    /// </summary>
    sealed class HostValueFile
    {
        readonly string _path;
        readonly Dictionary<string, string> _values;

        public HostValueFile(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
                : new();
        }

        public bool TryGet(string key, out string value)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out value);
            }
        }

        public void Set(string key, string value)
        {
            lock (_values)
            {
                _values[key] = value;
                Save();
            }
        }

        public bool Remove(string key)
        {
            lock (_values)
            {
                var removed = _values.Remove(key);
                Save();
                return removed;
            }
        }

        public void Clear()
        {
            lock (_values)
            {
                _values.Clear();
                Save();
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(_values));
        }
    }

    /// <summary>
    /// Preferences in files under the data folder's Preferences folder. Values are written in the
    /// invariant culture; a value that does not read back as the asked type gives the default.
    /// </summary>
    sealed class HostPreferences : IPreferences
    {
        const string DefaultSharedName = "preferences";

        readonly string _folder;
        readonly Dictionary<string, HostValueFile> _files = new();

        public HostPreferences(string dataFolder)
        {
            _folder = Path.Combine(dataFolder, "Preferences");
        }

        public bool ContainsKey(string key, string sharedName = null) => File(sharedName).TryGet(key, out _);

        public void Remove(string key, string sharedName = null) => File(sharedName).Remove(key);

        public void Clear(string sharedName = null) => File(sharedName).Clear();

        public void Set<T>(string key, T value, string sharedName = null)
        {
            // As on the platforms, setting null removes the key.
            if (value is null)
            {
                Remove(key, sharedName);
                return;
            }

            string text = value switch
            {
                DateTime dateTime => dateTime.ToBinary().ToString(CultureInfo.InvariantCulture),
                DateTimeOffset dateTimeOffset => dateTimeOffset.ToString("O", CultureInfo.InvariantCulture),
                IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };

            File(sharedName).Set(key, text);
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            if (!File(sharedName).TryGet(key, out var text))
            {
                return defaultValue;
            }

            try
            {
                object value = typeof(T) == typeof(DateTime)
                    ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
                    : typeof(T) == typeof(DateTimeOffset)
                        ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                        : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                return (T)value;
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }

        HostValueFile File(string sharedName)
        {
            var name = string.IsNullOrEmpty(sharedName) ? DefaultSharedName : sharedName;

            lock (_files)
            {
                if (!_files.TryGetValue(name, out var file))
                {
                    file = new HostValueFile(Path.Combine(_folder, name + ".json"));
                    _files.Add(name, file);
                }

                return file;
            }
        }
    }

    /// <summary>
    /// Secure storage in one file under the data folder, readable by the current user only.
    /// </summary>
    sealed class HostSecureStorage : ISecureStorage
    {
        readonly HostValueFile _file;
        readonly string _path;

        public HostSecureStorage(string dataFolder)
        {
            _path = Path.Combine(dataFolder, "SecureStorage", "securestorage.json");
            _file = new HostValueFile(_path);
        }

        public Task<string> GetAsync(string key) => Task.FromResult(_file.TryGet(key, out var value) ? value : null);

        public Task SetAsync(string key, string value)
        {
            ArgumentNullException.ThrowIfNull(value);

            // This stub writes the value into its JSON file as plain text, whereas MAUI's
            // SecureStorage on Windows encrypts each value before storing it.
            _file.Set(key, value);

            if (!OperatingSystem.IsWindows())
            {
                System.IO.File.SetUnixFileMode(_path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            }

            return Task.CompletedTask;
        }

        public bool Remove(string key) => _file.Remove(key);

        public void RemoveAll() => _file.Clear();
    }
}
