/*
 * Sends one analytics event to every registered IAnalyticsService. For each service it builds the
 * default parameters for that event name from the connected device, then lays the caller's
 * parameters over them. A failure for one service is logged and does not stop the loop, so the
 * remaining services still get the event.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;

namespace NordeTor.UI.Services.AnalyticsService
{
    public class AnalyticsDispatcher
    {
        private readonly IList<IAnalyticsService> _analyticsServices;
        private readonly INordeTorService _nordeTorService;

        public AnalyticsDispatcher(IList<IAnalyticsService> analyticsServices)
        {
            _analyticsServices = analyticsServices;
            _nordeTorService = NorsaFen.Current.GetInstance<INordeTorService>(UIConstants.DefaultServicesKey);
            Initialize();
        }

        private void Initialize()
        {
        }

        public void RecordEvent(string eventName, Dictionary<string, string> parameters)
        {
            foreach (var analyticsService in _analyticsServices)
            {

                try
                {
                    // Defaults are rebuilt inside the loop for each service, so every service
                    // receives its own freshly built dictionary. A failure to resolve the device
                    // service or build parameters is caught per service.
                    var defaultParameter = AnalyticsHelper.GetEventParameters(NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<NordeTor.BL.Interfaces.IDeviceService>().ConnectedDevice, eventName);

                    // Caller values take precedence: if both the defaults and the caller supply
                    // "Model", the caller's value replaces it, and keys unknown to the defaults
                    // are added. A null parameters dictionary throws here and is logged per
                    // service.
                    foreach (var param in parameters)
                    {
                        if (defaultParameter.ContainsKey(param.Key))
                            defaultParameter[param.Key] = param.Value;
                        else
                            defaultParameter.Add(param.Key, param.Value);
                    }
                    analyticsService.RecordEvent(eventName, defaultParameter);
                }
                catch (Exception ex)
                {
                    // Logs the short message first and then the full exception text with its stack
                    // trace.
                    ApplicationLogger._LogError(this, ex.Message);
                    ApplicationLogger._LogError(this, ex.ToString());
                }
            }
        }
    }
}
