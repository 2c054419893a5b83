/*
 * Turns a stored logger data file, held as bytes, into an XLSX or CSV export and hands the
 * formatted result to a callback the caller supplies. RunAsync first calls
 * ParseCurrentSelectedFile, which parses the bytes, removes hidden event channels, checks that
 * data is present and records the device and parser in fields. ExportDataFile then reads those
 * fields to build the device information header and the date-time column name, and the chosen
 * formatter produces the output. The token source checked between stages belongs to the caller,
 * and Abort cancels it.
 */
using LorraVex.Bulk.Exceptions;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.HOBO.Export;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Logs;

namespace LorraVex.Bulk.WorkItems
{
    public class ExportDataFileWorkItem : BaseWorkItem
    {
        private readonly IResourceService _resourceService;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly string _filePath;
        private readonly string _appVersion;
        private readonly byte[] _fileDataArray;
        private readonly ReportType _reportType;
        private readonly bool _isUSUnit;
        private readonly bool _isExportBatteryData;
        private readonly ILogger _logger;
        /// <summary>
        /// Receives the work item, the formatted output, the file path, the parsed device and the
        /// creation time; it is the only place the export result is passed on.
        /// </summary>
        private readonly Func<IWorkItem, object, string, IDevice, DateTime, Task> _postExportBlock;
        /// <summary>
        /// _device and _lastParser are set by ParseCurrentSelectedFile and read by ExportDataFile,
        /// so parsing must run first.
        /// </summary>
        private IDevice _device;
        private IHOBOParser _lastParser;
        private DateTime _creationTime;

        public ExportDataFileWorkItem(
            string filePath,
            byte[] fileDataArray,
            DateTime creationTime,
            ReportType reportType,
            bool isUSUnit,
            bool isExportBatteryData,
            string appVersion,
            CancellationTokenSource cancellationTokenSource,
            Func<IWorkItem, object, string, IDevice, DateTime, Task> postExportBlock)
        {
            _filePath = filePath;
            _fileDataArray = fileDataArray;
            _creationTime = creationTime;
            _reportType = reportType;
            _isUSUnit = isUSUnit;
            _isExportBatteryData = isExportBatteryData;
            _appVersion = appVersion;
            _cancellationTokenSource = cancellationTokenSource;
            _postExportBlock = postExportBlock;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _resourceService = NorsaFen.Current.GetInstance<IResourceService>();
        }

        public override void Abort()
        {
            base.Abort();
            _cancellationTokenSource.Cancel();
        }

        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>();
        }

