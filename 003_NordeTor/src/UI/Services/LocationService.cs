/*
 * Keeps a cached device location that subscribers and callers can read. StartLocationUpdates first
 * seeds the cache from the platform's last known fix. It also starts a timer whose callback
 * fetches a fresh fix on a background task. Each fetch writes the shared state and
 * latitude/longitude fields, raises LocationUpdated with that tuple, and then re-arms the timer.
 * GetCoordinates is separate: it fetches a fix on demand and never touches the cached fields.
 */
using NordeTor.BL.Helpers;
using LorraVex.Utilities;

namespace NordeTor.UI.Services
{
    public class LocationService : ILocationService
    {
        #region Local Variables

        /// <summary>
        /// Intervals in milliseconds: 60000, 180000 and 300000. Only the slow value is read here,
        /// as the fetch timeout, the timer period and the re-arm delay.
        /// </summary>
        private int LOCATION_REFRESH_TIME_FAST = 1000 * 60;
        private int LOCATION_REFRESH_TIME_MEDIUM = 1000 * 60 * 3;
        private int LOCATION_REFRESH_TIME_SLOW = 1000 * 60 * 5;

        // Timer to update the location
        private System.Threading.Timer locationTimer = null;

        // List of subscribers to the location update event
        public event System.EventHandler<(LocationState, double?, double?)>? LocationUpdated;

        // Location Details
        private double? Latitude = null;
        private double? Longitude = null;
        /// <summary>
        /// Written by background tasks and read by GetCurrentLocation. Until the first result
        /// arrives, these hold the enum default and nulls.
        /// </summary>
        private LocationState CurrentLocationState = default;
        #endregion

