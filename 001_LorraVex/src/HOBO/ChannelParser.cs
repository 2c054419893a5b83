/*
 * Turns a list of parsed channels into a table through an IFileFormatter, with one row per
 * distinct timestamp, and publishes progress through the messenger. FormatData and FormatCXData
 * first offer the whole job to the formatter's BulkFill. If it declines, or if FormatData takes
 * the Xlsx path, they write a header row. They then keep asking FindEarliestTime for the smallest
 * pending timestamp and write one row per timestamp, filling a cell for each channel whose next
 * reading has that time. ChannelIndex is the shared cursor state between the row loops and
 * FindEarliestTime, so both must walk the channels in exactly the same order.
 */
using System.Dynamic;
using LorraVex.Common;
using LorraVex.Common.Enums;
using LorraVex.Devices;
using LorraVex.HOBO.Export;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Serilog;

namespace LorraVex.HOBO
{
    public class ChannelParser
    {
        /// <summary>
        /// Used by the channels-only constructor. The parameterless constructor leaves
        /// DateTimeFormat null, and DateTime.ToString treats a null format as the general format.
        /// </summary>
        private const string DATE_TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";

        private string DateTimeFormat;
        /// <summary>
        /// One message object is shared by every instance. Each publish overwrites its fields
        /// before sending that same object.
        /// </summary>
        private static ExportStatusMessage exportStatusMessage = new ExportStatusMessage();
        private List<string> OutputData;
        /// <summary>
        /// Read cursor per column: entry i is the position of the next unwritten reading of the
        /// i-th channel, in row-loop order. It is rebuilt with one zero per channel while the
        /// header is written.
        /// </summary>
        private List<int> ChannelIndex;
        private List<IParsedChannel> AllChannels;
        private bool UseUSUnits;
        private readonly LorraVex.Common.IResourceService _resourceService;

        /// <summary>
        /// Leaves AllChannels null, and both format methods read AllChannels, so they need one of
        /// the other constructors.
        /// </summary>
        public ChannelParser()
        {
            _resourceService = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Common.IResourceService>();
        }

        public ChannelParser(List<IParsedChannel> channels)
        {
            DateTimeFormat = DATE_TIME_FORMAT;
            UseUSUnits = false;
            AllChannels = channels;
            _resourceService = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Common.IResourceService>();
        }

        /// <summary>
        /// format is passed to DateTime.ToString for the date column in FormatData. us_units
        /// selects US unit headers and display patterns.
        /// </summary>
        public ChannelParser(List<IParsedChannel> channels, bool us_units, string format)
        {
            AllChannels = channels;
            UseUSUnits = us_units;
            DateTimeFormat = format;
            _resourceService = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Common.IResourceService>();
        }
        
        /// <summary>
        /// Percentage is on a 0 to 100 scale, built up by the row loops from 100 divided by the
        /// estimated row count.
        /// </summary>
        public static void PublishExportStatusMessage(ExportStatus exportStatus, float percentage, String currentChannel){
            exportStatusMessage.ExportStatus = exportStatus;
            exportStatusMessage.Percentage = percentage;
            exportStatusMessage.CurrentChannel = currentChannel;
            LorraVex.Common.Messenger.Current.Publish(exportStatusMessage);
        }

        /// <summary>
        /// Returns whatever formatter.Close returns, or null if cancelled. Event channels get their
        /// own rows: each event reading is placed on the row for its own timestamp, not packed
        /// beside sensor readings.
        /// </summary>
        public object FormatData(IFileFormatter formatter, Dictionary<string, string> metadata, Devices.Device device, CancellationToken cancellationToken)
        {
            float pct = 0.00f;
            PublishExportStatusMessage(ExportStatus.INITIALISING, 0.00f, "");

            formatter.Init();
            LorraVex.Common.MeasurementSystem measurementSystem = UseUSUnits ? MeasurementSystem.US : MeasurementSystem.SI;

            bool isDynamic = device.HasDynamicChannels();
            bool isItRxManager = device.Properties.ModelNumber.Value.IsRxManagerDevice();
            bool hasDliExportSupport = false;

            // This is true only for an XlsxFileFormatter, and only when a channel has SID 267, 271
            // or 274, the model counts as a UX90 logger, or the device is an RxManager. Because of
            // the short-circuit ||, BulkFill is not tried first in that case. The manual rows are
            // written without event channels, with real date cells, and BulkFill runs afterwards.
            hasDliExportSupport = formatter is XlsxFileFormatter &&
                                  ((AllChannels.Any(x => x.SID == 267 || x.SID == 271 || x.SID == 274) ||
                                   LorraVex.Utilities.UtilityMethods.IsUX90Logger(device.Properties.ModelNumber.Value)
                                  ) ||
                                  isItRxManager);
            
