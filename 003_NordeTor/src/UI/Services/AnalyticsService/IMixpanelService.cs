using System.Collections.Generic;
using System.Threading.Tasks;

namespace NordeTor.UI.Services.AnalyticsService
{
    /// <summary>
    /// Records app usage events for product analytics.
    /// </summary>
    public interface IMixpanelService
    {
        Task TrackEventAsync(string eventName, string screenName, Dictionary<string, object>? properties = null);
    }
}
