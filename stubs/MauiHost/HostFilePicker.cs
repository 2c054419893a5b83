// Stands in for the Windows platform's FilePicker (the system's file open dialog): a pick stays
// open, as the dialog does, until it is answered with the files chosen or cancelled.
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace MauiHost
{
    /// <summary>
    /// An open file pick: what the dialog shows (its title, the file types it offers, whether it
    /// takes several files), waiting for its answer.
    /// </summary>
    public sealed class HostFilePick
    {
        readonly TaskCompletionSource<IEnumerable<FileResult>> _answer = new(TaskCreationOptions.RunContinuationsAsynchronously);

        internal HostFilePick(PickOptions options, bool allowMultiple)
        {
            Title = options?.PickerTitle;
            FileTypes = options?.FileTypes?.Value?.ToList() ?? new List<string>();
            AllowMultiple = allowMultiple;
        }

        public string Title { get; }

        /// <summary>
        /// The extensions the dialog filters by (".csv"); empty for any file.
        /// </summary>
        public IReadOnlyList<string> FileTypes { get; }

        public bool AllowMultiple { get; }

        internal Task<IEnumerable<FileResult>> Answer => _answer.Task;

        /// <summary>
        /// Picks the files at the paths (one unless the pick takes several), as the dialog's Open
        /// button does.
        /// </summary>
        public void Choose(params string[] paths)
        {
            if (paths.Length == 0 || (paths.Length > 1 && !AllowMultiple))
            {
                throw new ArgumentException(AllowMultiple ? "Pick one file or more." : "Pick one file.", nameof(paths));
            }

            _answer.TrySetResult(paths.Select(p => HostFileResult.Create(Path.GetFullPath(p))).ToList());
        }

        /// <summary>
        /// Closes the dialog with nothing picked.
        /// </summary>
        public void Cancel() => _answer.TrySetResult(null);
    }

    /// <summary>
    /// Shows one pick at a time, as the modal dialog does; a cancelled pick gives null.
    /// </summary>
    sealed class HostFilePicker : IFilePicker
    {
        HostFilePick _open;

        /// <summary>
        /// The pick waiting for its answer; null while none is open.
        /// </summary>
        public HostFilePick Open => _open;

        public async Task<FileResult> PickAsync(PickOptions options = null) =>
            (await PickAsync(options, false))?.FirstOrDefault();

        public Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null) =>
            PickAsync(options, true);

        async Task<IEnumerable<FileResult>> PickAsync(PickOptions options, bool allowMultiple)
        {
            var pick = new HostFilePick(options, allowMultiple);
            // A new pick closes one left open, as the platform cancels the earlier call.
            Interlocked.Exchange(ref _open, pick)?.Cancel();
            try
            {
                return await pick.Answer;
            }
            finally
            {
                Interlocked.CompareExchange(ref _open, null, pick);
            }
        }
    }

    /// <summary>
    /// A picked file. Essentials reads a file only in its platform builds (the reading is internal
    /// to it), so the type is made at run time: a FileResult whose reading opens the file on
    /// disk, made the way DispatchProxy reaches internal members.
    /// </summary>
    static class HostFileResult
    {
        static readonly Lazy<Type> _type = new(Build);

        public static FileResult Create(string fullPath) => (FileResult)Activator.CreateInstance(_type.Value, fullPath);

        /// <summary>
        /// Called by the made type's PlatformOpenReadAsync.
        /// </summary>
        public static Task<Stream> OpenRead(FileBase file) => Task.FromResult<Stream>(File.OpenRead(file.FullPath));

        static Type Build()
        {
            var essentials = typeof(FileBase).Assembly.GetName().Name;
            var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("MauiHost.Files"), AssemblyBuilderAccess.Run);
            assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(IgnoresAccessChecksToAttribute).GetConstructor(new[] { typeof(string) }), new object[] { essentials }));
            assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(IgnoresAccessChecksToAttribute).GetConstructor(new[] { typeof(string) }), new object[] { typeof(HostFileResult).Assembly.GetName().Name }));
            var type = assembly.DefineDynamicModule("MauiHost.Files").DefineType("MauiHost.PickedFile", TypeAttributes.Public | TypeAttributes.Sealed, typeof(FileResult));

            var constructor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(string) });
            var il = constructor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(FileResult).GetConstructor(new[] { typeof(string) }));
            il.Emit(OpCodes.Ret);

            var platformRead = typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? throw new MissingMethodException(typeof(FileBase).FullName, "PlatformOpenReadAsync");
            var read = type.DefineMethod(platformRead.Name, MethodAttributes.Assembly | MethodAttributes.Virtual | MethodAttributes.HideBySig, platformRead.ReturnType, Type.EmptyTypes);
            il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(HostFileResult).GetMethod(nameof(OpenRead)));
            il.Emit(OpCodes.Ret);
            type.DefineMethodOverride(read, platformRead);

            return type.CreateType();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets an assembly reach another's internal members at run time (the runtime reads it by
    /// name); the picked files' type is made with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    sealed class IgnoresAccessChecksToAttribute : Attribute
    {
        public IgnoresAccessChecksToAttribute(string assemblyName)
        {
            AssemblyName = assemblyName;
        }

        public string AssemblyName { get; }
    }
}
