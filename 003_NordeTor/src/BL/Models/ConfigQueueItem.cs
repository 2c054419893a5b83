/*
 * Pairs a configuration post request with a model number and stamps the local time, in ticks, when
 * the item is created.
 */
using LorraVex.Cloud.Upload.Configuration;

namespace NordeTor.BL.Models;

public class ConfigQueueItem
{
    public ConfigQueueItem(ConfigurationPostRequest configurationPostRequest, string modelNumber)
    {
        ConfigurationPostRequest = configurationPostRequest;
        ModelNumber = modelNumber;
        // Uses the local clock, not UTC, so stamps can jump with time zone or daylight saving
        // changes.
        AddedTimeStampInTicks = DateTime.Now.Ticks;
    }

    public ConfigurationPostRequest ConfigurationPostRequest { get; }

    public long AddedTimeStampInTicks { get; }

    public string ModelNumber { get; set; }
}
