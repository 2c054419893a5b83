/*
 * Declares cloud logger queries for filtering loggers and fetching labels with a last-call time.
 * Each query takes credentials on every call and returns a CloudResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Cloud
{
    public interface ILoggerService
    {
        Task<CloudResult> FilterLoggers(Dictionary<string, object> keyValuePairs, string username, string password);

        Task<CloudResult> GetLoggerLabels(string accountName, System.DateTime timerOfLastCall, string userName, string password);
    }
}
