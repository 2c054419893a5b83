/*
 * Collects timing statistics per device serial number within one named category, and can hold
 * nested child categories reached through the indexer. StartTime, EndTime and AddTime record
 * elapsed seconds into a per-serial circular buffer. The first sample is measured from the
 * manager's shared start time, and later samples from the previous event. CompileStats writes a
 * header and one CSV row per device to the stats log. For the advertisement category it also
 * prefixes each row with a per-serial file and appends to that file, then compiles every child
 * category in turn.
 */
using LorraVex.Common;

namespace LorraVex.Utilities;
public class Stats
{
    /// <summary>
    /// Guards buffer creation and sample recording in AddTime only.
    /// </summary>
    readonly object LockStatsGathering = new();
    private string statsCategory;
    /// <summary>
    /// One circular buffer per serial number; besides the samples it carries timing state
    /// (LastTime, FirstAdvTime, IsInitial) and the model string.
    /// </summary>
    Dictionary<string, CircularBuffer<double>> DeviceStats;
    string RangeHeader;
    bool isInitial = true;
    string model = "";

    /// <summary>
    /// Creates a child on first access, named parent.key; for example, category "Read out" with key
    /// "step1" gives "Read out.step1".
    /// </summary>
    public Stats this[string key]
    {
        get
        {
            if (!steps.ContainsKey(key))
            {
                steps.Add(key, new Stats($"{statsCategory}.{key}"));
            }
            return steps[key];
        }
    }

    Dictionary<string, Stats> steps = null;

    public Stats(string statsCategory)
    {
        this.statsCategory = statsCategory;
        DeviceStats = new Dictionary<string, CircularBuffer<double>>();
        steps = new Dictionary<string, Stats>();
        // DeviceStats was just created empty, so this yields an empty string.
        RangeHeader = GetRangeHeader();
        this.GetStatsHeader();
    }

    /// <summary>
    /// Takes the range labels from whichever device is first in the dictionary and joins them with
    /// ", "; an empty dictionary gives an empty string.
    /// </summary>
    string GetRangeHeader()
    {
        if (!DeviceStats.Any()) return "";

        var rangedValues = DeviceStats[DeviceStats.Keys.First()].RangeDictionary.GetRangesAsStrings();
        string header = "";
        var index = 0;
        foreach (var item in rangedValues)
        {
            header += $"{item}";
            if (index < rangedValues.Count - 1)
            {
                header += ", ";
            }
            index++;
        }
        return header;
    }

    public string GetStatsHeader()
    {
        return $"{statsCategory}, SerialNumber, Model," +
            $"Timespans Received, Last (s), Initial Delay (s), Longest Span (s), Shortest Span (s), Mean Span (s), Median Span (s), Standard Deviation (s), Mode - most frequent (s), Largest Burst, " +
            $"{GetRangeHeader()}, Stats Collected On";
    }

    /// <summary>
    /// Throws KeyNotFoundException for a serial with no buffer. The row starts with a blank cell so
    /// values line up under the header's category column, and one snapshot feeds every figure.
    /// </summary>
    public string GetStatsValues(string serialNumber)
    {
        var results = this.GetRangeValues(serialNumber);

        var listItems = DeviceStats[serialNumber].ListSnapshot();

        var average = CircularBuffer<double>.Average(listItems);

        var header = "";
        // FirstAdvDelay is converted from milliseconds to seconds for the Initial Delay column.
        header += $" , {serialNumber}, {DeviceStats[serialNumber].ModelNumber},{CircularBuffer<double>.Count(listItems)}, {CircularBuffer<double>.Last(listItems)}, " +
            $"{Convert.ToDouble(DeviceStats[serialNumber].FirstAdvDelay.TotalMilliseconds / 1000)}, " +
            $"{CircularBuffer<double>.Max(listItems)}, {CircularBuffer<double>.Min(listItems)}, {average}, {CircularBuffer<double>.Median(listItems)}, " +
            $"{CircularBuffer<double>.StandardDeviation(average, listItems)}, {CircularBuffer<double>.Mode(listItems)}, {DeviceStats[serialNumber].MaxBurstCount}, {results},{DateTime.Now}";
        return header;
    }

    string GetRangeValues(string serialNumber)
    {
        var rangedValues = DeviceStats[serialNumber].RangeDictionary.GetPercentagesAsStrings();
        string header = "";
        var index = 0;
        foreach (var item in rangedValues)
        {
            header += $"{item}";
            if (index < rangedValues.Count - 1)
            {
                header += ", ";
            }
            index++;
        }
        return header;
    }

    /// <summary>
    /// Only serials in StatsManager's fixed list are recorded; the timing methods ignore all
    /// others.
    /// </summary>
    bool IsValidLogger(string serialNumber)
    {
        return StatsManager.TestingLoggers.Contains(serialNumber);
    }

    public void StartTime(string serialNumber, Int16 model)
    {
        if (!IsValidLogger(serialNumber)) return;

        // The first model seen is kept for the instance; later calls only update the per-device
        // model.
        if (string.IsNullOrEmpty(this.model))
        {
            this.model = model.ToString();
        }
        if (!DeviceStats.ContainsKey(serialNumber))
        {
            DeviceStats.Add(serialNumber, new CircularBuffer<double>(StatsManager.CIRCULAR_BUFFER_SIZE));
        }
        var currentValue = DeviceStats[serialNumber];
        currentValue.LastTime = DateTime.Now;
        currentValue.ModelNumber = model.ToString();
    }