            //try to do a bulk fill (faster if the API is there, and a good fallback if it's not)
            if (hasDliExportSupport || !formatter.BulkFill(AllChannels, metadata, UseUSUnits, cancellationToken, 0f))
            {
                //find the total number of rows
                //we want to keep events in the same place so treat them special (basically just concat the lists)
                int rows = hasDliExportSupport ? 0 : AllChannels.Where(c => c.SensorType == SensorType.Event).Select(c => c.Readings).SelectMany(c => c).Count();
                // Each event reading may need its own row, so events are summed while other
                // channels contribute only their longest count, or zero if every channel is an
                // event channel.
                rows += AllChannels.Where(c => c.SensorType != SensorType.Event).Select(x => x.Readings.Count).DefaultIfEmpty(0).Max();


                //plus 1 for the header
                rows++;

                // rows is only the progress denominator: event readings are summed, the longest
                // non-event channel is added, and one is added for the header. For example, events
                // with 3 and 2 readings plus sensors with 100 and 80 readings give 5 + 100 + 1 =
                // 106.
                int index = 1; //1 because of header
                // Progress is republished only on every 500th value of index, not on every row.
                int ChunkSize = 500;
                // rows is at least 1 after the header increment, so this never divides by zero.
                // With 106 rows, each data row adds about 0.943 percent.
                float perCellPCT = 100f / rows;
                ChannelIndex = new List<int>();


                List<string> DisplayPatterns = new List<string>();
                List<string> Units = new List<string>();

                //set header
                formatter.SetTextCell("#");
                formatter.ColumnRight();
                // The Dictionary indexer throws KeyNotFoundException if metadata lacks
                // "dateTimeColName".
                formatter.SetTextCell(metadata["dateTimeColName"]);

                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_ROW, pct, $"{index}/{rows}");

