/*
 * Records each event as a Sentry breadcrumb, with the parameters as breadcrumb data. Initialize
 * does nothing.
 */
using System.Collections.Generic;
using Sentry;

namespace NordeTor.UI.Services.AnalyticsService
{
    public class SentryService : IAnalyticsService
    {
        public void Initialize(string apiKey)
        {
        }

        public void RecordEvent(string eventName, Dictionary<string, string> parameters)
        {
            SentrySdk.AddBreadcrumb(eventName, null, null, parameters);
        }
    }
}
