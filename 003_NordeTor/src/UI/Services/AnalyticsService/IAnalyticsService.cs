using System.Collections.Generic;

namespace NordeTor.UI.Services.AnalyticsService
{
    /// <summary>
    /// One analytics backend that AnalyticsDispatcher forwards events to.
    /// </summary>
    public interface IAnalyticsService
    {
        void RecordEvent(string eventName, Dictionary<string, string> parameters);
    }
}
