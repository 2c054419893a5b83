/*
 * Stores analytics events locally and uploads them to Mixpanel in batches. TrackEventAsync
 * resolves a user id, merges base app, device and org properties with the caller's, serializes
 * them and writes a row to the SQLite repository. Start runs a background loop that calls
 * FlushAsync on every timer tick. A flush sends one batch, adding the project token and event
 * time, and deletes the stored rows only when Mixpanel accepts the batch, so unsent events stay
 * queued for later ticks. Stop and Dispose cancel the shared token, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Platform.Network;

namespace NordeTor.UI.Services.AnalyticsService
{
    public class MixpanelService : IMixpanelService
    {
        private readonly INetworkService _networkService;
        private readonly ISqliteRepository<MixpanelEventModel> _mixpanelEventRepository;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Overwritten on every TrackEventAsync call, so it always holds the id of the most
        /// recently tracked event.
        /// </summary>
        private string _userId;
        private Task? _backgroundTask;

        private PeriodicTimer? _timer;
        /// <summary>
        /// Read again on every access, but the timer reads it only once in Start. A later change to
        /// the preference does not affect a timer that is already running.
        /// </summary>
        private TimeSpan _interval => TimeSpan.FromMinutes(Preferences.AnalyticsSyncInterval);

        /// <summary>
        /// Allows one flush at a time, so overlapping flushes cannot send the same stored batch
        /// twice.
        /// </summary>
        private readonly SemaphoreSlim _flushSemaphore = new(1, 1);
        /// <summary>
        /// One token per instance, never replaced, shared by Stop and Dispose.
        /// </summary>
        private readonly CancellationTokenSource _cts = new();

        public MixpanelService(ISqliteRepository<MixpanelEventModel> mixpanelEventRepository)
        {
            _networkService = NorsaFen.Current.GetInstance<INetworkService>(UIConstants.DefaultServicesKey);
            _httpClient = new HttpClient();            
            _mixpanelEventRepository = mixpanelEventRepository;
        }

        public void Start()
        {
            // The background task is never cleared, so Start takes effect at most once for each
            // instance, even after Stop.
            if (_backgroundTask != null)
                return;
            // The first flush happens after one full interval, not when Start is called.
            _timer = new PeriodicTimer(_interval);
            _backgroundTask = Task.Run(async () =>
            {
                try
                {
                    while (await _timer.WaitForNextTickAsync(_cts.Token))
                    {
                        try
                        {
                            // Errors from a single flush are caught here so that one bad tick does
                            // not end the loop.
                            await FlushAsync();
                        }
                        catch (Exception ex)
                        {
                            ApplicationLogger._LogError(this, "[MixpanelService] Error inside timer tick loop: " + ex.StackTrace);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Stop cancels the token before it disposes the timer, so a stopped loop
                    // usually ends through this branch.
                    ApplicationLogger._LogInfo(this, "[MixpanelService] Timer loop cancelled due to Stop/Dispose.");
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, "[MixpanelService] Unexpected background task failure: " + ex.StackTrace);
                }
            });
        }

        public void Stop()
        {
            _cts.Cancel();
            _timer?.Dispose();
        }

        public void Dispose()
        {
            _cts.Cancel();
            _cts.Dispose();
        }

        public async Task TrackEventAsync(string eventName, string screenName, Dictionary<string, object>? properties = null)
        {
            try
            {
                UserModel user = GalraLio.Session.CurrentNghlUser;
                if (user != null && (!string.IsNullOrWhiteSpace(user.FirstName) || !string.IsNullOrWhiteSpace(user.LastName)))
                {
                    // Named users are identified by first and last name joined with no separator
                    // and trimmed, so "Ann" and "Lee" give "AnnLee".
                    _userId = (user.FirstName + user.LastName).Trim();
                }
                else if (!string.IsNullOrEmpty(Preferences.AnonymousUserId))
                {
                    _userId = Preferences.AnonymousUserId;
                }
                else
                {
                    // A new anonymous id is saved to preferences, so later events from an
                    // anonymous user share the same distinct_id.
                    Preferences.AnonymousUserId = _userId = $"Anonymous_{Guid.NewGuid()}";
                }

                var org = SecureStorageUtility.NghlCurrentOrg;
                var _environment = (CloudEnvironment)Preferences.CurrentEnvironment;

                var eventProperties = new Dictionary<string, object>
                {
                    { "distinct_id", _userId },
                    { "appVersion", AppInfo.Current.VersionString },
                    { "appBuildNumber", AppInfo.Current.BuildString },                    
                    { "model", DeviceInfo.Current.Model },
                    { "$os", DeviceInfo.Current.Platform.ToString() },
                    { "osVersion", DeviceInfo.Current.VersionString },
                    { "environment", _environment.ToString() },
                    { "screen", screenName },
                    { "createdDate", DateTime.UtcNow }
                };

                // Organization name and id are added only when an org name is stored.
                if (!string.IsNullOrWhiteSpace(org))
                {
                    eventProperties.Add("orgName", SecureStorageUtility.NghlCurrentOrg);
                    eventProperties.Add("orgId", SecureStorageUtility.NghlCurrentOrgUuid);
                }

                if (properties != null)
                {
                    // Caller properties overwrite base properties with the same key, including
                    // distinct_id or screen.
                    foreach (var kvp in properties)
                    {
                        eventProperties[kvp.Key] = kvp.Value;
                    }
                }

                // The Unix timestamp in seconds is stored separately from the JSON and becomes the
                // "time" property at flush.
                var eventData = new MixpanelEventModel
                {
                    EventName = eventName,
                    UserId = _userId,
                    PropertiesJson = JsonSerializer.Serialize(eventProperties),
                    Timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                };

                // A failed insert is only logged, and the event is dropped. All exceptions in this
                // method are logged and not rethrown, so callers never see a failure.
                bool succeeded = await _mixpanelEventRepository.AddRecord(eventData);

                if (!succeeded)
                {
                    ApplicationLogger._LogError(this, "[MixpanelService] Failed to store event '" + eventName + "' in SQLite - AddRecord returned false.");
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "[MixpanelService] TrackEventAsync FATAL ERROR: " + ex.StackTrace);
            }
        }
      
    private async Task FlushAsync()
        {           
            bool acquired = false;
            try
            {
                // Reachability is checked before the semaphore is taken, so an offline tick
                // returns without waiting for a flush in progress.
                if (!await _networkService.IsReachable("https://www.google.com", 5000))
                {
                    ApplicationLogger._LogInfo(this, "[MixpanelService] Host not reachable. Skipping flush.");
                    return;
                }

                await _flushSemaphore.WaitAsync();
                // The flag makes sure the finally block releases the semaphore only after it was
                // actually acquired.
                acquired = true;
                {
                    // Each tick sends at most one batch of the size set in preferences. A larger
                    // backlog drains over several ticks.
                    var events = await _mixpanelEventRepository.GetRecordsInBatchAsync(Preferences.UploadMixpanelDataBatchSize);
                    var batch = events.ToList();

                    if (batch.Count == 0)
                    {
                        ApplicationLogger._LogInfo(this, "[MixpanelService] No events to send.");
                        return;
                    }

                    var eventBatch = batch.Select(ev =>
                    {
                        var props = JsonSerializer.Deserialize<Dictionary<string, object>>(ev.PropertiesJson) ?? new Dictionary<string, object>();
                        // A token already stored in the event's properties is kept. "time" is
                        // always set from the stored timestamp and replaces any caller value.
                        if (!props.ContainsKey("token"))
                        {
                            props["token"] = HOBOlinkConstants.MIXPANEL_PROJECT_TOKEN;
                        }
                        props["time"] = ev.Timestamp;
                        return new
                        {
                            eventName = ev.EventName,
                            properties = props
                        };
                    }).ToList();

                    bool success = await SendEventsBatchAsync(eventBatch);
                    if (success)
                    {
                        // Only the ids in this batch are deleted, and only after success. On
                        // failure they stay in the queue and are retried on the next tick.
                        await _mixpanelEventRepository.DeleteRecordsAsync(batch.Select(e => e.Id).ToList());
                    }
                    else
                    {
                        ApplicationLogger._LogError(this, "[MixpanelService] Send failed. Events kept in queue.");
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "[MixpanelService] Flush exception: " + ex.StackTrace);
            }
            finally
            {
                if (acquired)
                    _flushSemaphore.Release();
            }
        }       

        /// <summary>
        /// Serializes the batch as a JSON array, encodes it as UTF-8 Base64 and posts it as the
        /// form field "data". The method returns true only when the status is a success and the
        /// trimmed body is exactly "1". Any exception returns false.
        /// </summary>
        public async Task<bool> SendEventsBatchAsync(IEnumerable<object> eventBatch)
        {
            try
            {
                var json = JsonSerializer.Serialize(eventBatch);
                var base64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));

                // A new client is created for each call and disposed when the method ends.
                using var client = new HttpClient();
                var content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "data", base64Json }
                });

                var response = await client.PostAsync("https://api.mixpanel.com/track?ip=1", content);
                var respText = await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode && respText.Trim() == "1";
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "[MixpanelService] SendEventsBatchAsync error: " + ex.StackTrace);
                return false;
            }
        }
    }
}
