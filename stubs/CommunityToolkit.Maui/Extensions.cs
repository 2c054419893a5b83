// Stand-in for CommunityToolkit.Maui (not served by any registry here), written from its callers:
// ToObservableCollection on query results, HideKeyboardAsync on entries, FolderPicker.Default.
using System.Collections.ObjectModel;

namespace CommunityToolkit.Maui.Core.Extensions
{
    /// <summary>
    /// Collection helpers.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Copies the items into a new observable collection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
        {
            return new ObservableCollection<T>(collection);
        }
    }
}

namespace CommunityToolkit.Maui.Core.Platform
{
    /// <summary>
    /// Soft keyboard helpers.
    /// </summary>
    public static class KeyboardExtensions
    {
        /// <summary>
        /// Hides the keyboard of the input by taking the focus from it; true when it had the focus.
        /// </summary>
        public static Task<bool> HideKeyboardAsync(this InputView targetView, CancellationToken token = default)
        {
            var wasFocused = targetView.IsFocused;
            targetView.Unfocus();
            return Task.FromResult(wasFocused);
        }
    }
}

namespace CommunityToolkit.Maui.Core.Primitives
{
    /// <summary>
    /// A folder on disk.
    /// </summary>
    public class Folder
    {
        public Folder(string path, string name)
        {
            Path = path;
            Name = name;
        }

        public string Path { get; }

        public string Name { get; }
    }
}

namespace CommunityToolkit.Maui.Storage
{
    using CommunityToolkit.Maui.Core.Primitives;

    /// <summary>
    /// Lets the user pick a folder.
    /// </summary>
    public interface IFolderPicker
    {
        Task<FolderPickerResult> PickAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// The picked folder, or why none was picked.
    /// </summary>
    public class FolderPickerResult
    {
        public FolderPickerResult(Folder folder, Exception exception)
        {
            Folder = folder;
            Exception = exception;
        }

        public Folder Folder { get; }

        public Exception Exception { get; }

        public bool IsSuccessful => Exception == null && Folder != null;
    }

    /// <summary>
    /// The folder picker of this host.
    /// </summary>
    public static class FolderPicker
    {
        public static IFolderPicker Default { get; } = new NoDialogFolderPicker();

        /// <summary>
        /// This host shows no dialogs, so no folder can be picked: the result tells so.
        /// </summary>
        private sealed class NoDialogFolderPicker : IFolderPicker
        {
            public Task<FolderPickerResult> PickAsync(CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new FolderPickerResult(null, new NotSupportedException("This host has no folder picker dialog.")));
            }
        }
    }
}