        public override async Task<object> RunAsync(object args)
        {
            try
            {

                _cancellationTokenSource.Token.ThrowIfCancellationRequested();

                var exportChannels = await ParseCurrentSelectedFile();

                // When parsing yields null or Name is null or whitespace, the export is skipped
                // and null is returned without an error.
                if (exportChannels != null && !string.IsNullOrWhiteSpace(Name))
                {
                    _logger.Information($"ExportDataFileWorkItem ==> Starting to Export the data for file = {Name} . Exporting for Unit = {(_isUSUnit ? "US" : "SI")}");

                    object result = null;

                    if (_reportType == ReportType.XLSX)
                    {
                        result = ExportToXlsxFormat(exportChannels, _cancellationTokenSource.Token);
                    }
                    else
                    {
                        result = ExportToCSVFormat(exportChannels, _cancellationTokenSource.Token);
                    }
                    // Without a callback the formatted result is discarded, and the empty-result
                    // check is skipped as well.
                    if (_postExportBlock != null)
                    {
                        _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                        if (result == null)
                        {
                            throw new EmptyFileException("Exported File data is Empty");
                        }
                        await _postExportBlock(this, result, _filePath, _device, _creationTime);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Caught Exception in Export Data File for file. Exception is {e.Message}. Stacktrace is {e.StackTrace}");
                throw;
            }
            // RunAsync returns null on every path that does not throw.
            return null;
        }

        public override void TakeDown()
        {
        }

        private async Task<List<IParsedChannel>> ParseCurrentSelectedFile()
        {
            try
            {
                var fileName = Path.GetFileName(_filePath);
                var fullLogData = _fileDataArray;
                var parser = HOBOParserFactory.CreateParser(fullLogData, fileName);

                _lastParser = parser;

                // Progress is published as initializing at 0 before parsing begins.
                HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.INITIALIZING, 0);

                // The measurement system follows _isUSUnit; the same flag later drives unit
                // conversion and formatting.
                var fileData = await parser.ParseData(fullLogData, _isUSUnit ? MeasurementSystem.US : MeasurementSystem.SI, null, fileName);

                var eventsList = HOBOEventTable.hiddenEvents;
                // With _isExportBatteryData set, the pair of event 14 and sub-event 52 is taken
                // out of the hidden list before filtering.
                if (_isExportBatteryData)
                    eventsList = eventsList.Where(x => !(x.Item1 == 14 && x.Item2 == 52))
                        .ToList();

                var hiddenEvent = eventsList.Select(x => x.Item1).ToArray();
                var hiddenSubEvent = eventsList.Select(x => x.Item2).ToArray();

                // Event and sub-event codes are matched against two separate arrays, not as pairs:
                // with hidden pairs (3,1) and (5,2), an event channel coded 3 with sub-event 2 is
                // also removed. The removal acts on fileData.Channels, which is the same list
                // returned below.
                fileData.Channels.RemoveAll(x => x.SensorType == SensorType.Event && UtilityMethods.IsEqualsToAny(x.EventCode, hiddenEvent) && UtilityMethods.IsEqualsToAny(x.SubEventCode, hiddenSubEvent));

                _device = fileData.Device;

                var exportChannels = fileData.Channels;

                if (exportChannels == null || exportChannels.Count == 0)
                {
                    throw new ChannelsNotFoundException("Channels not found for the data file.");
                }

                // At least one non-event channel must have readings; a file with only event
                // channels, or only sensor channels without readings, counts as empty.
                if (!exportChannels.Any(c => c.SensorType != SensorType.Event && c.Readings.Count() > 0))
                {
                    throw new EmptyFileException("Exported File data is Empty");
                }

                // Unit conversion runs in place after the checks, for every parser except the RX
                // parser.
                if (parser is not LorraVex.Common.HOBO.RXHOBOParser)
                    ((HOBOParser)parser).ConvertUnits(fileData, _isUSUnit);
                return exportChannels;

            }
            catch (Exception e)
            {
                _logger.Error($"Caught Exception in Export Data File for Parsing the file. Exception is {e.Message}. Stacktrace is {e.StackTrace}");
                throw;
            }
        }

        private XlsxFileFormatter GetXlsxFileFormatter()
        {
            return new XlsxFileFormatter(_device, XlsFileFormat.MX);
        }

        private object ExportToXlsxFormat(List<IParsedChannel> exportChannels, CancellationToken cancellationToken)
        {
            try
            {
                return ExportDataFile(exportChannels, GetXlsxFileFormatter(), cancellationToken);
            }
            catch (Exception e)
            {
                _logger.Error($"Caught Exception in Export Data File (xlsx Format). Exception is {e.Message}. Stacktrace is {e.StackTrace}");
                throw;
            }
        }
        private object ExportToCSVFormat(List<IParsedChannel> exportChannels, CancellationToken cancellationToken)
        {
            try
            {
                return ExportDataFile(exportChannels, new CsvFileFormatter(), cancellationToken);
            }
            catch (Exception e)
            {
                _logger.Error($"Caught Exception in Export Data File (CSV Format). Exception is {e.Message}. Stacktrace is {e.StackTrace}");
                throw;
            }
        }

        /// <summary>
        /// Convert the channel data to the required format and invoke the generation of file.
        /// </summary>
        /// <param name="exportChannels">The list of channels selected to export.</param>
        /// <param name="fileFormatter">The file format class to format the file contents.</param>
        private object ExportDataFile(List<IParsedChannel> exportChannels, IFileFormatter fileFormatter, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var dc = new DevicePropertyToObjectService<DeviceConfiguratioInfo>(_logger);
            var deviceConfiguratioInfo = dc.Convert(_device as Device);
            // Deployment snapshots from an RX parse are copied only when there is at least one;
            // otherwise the converted info keeps its own value.
            if (_lastParser is LorraVex.Common.HOBO.RXHOBOParser rxParser)
            {
                if (rxParser.DeploymentSnapshots?.Count > 0)
                {
                    deviceConfiguratioInfo.RxDeploymentSnapshots = rxParser.DeploymentSnapshots;
                }
            }

            // The start time zone string is used both in the device information and for the time
            // zone abbreviation in the date-time column name.
            var timeZone = _device.Property<string>("StartTZString").Value;
            fileFormatter.DeviceInformation = deviceConfiguratioInfo.GetDeviceInformation(_device, exportChannels, new Dictionary<int, string>(), timeZone, _appVersion, _isUSUnit);
            var channelParser = new ChannelParser(exportChannels, _isUSUnit, "MM/dd/yyyy HH:mm:ss");
            var commonDictionaryItems = new Dictionary<string, string>();

            var withReadings = exportChannels.Where(x => x.Readings.Any());
            // On the RunAsync path this check always passes, because parsing has already thrown
            // when no non-event channel had readings.
            if (withReadings.Any())
            {
                // Both bounds come only from the first channel that has readings: if that channel
                // spans 10:00 to 12:00 and a later channel spans 09:00 to 13:00, the range used is
                // 10:00 to 12:00.
                var minDateTime = withReadings.Select(x => x.Readings.Min(a => a.Time)).FirstOrDefault();
                var maxDateTime = withReadings.Select(x => x.Readings.Max(a => a.Time)).FirstOrDefault();
                commonDictionaryItems.Add("dateTimeColName", $"{_resourceService.GetResourceString(ResourceKey.DateTime.ToString())} ({NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimezoneAbbrivationForDateRange(minDateTime, maxDateTime, timeZone)})");
            }
            cancellationToken.ThrowIfCancellationRequested();

            return channelParser.FormatData(fileFormatter, commonDictionaryItems, _device as Device, cancellationToken);
        }

    }
}
