namespace LorraVex.HOBO
{
    /// <summary>
    /// Outcome of a file import. Success and Fail are distinct from InvalidFiles; FilesNotSelected
    /// means the user picked nothing.
    /// </summary>
    public enum FileImportResult
    {
        InvalidFiles,
        Success,
        Fail,
        FilesNotSelected,
        // Nothing was left to migrate. No file gives its value: the next one is assigned.
        NoFilesToMigrate
    }
}