                IEnumerable<IParsedChannel> orderedChannel ;
                // On the Xlsx path, event channels are left out of the columns. FindEarliestTime
                // applies the same filter so that column i still matches ChannelIndex[i].
                if (hasDliExportSupport)
                {
                    orderedChannel = AllChannels.Where(c => c.SensorType != SensorType.Event);
                }
                else
                {
                    orderedChannel = AllChannels;
                }
                if (isDynamic)
                {
                    // Orders by the associated channel's Order, with channels lacking one sorted
                    // as 999, then by DataOrdinal, or by SubEventCode when DataOrdinal is 0.
                    // FindEarliestTime repeats this exact ordering, and changing one without the
                    // other would pair cursors with the wrong channels.
                    orderedChannel = orderedChannel
                        .OrderBy(x => x.AssociatedChannel?.Order ?? 999)
                        .ThenBy(x => x.DataOrdinal == 0 ? (int)x.SubEventCode : x.DataOrdinal).ToList();
                }
                //set each channel name as a column header
                foreach (IParsedChannel channel in orderedChannel)
                {
                    // One cursor per column, added in column order, so index i here matches i in
                    // the row loop.
                    ChannelIndex.Add(0);
                    if (channel.AssociatedChannel != null)
                    {
                        DisplayPatterns.Add(channel.AssociatedChannel.DisplayPattern(measurementSystem) ?? "");

                        // for Quad sensors RXminitor adds the Quad Chanel name as unit
                        // that is why we get the channel units using the method GetChannelUnits
                        if (isItRxManager)
                        {
                            // The cast throws InvalidCastException if the channel is some other
                            // IParsedChannel implementation.
                            Units.Add(((ParsedChannel)channel).GetChannelUnits());
                        }
                        // Default case: Just use the measurement system as unit
                        else
                        {
                            Units.Add(measurementSystem == MeasurementSystem.US
                                   ? channel.AssociatedChannel.Unit.USUnit
                                   : channel.AssociatedChannel.Unit.SIUnit);
                        }

                    }

                    // Moving right before each header puts the first channel after the date
                    // column.
                    formatter.ColumnRight();

                    if (channel.SensorType == SensorType.Event)
                    {
                        // Event columns are titled only by ReadingType.
                        formatter.SetTextCell(channel.ReadingType);
                    }
                    else
                    {
                        // For non-event channels, the header is the prefix, then ReadingType and a
                        // space, then ": ReadingType" again when it is set, then the unit and, off
                        // RxManager, any MBUS sensor tag. For example, ChannelName "Temp",
                        // ReadingType "Avg" and SI unit "°C" give "Temp Avg : Avg (°C)". Non-event
                        // channels must have an AssociatedChannel here, or this throws.
                        string columnPrefix;
                        // Overwriting the Custom Diff Channel Name with Sensor Name added on top of Series Name 
                        // check if Custom Diff Channel = Yes and series name is not empty.
                        if ((channel.AssociatedChannel.IsCustomScaling && !string.IsNullOrEmpty(channel.AssociatedChannel.SeriesName)))
                        {
                            // A custom-scaled channel with a series name gets "Name - Series", or
                            // just the series name when ChannelName is empty, and has no trailing
                            // space.
                            columnPrefix = string.IsNullOrEmpty(channel.ChannelName) ? channel.AssociatedChannel.SeriesName :
                                channel.ChannelName +
                                " - " +
                                channel.AssociatedChannel.SeriesName;
                        }                        
                        else if (channel.SensorName == Definitions.DA_COST || channel.SensorName == Definitions.DA_PULSESCALING)
                        {
                            // Cost and pulse-scaling sensors show their custom unit in parentheses
                            // after the name, with no trailing space.
                            columnPrefix = $"{channel.ChannelName + " (" + channel.AssociatedChannel.CustomUnit + ")"}";
                        }
                        else
                        {
                            // Falls back to SensorName when there is no channel name, and keeps a
                            // trailing space before the suffix.
                            columnPrefix = string.IsNullOrEmpty(channel.ChannelName) ? $"{channel.SensorName} " : $"{channel.ChannelName} ";
                        }
                        string columnSuffix = channel.ReadingType + " ";

                        formatter.SetTextCell($"{columnPrefix}{columnSuffix}");
                        if (channel.ReadingType != null && channel.ReadingType.Length > 0)
                        {
                            formatter.AppendTextCell(": ");
                            formatter.AppendTextCell(channel.ReadingType);
                        }
                        // for Quad sensors RXminitor adds the Quad Chanel name as unit
                        // that is why we get the channel units using the method GetChannelUnits
                        if (isItRxManager)
                        {
                            // RxManager appends GetChannelUnits as-is, with no parentheses or
                            // spacing.
                            formatter.AppendTextCell($"{((ParsedChannel)channel).GetChannelUnits()}");
                        }
                        else if (channel.AssociatedChannel.IsCustomScaling && !string.IsNullOrWhiteSpace(channel.AssociatedChannel.CustomUnit))
                        {
                            // A custom-scaled channel with a non-blank custom unit shows that
                            // trimmed unit in place of the standard one.
                            formatter.AppendTextCell(string.IsNullOrWhiteSpace(channel.AssociatedChannel.CustomUnit.Trim()) ? "" : " (" + channel.AssociatedChannel.CustomUnit.Trim() + ")");
                        }
                        else
                        {
                            // Otherwise the trimmed unit of the selected system is added in
                            // parentheses, or nothing if it is blank.
                            if (UseUSUnits == true)
                            {
                                formatter.AppendTextCell(string.IsNullOrWhiteSpace(channel.AssociatedChannel.Unit.USUnit.Trim()) ? "" : " (" + channel.AssociatedChannel.Unit.USUnit.Trim() + ")");
                            }
                            else
                            {
                                formatter.AppendTextCell(string.IsNullOrWhiteSpace(channel.AssociatedChannel.Unit.SIUnit.Trim()) ? "" : " (" + channel.AssociatedChannel.Unit.SIUnit.Trim() + ")");
                            }
                        }

                        if (!isItRxManager)
                        {
                            // Only MBUS ports add "(model serial)", directly after the unit. Other
                            // port types, or no port, append an empty string.
                            var sensorPort = device.Properties.SensorPort(channel.AssociatedChannel).Value;
                            string sensorModelNameSerialNumber = string.Empty;
                            if (sensorPort != null)
                            {
                                if (sensorPort.PortType == SensorPortType.MBUS)
                                {
                                    sensorModelNameSerialNumber = $"({UtilityMethods.GetSensorModelName(sensorPort)} {sensorPort.ConnectedSensor.SerialNumber})";
                                }
                            }
                            formatter.AppendTextCell(sensorModelNameSerialNumber);
                        }
                    }
                }

