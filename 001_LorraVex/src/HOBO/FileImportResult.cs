namespace LorraVex.HOBO
{
    /// <summary>
    /// Outcome of a file import. Success and Fail are distinct from InvalidFiles.
    /// </summary>
    public enum FileImportResult
    {
        InvalidFiles,
        Success,
        Fail
    }
}