        #region Public Methods
        /// <summary>
        /// Timer callback that hands the fetch to the thread pool. The timer thread returns at
        /// once, and the result is published from the finally block.
        /// </summary>
        private void UpdateLocation(object state)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                    stopWatch.Start();
                    // Asks for medium accuracy and gives up after 300000 ms (5 minutes), which
                    // lands in one of the catches below. The stopwatch measures only this call.
                    Microsoft.Maui.Devices.Sensors.Location location = await Microsoft.Maui.Devices.Sensors.Geolocation.GetLocationAsync(new Microsoft.Maui.Devices.Sensors.GeolocationRequest(Microsoft.Maui.Devices.Sensors.GeolocationAccuracy.Medium, TimeSpan.FromMilliseconds(LOCATION_REFRESH_TIME_SLOW)));
                    stopWatch.Stop();
                    ApplicationLogger._LogInfo(this, $"Time Taken To Get Location: {stopWatch.ElapsedMilliseconds}", nameof(UpdateLocation));
                    // If no location comes back, reading Latitude throws here, and the general
                    // catch reports LocationUnavailable.
                    ApplicationLogger._LogInfo(this, $"Latitude: {location.Latitude}", nameof(UpdateLocation));
                    ApplicationLogger._LogInfo(this, $"Longitude: {location.Longitude}", nameof(UpdateLocation));
                    CurrentLocationState = LocationState.NewLocation;
                    Latitude = location.Latitude;
                    Longitude = location.Longitude;
                }
                catch (Microsoft.Maui.ApplicationModel.FeatureNotSupportedException featureNotSupportedException)
                {
                    // Feature not supported on device
                    CurrentLocationState = LocationState.LocationUnavailable;
                    // Every failure branch clears both coordinates, so a failure state is never
                    // paired with an older fix.
                    Latitude = null;
                    Longitude = null;
                    ApplicationLogger._LogError(this, $"Location feature is not supported on this device:" + featureNotSupportedException.Message, "", nameof(UpdateLocation));
                }
                catch (Microsoft.Maui.ApplicationModel.FeatureNotEnabledException featureNotEnabledException)
                {
                    CurrentLocationState = LocationState.LocationUnavailable;
                    Latitude = null;
                    Longitude = null;

                    ApplicationLogger._LogError(this, $"Location feature is not enabled:" + featureNotEnabledException.Message, "", nameof(UpdateLocation));
                }
                catch (Microsoft.Maui.ApplicationModel.PermissionException permissionException)
                {
                    // Permission failures get their own state, so subscribers can tell a denial
                    // apart from an unavailable sensor.
                    CurrentLocationState = LocationState.PermissionsDenied;
                    Latitude = null;
                    Longitude = null;

                    ApplicationLogger._LogError(this, $"Location permission is not enabled:" + permissionException.Message, "", nameof(UpdateLocation));
                }
                catch (Exception ex)
                {
                    // Unable to get location or some other unknown issue
                    CurrentLocationState = LocationState.LocationUnavailable;
                    Latitude = null;
                    Longitude = null;
                    ApplicationLogger._LogError(this, $"Exception occured while getting current location:" + ex.Message, "", nameof(UpdateLocation));
                }
                finally
                {
                    // Notify the subscribers about the updated location
                    LocationUpdated?.Invoke(this, (CurrentLocationState, Latitude, Longitude));
                    // A period of 0 turns off periodic firing, so the next fetch starts 300000 ms
                    // after this one finishes. For example, a fetch that takes 20 s starting at
                    // t=0 leads to the next fetch at about t=320 s.
                    locationTimer.Change(LOCATION_REFRESH_TIME_SLOW, 0);
                }
            });
        }

        // Method to get the current location
        public (LocationState, double?, double?) GetCurrentLocation()
        {
            // Returns the current values of the cached fields without starting a fetch.
            return (CurrentLocationState, Latitude, Longitude);
        }
        private void GetLastKnownLocation()
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                // Reads the platform's cached fix instead of taking a new reading. When it is
                // null, nothing changes and no event is raised.
                Microsoft.Maui.Devices.Sensors.Location? location = await Microsoft.Maui.Devices.Sensors.Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    CurrentLocationState = LocationState.NewLocation;
                    Latitude = location.Latitude;
                    Longitude = location.Longitude;
                    LocationUpdated?.Invoke(this, (CurrentLocationState, Latitude, Longitude));
                }
            });
        }
        public void StartLocationUpdates()
        {
            // Gives subscribers a quick first value while the timer's due time of 0 starts a fresh
            // fetch immediately.
            GetLastKnownLocation();
            // Only the first call creates the timer. Later calls still repeat the last-known
            // lookup.
            if (locationTimer == null)
            {
                locationTimer = new System.Threading.Timer(UpdateLocation, null, 0, LOCATION_REFRESH_TIME_SLOW);
            }
        }

        /// <summary>
        /// One-off lookup that returns the fix directly, or null when permission is not granted or
        /// any exception occurs.
        /// </summary>
        public async Task<Microsoft.Maui.Devices.Sensors.Location?> GetCoordinates()
        {
            try
            {
                var devicePlatform = Microsoft.Maui.Devices.DeviceInfo.Current.Platform;
                // On MacCatalyst, the when-in-use permission is requested first. Any status other
                // than Granted falls through to the final return of null.
                if (devicePlatform == Microsoft.Maui.Devices.DevicePlatform.MacCatalyst)
                {
                    // Check if we have permission
                    var status = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();

                    if (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                    {
                        Microsoft.Maui.Devices.Sensors.Location? location = await Microsoft.Maui.Devices.Sensors.Geolocation.GetLocationAsync();
                        return location;
                    }
                }
                else
                {
                    // Other platforms call GetLocationAsync with its default request and no
                    // permission step here.
                    Microsoft.Maui.Devices.Sensors.Location? location = await Microsoft.Maui.Devices.Sensors.Geolocation.GetLocationAsync();
                    return location;
                }

            }
            catch (Microsoft.Maui.ApplicationModel.FeatureNotEnabledException ex)
            {
                // Only the message is logged for a disabled feature. The general catch below logs
                // ToString, which includes the stack trace.
                ApplicationLogger._LogError(this, $"Error in LocationService.GetCoordinates " + ex.Message, "", nameof(GetCoordinates));
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"Error in LocationService.GetCoordinates " + ex.ToString(), "", nameof(GetCoordinates));
            }
            return null;

        }
        #endregion
    }
}
