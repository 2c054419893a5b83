namespace NordeTor.UI.Models.Database.Enums
{
    /// <summary>
    /// How a profile's logger gets its data to the cloud.
    /// </summary>
    public enum UploadOptionType
    {
        HOBOConnect,
        Gateway,
        Local
    }
}
