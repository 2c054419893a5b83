/*
 * Stores upload information for files in SQLite, keyed in practice by FileName. After each
 * successful save it publishes HoboFileUploadStatusUpdatedMessage through GalraLio.AppMessenger,
 * so other parts of the app learn the file's new status. Loading returns all rows, and deleting
 * removes the row that matches a file name.
 */
using NordeTor.UI.Models.Database;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Services.SqliteService;
using System.Diagnostics;

namespace NordeTor.UI.Services.DatabaseService
{
    public class HoboFileInfoService : IHoboFileInfoService
    {
        private readonly ISqliteRepository<HoboFileInfoModel> _hobofileInfoRepository;

        public HoboFileInfoService(ISqliteRepository<HoboFileInfoModel> hobofileInfoRepository)
        {
            _hobofileInfoRepository = hobofileInfoRepository;
        }

        public async Task AddOrUpdateDataFile(HoboFileInfoModel hoboFileInfo)
        {

            try
            {
                await _hobofileInfoRepository.AddOrUpdateRecordWithChildren(hoboFileInfo, true);

                // Published only after the save returns; on failure the catch runs instead and no
                // message is sent. The message carries the file name and the saved model.
                GalraLio.AppMessenger.Publish(new HoboFileUploadStatusUpdatedMessage(hoboFileInfo.FileName,
                                                                                             hoboFileInfo));
            }
            catch (Exception e)
            {
                this._LogError("Error While Adding or Updating Record. " + e.StackTrace, "");
            }
        }
        /// <summary>
        /// Has no try/catch, so repository errors reach the caller. The cast requires the
        /// repository to hand back a List&lt;HoboFileInfoModel&gt; instance.
        /// </summary>
        public async Task<List<HoboFileInfoModel>?> GetHoboFiles()
        {
            return (List<HoboFileInfoModel>?)await _hobofileInfoRepository.GetAllRecords();
        }

        public async Task<bool> DeleteHoboFileInfo(string fileName)
        {
            try
            {
                // Fetch the existing record
                HoboFileInfoModel? record = await _hobofileInfoRepository.GetRecord(h => h.FileName == fileName);

                if (record != null)
                {
                    // Passes on the repository's own delete result, so true depends on the
                    // repository reporting success.
                    return await _hobofileInfoRepository.DeleteRecord(record);
                }
            }
            catch (Exception e)
            {
                this._LogError($"File {fileName} not found in local database:" + e.Message, "");
            }

            // Reached when no row matches the name or the lookup or delete threw.
            return false;
        }
    }
}