                // After the header row, index is 2 for the first data row, so progress labels
                // count the header.
                formatter.RowDownColumnReset();
                index++;

                //fill with readings

                //find earliest time, if greater than 0, write out a row and increment all channel indexes where times equal
                double counter = 1;
                // Called only after ChannelIndex is filled. The loop ends when this returns
                // DateTime.MaxValue, meaning every cursor is past its channel's last reading. Each
                // pass advances at least the cursor that supplied the minimum, so the loop
                // terminates.
                DateTime earliest = FindEarliestTime(hasDliExportSupport, isDynamic);
                while (DateTime.Compare(earliest, DateTime.MaxValue) < 0)
                {
                    // Invariant culture keeps the text date independent of the machine's locale.
                    string dt = earliest.ToString(DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
                    pct = pct + perCellPCT;
                    // counter is the 1-based data row number, written as text.
                    formatter.SetTextCell(counter.ToString());
                    formatter.ColumnRight();
                    if (hasDliExportSupport)
                    {
                        // The Xlsx path writes a real date cell; the other paths write the
                        // formatted text.
                        formatter.SetDateCell(earliest);
                    }
                    else
                    {
                        formatter.SetTextCell(dt);
                    }

                    // Cancellation is checked before each cell. On cancel the formatter is closed
                    // and null is returned.
                    for (int i = 0; i < orderedChannel.Count(); i++)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            formatter.Close();
                            return null;
                        }
                        IParsedChannel c = orderedChannel.ElementAt(i);
                        formatter.ColumnRight();
                        // A cell is filled only when the channel's next reading falls exactly on
                        // this timestamp; otherwise the column stays empty. For example, A at
                        // 10:00 and 10:05 with B at 10:00 and 10:10 gives rows 10:00 (A, B), 10:05
                        // (A) and 10:10 (B).
                        if (ChannelIndex[i] < c.Readings.Count && DateTime.Compare(c.Readings[ChannelIndex[i]].Time, earliest) == 0)
                        {
                            if (c.SensorType == SensorType.Event)
                            {
                                // Event channel readings must implement IEventReading; otherwise
                                // the as cast yields null and the next line throws.
                                var eventReading = c.Readings[ChannelIndex[i]] as IEventReading;
                                // Subcodes 25, 27, 29 and 31 write a number, converted through the
                                // channel's unit when US is selected. Every other event writes its
                                // StringValue text.
                                if (isEventAlarmClear(eventReading.SubCode))
                                {
                                    double value = eventReading.Value;
                                    string unit;
                                    LorraVex.Sensors.IChannel channel = eventReading.AssociatedChannel;
                                    if (measurementSystem == MeasurementSystem.US)
                                    {
                                        value = channel.Unit.ToUS(value);
                                    }

                                    unit = channel.DisplayPattern(measurementSystem);
                                    formatter.SetNumberCell(value, unit);
                                }
                                else
                                {
                                    String eventString = eventReading.StringValue;
                                    formatter.SetTextCell(eventString);
                                }
                            }
                            else if ((c.DerivedPlotChannelType).IsEqualsToAny(DerivedPlotChannelType.TimeOpen, DerivedPlotChannelType.TimeClosed))
                            {
                                // TimeOpen and TimeClosed derived channels go through SetTimeCell
                                // with the stored value.
                                double value = c.Readings[ChannelIndex[i]].Value;
                                formatter.SetTimeCell(value);
                            }
                            else
                            {
                                // Other readings are written as stored, with the channel's display
                                // pattern for the chosen system.
                                double value = c.Readings[ChannelIndex[i]].Value;
                                String unit = c.AssociatedChannel.DisplayPattern(measurementSystem);
                                formatter.SetNumberCell(value, unit);
                            }

                            // Only the cursor that was consumed moves on, so readings at later
                            // times wait for their own row.
                            ChannelIndex[i] += 1;
                        }
                    }


                    formatter.RowDownColumnReset();

                    earliest = FindEarliestTime(hasDliExportSupport, isDynamic);

