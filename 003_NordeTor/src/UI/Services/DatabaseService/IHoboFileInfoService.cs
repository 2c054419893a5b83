using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Keeps the records of read-out data files and their upload state.
    /// </summary>
    public interface IHoboFileInfoService
    {
        Task AddOrUpdateDataFile(HoboFileInfoModel hoboFileInfo);

        Task<List<HoboFileInfoModel>?> GetHoboFiles();

        Task<bool> DeleteHoboFileInfo(string fileName);
    }
}