    /// <summary>
    /// Records the span since StartTime, then clears LastTime to MinValue so a later AddTime
    /// without a new StartTime adds no sample.
    /// </summary>
    public void EndTime(string serialNumber, Int16 model)
    {
        if (!IsValidLogger(serialNumber)) return;

        AddTime(serialNumber, model.ToString());
        var currentValue = DeviceStats[serialNumber];
        currentValue.LastTime = DateTime.MinValue;
        currentValue.ModelNumber = model.ToString();
    }

    public void AddTime(string serialNumber, string model)
    {
        if (!IsValidLogger(serialNumber)) return;

        if (string.IsNullOrEmpty(this.model))
        {
            this.model = model;
        }
        lock (LockStatsGathering)
        {

            var end = DateTime.Now;
            if (!DeviceStats.ContainsKey(serialNumber))
            {
                DeviceStats.Add(serialNumber, new CircularBuffer<double>(StatsManager.CIRCULAR_BUFFER_SIZE));
            }
            var currentValue = DeviceStats[serialNumber];
            currentValue.ModelNumber = model;

            // First event for this device: its time and its delay from the manager's start time
            // are stored and reported as Initial Delay.
            if (currentValue.FirstAdvTime == DateTime.MinValue)
            {
                currentValue.FirstAdvTime = end;
                currentValue.FirstAdvDelay = currentValue.FirstAdvTime - StatsManager.Shared.START_TiME;
            }

            // Example: with the start time at 10:00:00, a first event at 10:00:02.5 adds 2.5, and
            // a next event at 10:00:04 adds 1.5.
            if (currentValue.IsInitial)
            {
                var span = end - StatsManager.Shared.START_TiME;
                var seconds = span.TotalMilliseconds / 1000;
                currentValue.Add(seconds);
                currentValue.IsInitial = false;
            }
            else if (currentValue.LastTime != DateTime.MinValue)
            {
                // A LastTime of MinValue (after EndTime or ResetLastTime) means there is no open
                // interval, so the branch is skipped and no sample is added.
                var span = end - currentValue.LastTime;
                var seconds = span.TotalMilliseconds / 1000;
                currentValue.Add(seconds);
            }

            // Every call, sampled or not, becomes the reference point for the next span.
            currentValue.LastTime = end;
        }

    }

    /// <summary>
    /// After this call, the next AddTime for each device only sets a new reference point.
    /// </summary>
    public void ResetLastTime()
    {
        foreach (var device in DeviceStats)
        {
            device.Value.LastTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Names the file by the serial number alone, in the folder of the current stats log file.
    /// </summary>
    string GetAdvertisementFilePath(string serialNumber)
    {
        string filePath = Path.Combine(Path.GetDirectoryName(StatsLogger.Shared.CurrentLogFilePath), serialNumber);
        return filePath;
    }

    /// <summary>
    /// Returns the file's existing text. If the file is absent, creates it empty and returns an
    /// empty string; any exception also yields an empty string.
    /// </summary>
    string ReadAdvertisementData(string serialNumber)
    {
        try
        {
            string filePath = GetAdvertisementFilePath(serialNumber);
            if (!File.Exists(filePath))
            {
                var file = File.Create(filePath);

                file?.Dispose();
            }
            else
            {
                return File.ReadAllText(filePath);
            }
        }
        catch (Exception)
        {
        }
        return "";
    }

    /// <summary>
    /// Appends the row plus a newline and retries every second until the append succeeds, so the
    /// task stays incomplete while writes keep failing.
    /// </summary>
    Task WriteAdvertisementData(string serialNumber, string recordItem)
    {
        return Task.Run(async () =>
        {
            bool isWritten = false;
            while (!isWritten) //re(try) if file is writting uppon another run
            {
                try
                {
                    File.AppendAllText(GetAdvertisementFilePath(serialNumber), recordItem + "\n");
                    isWritten = true;
                }
                catch (Exception ex)
                {
                    await Task.Delay(1000);
                }
            }
        });
    }

    /// <summary>
    /// For the advertisement category, each row is logged after the rows saved by earlier compiles
    /// and is then appended to the file, so the log shows the accumulated history.
    /// </summary>
    public Task CompileStats()
    {
        return Task.Run(async () =>
        {
            StatsLogger.Shared.Information(this.GetStatsHeader());

            foreach (var deviceItem in DeviceStats.Keys)
            {
                string readResult = "";
                if (statsCategory == StatsManager.EVENT_ADVERTISEMENT)
                {
                    readResult = ReadAdvertisementData(deviceItem);
                }
                var result = GetStatsValues(deviceItem);
                StatsLogger.Shared.Information($"{readResult}{result}");
                if (statsCategory == StatsManager.EVENT_ADVERTISEMENT)
                {
                    await WriteAdvertisementData(deviceItem, result);
                }
            }

            StatsLogger.Shared.Information("\n");

            // Children compile one after another, after this category's blank separator line.
            foreach (var step in steps.Keys)
            {
                await steps[step].CompileStats();
            }
        });
    }
}