                    // index counts the header, so the first publish happens at index 500, which is
                    // data row 499.
                    if (index % ChunkSize == 0)
                    {
                        ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_ROW, pct, $"{index}/{rows}");
                    }
                    index++;
                    counter++;


                }
            }

            // This also catches a cancellation that happened during the up-front BulkFill.
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // On the Xlsx path, styles are applied and BulkFill runs after the manual rows,
            // starting from the percentage reached so far.
            if (hasDliExportSupport)
            {
                formatter.SetFinalStyles(UseUSUnits);
                formatter.BulkFill(AllChannels, metadata, UseUSUnits, cancellationToken, pct);
            }

            pct = 100f;
            // SAVING is published before Close and COMPLETED after it, so listeners can show the
            // save stage.
            ChannelParser.PublishExportStatusMessage(ExportStatus.SAVING, pct, "");
            Object obj = formatter.Close();
            ChannelParser.PublishExportStatusMessage(ExportStatus.COMPLETED, pct, "");

            return obj;
        }

        /// <summary>
        /// Writes a user id row from metadata["userId"] before any table data. Headers use
        /// localized titles, and date and time go in separate columns.
        /// </summary>
        public object FormatCXData(IFileFormatter formatter, Dictionary<string, string> metadata, CancellationToken cancellationToken)
        {
            LorraVex.Common.MeasurementSystem measurementSystem = UseUSUnits ? MeasurementSystem.US : MeasurementSystem.SI;
            // filter the events
            AllChannels = AllChannels.Where(c => c.SensorType != SensorType.Event).ToList();
            float pct = 0.00f;
            PublishExportStatusMessage(ExportStatus.INITIALISING, 0.00f, "");

            formatter.Init();
            // write user id row
            formatter.SetTextCell(_resourceService.GetResourceString(ResourceKey.TitleUserId.ToString()));
            formatter.ColumnRight();
            formatter.SetTextCell(metadata["userId"]);
            formatter.RowDownColumnReset();
            // only one reading, so just bulk fill
            if (!(formatter.BulkFill(AllChannels, metadata, UseUSUnits, cancellationToken, 0f)))
            {
                //find the total number of rows
                //we want to keep events in the same place so treat them special (basically just concat the lists)
                int rows = AllChannels.Where(c => c.SensorType == SensorType.Event).Select(c => c.Readings).SelectMany(c => c).Count();
                // Events were filtered out above, so the first term is zero and rows is the first
                // channel's count plus one. First throws InvalidOperationException if no channels
                // remain.
                rows += (AllChannels.First(c => c.SensorType != SensorType.Event).Readings).Count();


                //plus 1 for the header
                rows++;

                int index = 1; //1 because of header
                int ChunkSize = 500;
                float perCellPCT = 100f / rows;
                ChannelIndex = new List<int>();


                List<string> DisplayPatterns = new List<string>();
                List<string> Units = new List<string>();

                //set header
                formatter.SetTextCell(_resourceService.GetResourceString(ResourceKey.TitleIndex.ToString()));
                formatter.ColumnRight();
                formatter.SetTextCell(_resourceService.GetResourceString(ResourceKey.TitleDate.ToString()));
                formatter.ColumnRight();
                formatter.SetTextCell(_resourceService.GetResourceString(ResourceKey.TitleTime.ToString()));

                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_ROW, pct, $"{index}/{rows}");

                //set each channel name as a column header
                foreach (IParsedChannel channel in AllChannels)
                {
                    formatter.ColumnRight();
                    ChannelIndex.Add(0);
                    DisplayPatterns.Add(channel.AssociatedChannel.DisplayPattern(measurementSystem));
                    Units.Add(measurementSystem == MeasurementSystem.US
                            ? channel.AssociatedChannel.Unit.USUnit
                            : channel.AssociatedChannel.Unit.SIUnit);

                    // Every column header starts with the same localized readings title, for
                    // example "Readings: Avg (°F)".
                    formatter.SetTextCell(_resourceService.GetResourceString(ResourceKey.TitleReadings.ToString()));
                    if (channel.ReadingType != null && channel.ReadingType.Length > 0)
                    {
                        formatter.AppendTextCell(": ");
                        formatter.AppendTextCell(channel.ReadingType);
                    }
                    formatter.AppendTextCell(" (");
                    if (UseUSUnits == true)
                    {
                        formatter.AppendTextCell(channel.AssociatedChannel.Unit.USUnit);
                    }
                    else
                    {
                        formatter.AppendTextCell(channel.AssociatedChannel.Unit.SIUnit);
                    }
                    formatter.AppendTextCell(")");
                }

                formatter.RowDownColumnReset();
                index++;

                //fill with readings
                //find earliest time, if greater than 0, write out a row and increment all channel indexes where times equal
                double counter = 1;
                // The defaults apply no filter and no reordering, matching the AllChannels order
                // used by the loop below.
                DateTime earliest = FindEarliestTime();
                while (DateTime.Compare(earliest, DateTime.MaxValue) < 0)
                {
                    string dt = earliest.ToString(DateTimeFormat);
                    pct = pct + perCellPCT;
                    formatter.SetTextCell(counter.ToString());
                    formatter.ColumnRight();
                    // Date and time go in separate text columns using the current culture, since
                    // no culture is passed.
                    formatter.SetTextCell(earliest.ToString("dd-MMM-yyyy"));
                    formatter.ColumnRight();
                    formatter.SetTextCell(earliest.ToString("HH:mm:ss"));

                    // AllChannels is walked directly, so column i matches ChannelIndex[i] and the
                    // order used by FindEarliestTime.
                    for (int i = 0; i < AllChannels.Count(); i++)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            formatter.Close();
                            return null;
                        }
                        IParsedChannel c = AllChannels[i];
                        formatter.ColumnRight();
                        if (ChannelIndex[i] < c.Readings.Count && DateTime.Compare(c.Readings[ChannelIndex[i]].Time, earliest) == 0)
                        {
                            double value = c.Readings[ChannelIndex[i]].Value;
                            string unit = c.AssociatedChannel.DisplayPattern(measurementSystem);
                            unit = c.AssociatedChannel.DisplayPattern(measurementSystem);
                            formatter.SetNumberCell(value, unit);
                            ChannelIndex[i] += 1;
                        }
                    }

                    formatter.RowDownColumnReset();

                    earliest = FindEarliestTime();

                    if (index % ChunkSize == 0)
                    {
                        ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_ROW, pct, $"{index}/{rows}");
                    }
                    index++;
                    counter++;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            pct = 100f;
            ChannelParser.PublishExportStatusMessage(ExportStatus.SAVING, pct, "");
            Object obj = formatter.Close();
            ChannelParser.PublishExportStatusMessage(ExportStatus.COMPLETED, pct, "");

            return obj;
        }

        /// <summary>
        /// Rebuilds the channel list with the same filter and ordering the caller used, so
        /// ChannelIndex[i] refers to the same channel. Returns the smallest Time among each
        /// channel's next unread reading, or DateTime.MaxValue as the end marker when all are used
        /// up.
        /// </summary>
        private DateTime FindEarliestTime(bool isDliPresentFromExcel = false, bool isOrderByOrder = false)
        {
            List<DateTime> times = new List<DateTime>();
            List<IParsedChannel> allChannelForEarliestTime = isDliPresentFromExcel ? AllChannels.Where(x => x.SensorType != SensorType.Event).ToList() : AllChannels;
            if (isOrderByOrder)
            {
                allChannelForEarliestTime = allChannelForEarliestTime.OrderBy(x => x.AssociatedChannel?.Order ?? 999).
                    ThenBy(x => x.DataOrdinal == 0 ? (int)x.SubEventCode : x.DataOrdinal).ToList();
            }
            // If the list is null, the lifted comparison with a null count is false, so the loop
            // is skipped and MaxValue is returned.
            for (int i = 0; i < allChannelForEarliestTime?.Count(); i++)
            {
                IParsedChannel c = allChannelForEarliestTime[i];
                // A cursor equal to the reading count means the channel is exhausted, so it adds
                // no candidate time.
                if (ChannelIndex[i] < c.Readings.Count)
                {
                    times.Add(c.Readings[ChannelIndex[i]].Time);
                }
            }

            if (times.Count > 0)
            {
                return times.Min(p => p);
            }
            else
                return DateTime.MaxValue;
        }

        /// <summary>
        /// Returns true only for subcodes 25, 27, 29 and 31. FormatData uses it to choose a numeric
        /// cell over event text.
        /// </summary>
        public static bool isEventAlarmClear(uint subCode)
        {
            return subCode == 25u || 
                   subCode == 27u || 
                   subCode == 29u || 
                   subCode == 31u;
        }

        /// <summary>
        /// Builds a .NET custom numeric format: precision 3 gives "#0.000", and 0 or any negative
        /// value gives "#0", which keeps at least one integer digit.
        /// </summary>
        public static string GetPrecisionStringFormat(int precision)
        {
            string pattern = "#0";
            if (precision > 0)
            {
                pattern += ".";
                for (int i = 0; i < precision; i++)
                {
                    pattern += "0";
                }
            }
            return pattern;
        }
    }
}
