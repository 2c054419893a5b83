/*
 * Builds an Excel workbook in memory from parsed logger channels using the Syncfusion XlsIO
 * library, and hands it back as a byte array from Close. Init creates the engine and one, two or
 * three named sheets, depending on the export format. The caller then either fills cells one by
 * one through the cursor methods (SetTextCell, ColumnRight, RowDownColumnReset and the rest), or
 * passes every channel to BulkFill, which writes whole columns in batches and publishes progress.
 * The cursor is held in two forms, letters plus a row string for Range lookups and 1-based
 * integers for the migrant range, and the movement methods keep the two in step. Most public
 * methods catch errors, log them, dispose the engine and still return this, so chained calls keep
 * running.
 */
using System.Globalization;
using System.Reflection;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

#pragma warning disable
namespace LorraVex.HOBO.Export
{
    /// <summary>
    /// Converts HOBO data into Excel spreadheet using Sync Fusion Excel
    /// </summary>
    public class XlsxFileFormatter : IFileFormatter
    {
        /// <summary>
        /// Row 1 holds the column headers on each bulk-written data and events sheet. Init moves
        /// the cursor down HEADER_ROW_START - 1 rows, which with a value of 1 means no moves, so
        /// the cursor starts at A1.
        /// </summary>
        private const int HEADER_ROW_START = 1;
        private const string FIRST_COLUMN = "A";
        /// <summary>
        /// Upper bound for letter navigation. IncrementColumn throws when asked to step past ZZ,
        /// which limits cursor-driven columns to 702 (26 single letters plus 26 × 26 pairs).
        /// </summary>
        private const string LAST_COLUMN = "ZZ";
        /// <summary>
        /// The sheet names are localised strings read from the resource service in the constructor,
        /// so they are readonly fields filled at construction rather than constants.
        /// </summary>
        private readonly string WORKSHEET_NAME;
        private readonly string EVENTSHEET_NAME;
        private readonly string DEVICECONFIGURATIONSHEET_NAME;
        private readonly string DAILYSHEET_NAME;
        private const bool BRAND_SPREADSHEET = false;
        /// <summary>
        /// Equals the bottom row and right column that Brand passes to AddPicture, so the picture
        /// covers rows 1 to 6 of columns 1 to 3.
        /// </summary>
        private const int BRAND_IMAGE_ROW_BOUNDARY = 6;
        private const int BRAND_IMAGE_COLUMN_BOUNDARY = 3;
        /// <summary>
        /// Month-first pattern used for the date-time column style set by SetFinalStyles and
        /// WriteDataForMX, and for date values on the events and details sheets.
        /// </summary>
        private const string DATE_TIME_FORMAT = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Owns the workbook and is disposed and set to null by Close or by any caught error.
        /// Workbook and Worksheet are not cleared at the same time and keep their references.
        /// </summary>
        private Syncfusion.XlsIO.ExcelEngine ExcelEngine;
        private Syncfusion.XlsIO.IWorkbook Workbook;
        /// <summary>
        /// The sheet that cursor writes and bulk writers target. WriteEvents,
        /// WriteDeviceInformation and WriteDailyStats switch it to another sheet and do not switch
        /// back, so calls made after BulkFill act on the last sheet written.
        /// </summary>
        private Syncfusion.XlsIO.IWorksheet Worksheet;
        /// <summary>
        /// Picks the sheet layout in Init and the writer path in BulkFill. MX gives data, events
        /// and details sheets, CX and CX_400 give data and daily sheets, and any other value gives
        /// a single data sheet.
        /// </summary>
        private XlsFileFormat exportFormat;
        private readonly IResourceService _resourceService;
        private readonly IDevice _device;
        private static ILogger _logger;
        /// <summary>
        /// Letter half of the cursor: the column letters and the row number as text, which Cell
        /// joins for Range lookups.
        /// </summary>
        private string CurrentColumn = FIRST_COLUMN;
        private string CurrentRow = HEADER_ROW_START.ToString();
        /// <summary>
        /// Reusable single-cell range of the sheet that is current when Init ends, the data sheet
        /// at index 0. SetNumberCell moves it by the integer cursor, so number cells go to that
        /// sheet even after Worksheet changes.
        /// </summary>
        private Syncfusion.XlsIO.IMigrantRange _migrantRange;
        /// <summary>
        /// Integer half of the cursor, 1-based. ColumnRight and IncrementRow update these alongside
        /// the letter fields so both forms name the same cell.
        /// </summary>
        private int currentColumnIndex = 1;
        private int currentRowIndex = 1;

        // Autofit samples only the first and last rows of the data instead of the full used range,
        // which keeps large exports fast.
        private const int AUTOFIT_SAMPLE_ROWS = 200;
        /// <summary>
        /// Extra width added to the header text length when EnsureHeaderWidth widens a column: a
        /// 10-character header needs a width of at least 12.
        /// </summary>
        private const int HEADER_WIDTH_PADDING = 2;

        /// <summary>
        /// Current cursor address in A1 notation; column "AB" with row "12" gives "AB12".
        /// </summary>
        private string Cell
        {
            get
            {
                return CurrentColumn + CurrentRow;
            }
        }

        /// <summary>
        /// Export HOBO file in xlsx format
        /// </summary>
        /// <param name="device"></param>
        /// <param name="format"></param>
        public XlsxFileFormatter(IDevice device, XlsFileFormat format = XlsFileFormat.MX)
        {
            this.exportFormat = format;
            // _logger is static, so each new instance replaces the logger used by every other
            // instance.
            _logger = NorsaFen.Current.Logger;
            _resourceService = NorsaFen.Current.GetInstance<IResourceService>();
            WORKSHEET_NAME = _resourceService.GetResourceString(ResourceKey.LabelHOBOData.ToString());
            EVENTSHEET_NAME = _resourceService.GetResourceString(ResourceKey.LabelEventsData.ToString());
            DEVICECONFIGURATIONSHEET_NAME = _resourceService.GetResourceString(ResourceKey.LabelDetails.ToString());
            DAILYSHEET_NAME = _resourceService.GetResourceString(ResourceKey.LabelDaily.ToString());
            _device = device;
        }
        /// <summary>
        /// This method creates a new Excel Spreadsheet
        /// </summary>
        /// <returns></returns>
        public IFileFormatter Init()
        {
            try
            {
                this.ExcelEngine = new Syncfusion.XlsIO.ExcelEngine();
                Syncfusion.XlsIO.IApplication application = this.ExcelEngine.Excel;
                // New workbooks from this engine default to the Excel 2013 version, which governs
                // the format SaveAs produces in Close.
                application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                // The sheets are named from the highest index down, and the last one named becomes
                // Worksheet, so the data sheet at index 0 is current when Init returns.
                if (exportFormat == XlsFileFormat.MX)
                {
                    // MX layout: index 0 holds data, index 1 the events written by WriteEvents,
                    // and index 2 the details written by WriteDeviceInformation.
                    this.Workbook = application.Workbooks.Create(3);
                    this.Worksheet = this.Workbook.Worksheets[2];
                    this.Worksheet.Name = DEVICECONFIGURATIONSHEET_NAME;
                    this.Worksheet = this.Workbook.Worksheets[1];
                    this.Worksheet.Name = EVENTSHEET_NAME;
                    this.Worksheet = this.Workbook.Worksheets[0];
                    this.Worksheet.Name = WORKSHEET_NAME;
                    this._migrantRange = this.Worksheet.MigrantRange;
                }
                else if (exportFormat == XlsFileFormat.CX_400 || exportFormat == XlsFileFormat.CX)
                {
                    // CX and CX_400 layout: index 0 holds data and index 1 the per-day statistics
                    // written by WriteDailyStats.
                    this.Workbook = application.Workbooks.Create(2);
                    this.Worksheet = this.Workbook.Worksheets[1];
                    this.Worksheet.Name = DAILYSHEET_NAME;
                    this.Worksheet = this.Workbook.Worksheets[0];
                    this.Worksheet.Name = WORKSHEET_NAME;
                    this._migrantRange = this.Worksheet.MigrantRange;
                }
                else
                {
                    this.Workbook = application.Workbooks.Create(1);
                    this.Worksheet = this.Workbook.Worksheets[0];
                    this.Worksheet.Name = WORKSHEET_NAME;
                    this._migrantRange = this.Worksheet.MigrantRange;
                }
                // With HEADER_ROW_START at 1 this moves zero rows, so the cursor stays at A1 with
                // indices (1, 1).
                RowDownColumnReset(HEADER_ROW_START - 1);
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.Init: Error creating spreadsheet  " + ex.ToString());
                // If creation fails, the engine is disposed and this is still returned, so the
                // caller gets no error signal other than the log entry.
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }
        /// <summary>
        /// This method closes the app and saves the changes 
        /// </summary>
        /// <returns></returns>
        public object Close()
        {
            // Saves the whole workbook into memory and copies it into a byte array. The finally
            // block disposes the engine whether the save succeeds, throws or returns null, so
            // Close must be the last call on an instance.
            try
            {
                MemoryStream workStream = new MemoryStream();
                this.Workbook.SaveAs(workStream);
                // Rewind so the read starts at the first saved byte.
                workStream.Position = 0;
                // As the stream can be larger than int, it can break in certain cases.
                long streamLength = workStream.Length;
                // An empty save is reported as null rather than as an empty array, so callers must
                // handle a null result.
                if (streamLength == 0)
                {
                    _logger.Error("XlsxFileFormatter.Close: Stream Length is 0");
                    return null!;
                }
                byte[] bytes = new byte[streamLength];
                workStream.Read(bytes, 0, (int)streamLength);
                return bytes;
            }
            finally
            {
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
        }
        /// <summary>
        /// Sets time in decimal to the currenct cell
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public IFileFormatter SetTimeCell(double val)
        {
            try
            {
                // The seconds are turned into a TimeSpan and written as invariant text, not as a
                // number: 90 gives "00:01:30" and 90061 gives "1.01:01:01".
                this.Worksheet.Range[this.Cell].Text = Convert.ToString(TimeSpan.FromSeconds(val), System.Globalization.CultureInfo.InvariantCulture);
                // Right alignment makes the text line up with numeric cells, since the value is
                // stored as a string.
                this.Worksheet.Range[this.Cell].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignRight;
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.SetTimeCell: Error Setting Text Cell For: " + val.ToString() + "  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }
        /// <summary>
        /// Sets text to current cell
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public IFileFormatter SetTextCell(string str)
        {
            try
            {
                // Writes at the letter cursor without moving it, so the caller calls ColumnRight
                // or RowDownColumnReset between values.
                this.Worksheet.Range[this.Cell].Text = str;
            }
            catch (Exception ex)
            {
                // Same failure handling as the other setters: log, dispose the engine and keep
                // returning this, so a chain of calls carries on past a failure.
                _logger.Error("XlsxFileFormatter.SetTextCell: Error Setting Text Cell For: " + str + "  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }
        /// <summary>
        /// Sets date time to current cell
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public IFileFormatter SetDateCell(DateTime dt)
        {
            try
            {
                // Assigning DateTime stores an Excel date value, not text, so how it displays
                // depends on the cell or column number format.
                this.Worksheet.Range[this.Cell].DateTime = dt;
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.SetDateCell: Error Setting Date Cell For: " + dt.ToString() + "  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }
        /// <summary>
        /// Sets finals styles of the spreadsheet
        /// </summary>
        /// <returns></returns>
        public IFileFormatter SetFinalStyles(bool us_units)
        {
            try
            {
                // Sets the month-first date format as the default style of column 2 (B) on
                // whatever sheet Worksheet points to, then autofits A to ZZ by sampling. No row
                // count is passed, so the last row comes from the used range.
                Syncfusion.XlsIO.IStyle dateTimeStyle = this.Workbook.Styles.Add("DateTimeStyle");
                dateTimeStyle.NumberFormat = DATE_TIME_FORMAT;
                Worksheet.SetDefaultColumnStyle(2, dateTimeStyle);
                AutofitHeaderColumns(FIRST_COLUMN, LAST_COLUMN);
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.SetFinalStyles: Error Setting FinalStyles " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }

        /// <summary>
        /// Sets double to current cell
        /// </summary>
        /// <param name="dbl"></param>
        /// <returns></returns>

        public IFileFormatter SetNumberCell(double dbl, string format)
        {
            try
            {
                // The migrant range is a single reusable cell moved by ResetRowColumn, so no new
                // Range is built for each number. The format string applies to that one cell only.
                this._migrantRange.ResetRowColumn(currentRowIndex, currentColumnIndex);
                this._migrantRange.Number = dbl;
                this._migrantRange.NumberFormat = format;
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.SetNumberCell: Error Setting Number Cell For: " + dbl.ToString() + "  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }

            return this;
        }

        /// <summary>
        /// Append text current cell
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public IFileFormatter AppendTextCell(string str)
        {
            try
            {
                // Reads the cell's current text and writes it back with str appended; "Temp"
                // followed by " (°F)" becomes "Temp (°F)", and an empty cell simply receives str.
                var oldStr = this.Worksheet.Range[this.Cell].Text;
                this.Worksheet.Range[this.Cell].Text = oldStr + str;
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.AppendTextCell: Error Appending Text Cell For: " + str + "  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }
        /// <summary>
        /// Goto Rot Down to the next cell and sets column back to A
        /// </summary>
        /// <returns></returns>
        public IFileFormatter RowDownColumnReset()
        {
            // IncrementRow also updates currentRowIndex, so both cursor forms move down together,
            // while the column returns to A and to index 1.
            CurrentRow = IncrementRow(CurrentRow);
            CurrentColumn = FIRST_COLUMN;
            currentColumnIndex = 1;
            return this;
        }
        /// <summary>
        /// Goto Row Down x number of times and sets column back to A
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public IFileFormatter RowDownColumnReset(int count)
        {
            // Repeats the one-row move count times; a count of zero or less leaves the cursor
            // where it is.
            for (int i = 0; i < count; i++)
            {
                RowDownColumnReset();
            }
            return this;
        }
        /// <summary>
        /// Move to the next column to your right
        /// </summary>
        /// <returns></returns>
        public IFileFormatter ColumnRight()
        {
            // The index moves first and then the letters. Past ZZ, IncrementColumn throws and
            // nothing here catches it.
            currentColumnIndex++;
            CurrentColumn = IncrementColumn(CurrentColumn);
            return this;
        }
        /// <summary>
        /// Increments Excel spreadhseet column to the right
        /// </summary>
        /// <param name="columnIn"></param>
        /// <returns></returns>
        private string IncrementColumn(string columnIn)
        {
            // Accepts only one or two letters. Null, empty or longer input throws
            // IndexOutOfRangeException, and any non-letter throws InvalidDataException.
            if (columnIn == null || columnIn.Length < 1)
            {
                throw new IndexOutOfRangeException();
            }

            int cSize = columnIn.Length;
            if (cSize > 2)
            {
                throw new IndexOutOfRangeException();
            }

            for (int i = 0; i < cSize; i++)
            {
                if (!Char.IsLetter(columnIn[i]))
                {
                    throw new InvalidDataException();
                }
            }

            string returnValue;

            // Single letter: Z rolls over to AA, otherwise the character code goes up by one, so B
            // becomes C.
            if (cSize == 1)
            {
                if (columnIn.ToUpper().Equals("Z"))
                {
                    return "AA";
                }
                char tempStr = columnIn[0];
                tempStr++;
                returnValue = tempStr.ToString();
            }
            else
            {
                // ZZ is the last column this class can address, so stepping past it throws.
                if (columnIn.ToUpper().Equals(LAST_COLUMN))
                {
                    throw new IndexOutOfRangeException();
                }

                // Two letters: a trailing Z carries into the first letter through a recursive
                // single-letter step, so AZ becomes BA. Otherwise only the second letter moves, so
                // AB becomes AC. Two-letter results are upper case because the input is
                // upper-cased first.
                char tempStr = columnIn.ToUpper()[1];
                if (tempStr.ToString().Equals("Z"))
                {
                    tempStr = columnIn.ToUpper()[0];
                    returnValue = IncrementColumn(tempStr.ToString()) + FIRST_COLUMN;
                }
                else
                {
                    tempStr = columnIn.ToUpper()[0];
                    returnValue = tempStr + IncrementColumn(columnIn.ToUpper()[1].ToString());
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Increments excel spreadhseet row down
        /// </summary>
        /// <param name="rowIn"></param>
        /// <returns></returns>
        private string IncrementRow(string rowIn)
        {
            // Parses the text row, adds one and, as a side effect, records the new value in
            // currentRowIndex; "9" returns "10" and sets the index to 10.
            int row = int.Parse(rowIn);
            row++;
            currentRowIndex = row;
            return row.ToString();
        }
        /// <summary>
        /// brands the excel spreadsheet with telnotro logo
        /// </summary>
        /// <returns></returns>
        public IFileFormatter Brand()
        {
            try
            {
                // The logo is read from a resource embedded in the assembly that defines NorsaFen.
                // A missing resource becomes a FileNotFoundException and goes through the usual
                // log-and-dispose path.
                var stream = typeof(NorsaFen).GetTypeInfo().Assembly.GetManifestResourceStream("Telnotro.Api.Common.Assets.telnotro_100.png");
                if (stream == null)
                {
                    throw new FileNotFoundException();
                }
                // Places the picture over rows 1 to 6 and columns 1 to 3, then turns the picture
                // itself into a URL hyperlink whose screen tip is a localised message.
                Syncfusion.XlsIO.IPictureShape picture = ((Syncfusion.XlsIO.ITabSheet)this.Worksheet).Pictures.AddPicture(1, 1, 6, 3, stream);
                Syncfusion.XlsIO.IHyperLink hyperlink = this.Worksheet.HyperLinks.Add(picture);
                hyperlink.Type = Syncfusion.XlsIO.ExcelHyperLinkType.Url;
                hyperlink.Address = "http://www.loggermaker.example";
                hyperlink.ScreenTip = _resourceService.GetResourceString(ResourceKey.MessageToknowMoreAboutOnsetProducts.ToString());
            }
            catch (Exception ex)
            {
                _logger.Error("XlsxFileFormatter.Brand: Error Branding Spreadsheet  " + ex.ToString());
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                    this.ExcelEngine = null;
                }
            }
            return this;
        }

        /// <summary>
        /// Builds a single-column range in the current letter column; column C with from 2 and to
        /// 10 gives "C2:C10".
        /// </summary>
        private string ColoumnRange(int from, int to)
        {
            var range = $"{CurrentColumn}{from}:{CurrentColumn}{to}";
            return range;
        }

        /// <summary>
        /// Steps num columns to the right of refCol by recursion; Column("A", 3) goes A → B → C →
        /// D. num is expected to be at least 1, and the ZZ limit of IncrementColumn still applies.
        /// </summary>
        private string Column(string refCol, int num)
        {
            var return1 = IncrementColumn(refCol);
            num--;
            if (num == 0)
            {
                return return1;
            }
            return Column(return1, num);
        }

        /// <summary>
        /// Writes the running numbers 1 to n, where n is refList.Count, down column A from startRow
        /// in slices of batchSize; only the list's count matters, not its dates. With 7000 items
        /// and a batch of 3000, the slices land at startRow, startRow + 3000 and startRow + 6000.
        /// Cancellation is checked before each slice, and slices already written stay in place.
        /// </summary>
        private void WriteSerialNumbers(List<DateTime> refList, int batchSize, CancellationToken cancellationToken, int startRow = 2)
        {
            int iters = 0;
            var batches = refList.Count / batchSize;
            if (refList.Count % batchSize != 0) //batch leftover
            {
                batches += 1;
            }
            var count = 1;
            // count++ runs once per element while ToList enumerates, which yields 1, 2, 3 and so
            // on.
            var data = refList.Select(x => count++).ToList();

            var from = 0;
            // Because this is a do-while, an empty list still performs one import, of an empty
            // array.
            do
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // on-the-fly
                Worksheet.ImportArray(data.Skip(from).Take(batchSize).ToArray(), startRow + from, 1, true);
                iters++;
                from = iters * batchSize;
            } while (from < refList.Count);

        }

        /// <summary>
        /// Progress shared by the batch writers: each slice adds its share and publishes the
        /// running total. WriteDataForMX resets it to 0, while other paths add to whatever earlier
        /// writes left.
        /// </summary>
        private float currentPercentage = 0;

        /// <summary>
        /// Uses the same slicing as WriteSerialNumbers, but writes DateTime values into the given
        /// column and spreads availablePercentBlock over the slices. A block of 24.25 over 3 slices
        /// adds about 8.08 per slice, and messages carry the name "DateTime".
        /// </summary>
        private void WriteTime(List<DateTime> time, float availablePercentBlock, int batchSize, CancellationToken cancellationToken, int column = 2, int startRow = 2)
        {
            int iters = 0;
            var batches = time.Count / batchSize;
            if (time.Count % batchSize != 0) //batch leftover
            {
                batches += 1;
            }
            // Dividing by the slice count lets one column add its whole block by the time its last
            // slice is written.
            var stepDiff = availablePercentBlock / batches;
            var from = 0;
            do
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // on-the-fly
                Worksheet.ImportArray(time.Skip(from).Take(batchSize).ToArray(), startRow + from, column, true);
                currentPercentage += stepDiff;
                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_COLUMN, currentPercentage, "DateTime");
                iters++;
                from = iters * batchSize;
            } while (from < time.Count);
        }

        /// <summary>
        /// Writes doubles down columnNumber from startRow in slices, publishing progress under the
        /// channel name, or an empty name when it is null. Number formatting comes from the
        /// column's default style, which the caller sets beforehand.
        /// </summary>
        private void WriteNumbers(List<double> data, float availablePercentBlock, int batchSize, int columnNumber, string? name, CancellationToken cancellationToken, int startRow = 2)
        {
            int iters = 0;
            var batches = data.Count / batchSize;
            if (data.Count % batchSize != 0) //batch leftover
            {
                batches += 1;
            }
            var stepDiff = availablePercentBlock / batches;
            var from = 0;
            do
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // on-the-fly
                Worksheet.ImportArray(data.Skip(from).Take(batchSize).ToArray(), startRow + from, columnNumber, true);
                currentPercentage += stepDiff;
                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_COLUMN, currentPercentage, name ?? "");
                iters++;
                from = iters * batchSize;
            } while (from < data.Count);

        }

        /// <summary>
        /// Text counterpart of WriteNumbers. It is used for preformatted readings, daily statistics
        /// and event text, so these cells hold strings rather than numbers.
        /// </summary>
        private void WriteText(List<string> data, float availablePercentBlock, int batchSize, int columnNumber, string? name, CancellationToken cancellationToken, int startRow = 2)
        {
            int iters = 0;
            var batches = data.Count / batchSize;
            if (data.Count % batchSize != 0) //batch leftover
            {
                batches += 1;
            }
            var stepDiff = availablePercentBlock / batches;
            var from = 0;
            do
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // on-the-fly
                Worksheet.ImportArray(data.Skip(from).Take(batchSize).ToArray(), startRow + from, columnNumber, true);
                currentPercentage += stepDiff;
                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_COLUMN, currentPercentage, name ?? "");
                iters++;
                from = iters * batchSize;
            } while (from < data.Count);
        }

        /// <summary>
        /// writes the actual data into excel spreadsheet
        /// </summary>
        /// <returns></returns>
        public bool BulkFill(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken, float currentPercentage = 0)
        {
            // True when any channel has one of the listed SIDs or either model check on the device
            // matches. For MX it suppresses the data sheet and the final 100% message, and it
            // makes WriteEvents report the caller's percentage.
            var isDLIPresent = allChannels.Any(x => x.SID == 267 || x.SID == 271 || x.SID == 274)
                || _device.Properties.ModelNumber.Value.IsUX90Logger() || _device.Properties.ModelNumber.Value.IsRxManagerDevice();
            // MX writes data (unless isDLIPresent), then events, then details when
            // DeviceInformation has entries, checking cancellation between steps. Both CX formats
            // write the data sheet and then the daily sheet without those checks, and any other
            // format writes nothing here. Every path returns true, including cancellation.
            switch (exportFormat)
            {
                case XlsFileFormat.MX:
                    if (!isDLIPresent)
                        WriteDataForMX(allChannels, metadata, us_units, cancellationToken);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return true;
                    }
                    WriteEvents(allChannels, metadata, cancellationToken, isDLIPresent, currentPercentage);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return true;
                    }
                    if (DeviceInformation != null && DeviceInformation.Any())
                    {
                        WriteDeviceInformation();
                    }
                    break;
                case XlsFileFormat.CX_400:
                    WriteDataForCX(allChannels, metadata, us_units, cancellationToken);
                    WriteDailyStats(allChannels, metadata, us_units, cancellationToken);
                    break;
                case XlsFileFormat.CX:
                    WriteDataForCX(allChannels, metadata, us_units, cancellationToken);
                    WriteDailyStats(allChannels, metadata, us_units, cancellationToken);
                    break;
            }
            // currentPercentage here is the parameter, which hides the field of the same name, so
            // setting it to 100 does not change the field the writers accumulate into.
            if (!isDLIPresent)
            {
                // Progress published while writing stops short of 100, so report completion here.
                currentPercentage = 100;
                ChannelParser.PublishExportStatusMessage(ExportStatus.WRITING_COLUMN, currentPercentage, "");
            }
            return true;
        }

        /// <summary>
        /// Fills the daily sheet with one row per calendar day and, for each selected channel,
        /// three text columns of minimum, maximum and average. Row 1 is a merged title built from
        /// the device name and serial number in metadata, row 2 holds the headers, and data starts
        /// at row 3. The days come from the first selected channel only, and the other channels'
        /// rows are matched to them by position.
        /// </summary>
        private void WriteDailyStats(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken)
        {
            const int HEADER_TITLE_ROW = 1;
            const int HEADER_ROW = 2;
            const int DAILY_SHEET = 1;
            int cxDataStartRow = HEADER_ROW + 1;
            int columnOrdinal = 2;

            // Only non-event channels in the Normal data category take part.
            List<IParsedChannel> channels = allChannels.Where(c => c.SensorType != SensorType.Event && c.DataCatagory == ChannelDataCategory.Normal).ToList();

            // Picks one sensor family by priority, Probe then Ambient then Temp, keeping RH
            // channels in each of the three cases. If none of the three appears, the list is left
            // as it is.
            if (channels.Any(d => d.SensorConnectionType != string.Empty && d.SensorConnectionType == "Probe"))
            {
                channels = channels.Where(d => d.SensorConnectionType == "Probe" || d.SensorConnectionType == "RH").ToList();
            }
            else if (channels.Any(d => d.SensorConnectionType != string.Empty && d.SensorConnectionType == "Ambient"))
            {
                channels = channels.Where(d => d.SensorConnectionType == "Ambient" || d.SensorConnectionType == "RH").ToList();
            }
            else if (channels.Any(d => d.SensorConnectionType != string.Empty && d.SensorConnectionType == "Temp"))
            {
                channels = channels.Where(d => d.SensorConnectionType == "Temp" || d.SensorConnectionType == "RH").ToList();
            }

            List<List<(DateTime, double?, double?, double?)>> dailyStats = new List<List<(DateTime, double?, double?, double?)>>();
            channels.ForEach((c) =>
            {
                // Groups readings by Time.Date and drops NaN values before aggregating. The
                // nullable casts make Min, Max and Average return null for a day that has only NaN
                // values, which later prints as an empty cell. Each tuple is (date, min, max,
                // average).
                var data = (from dataPoint in c.Readings
                            group dataPoint by dataPoint.Time.Date into statsTable
                            select (date: statsTable.Key, min: statsTable.Where(x => !double.IsNaN(x.Value)).Min(x => (double?)x.Value), max: statsTable.Where(x => !double.IsNaN(x.Value)).Max(x => (double?)x.Value), average: statsTable.Where(x => !double.IsNaN(x.Value)).Average(x => (double?)x.Value))).ToList();
                dailyStats.Add(data);
            });

            int batchSize = 3000;
            // Integer division: with 4 channels, 100 / 12 gives 8, so each statistics column and
            // the date column each add 8% of progress. With no channels left this divides by zero
            // and throws.
            float availablePercentBlock = 100 / (channels.Count() * 3);

            // Excel Custom Date Format: dd-MMM-yyyy 
            const string DATE_TIME_FORMAT = "dd-MMM-yyyy";

            _ = this.Worksheet.MigrantRange;

            // Switches Worksheet to the daily sheet and leaves it there after the method returns.
            this.Worksheet = Workbook.Worksheets[DAILY_SHEET];
            CurrentColumn = FIRST_COLUMN;
            Worksheet.Range[CurrentColumn + HEADER_TITLE_ROW.ToString()].Text = $"Logger: {metadata["deviceName"]}, SN: {metadata["serialNumber"]}";
            Worksheet.Range[CurrentColumn + HEADER_TITLE_ROW.ToString()].CellStyle.Font.Bold = true;
            Syncfusion.XlsIO.IStyle cxDailyCheckDateTimeStyle = this.Workbook.Styles.Add("dailyCheckEventDatesFormat");
            cxDailyCheckDateTimeStyle.NumberFormat = DATE_TIME_FORMAT;
            Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = metadata["dateTimeColName"];
            Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
            Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].AutofitColumns();
            Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDailyCheckDateTimeStyle);
            // The dates go into column 1 (A) from row 3, taken from dailyStats[0], so at least one
            // channel must have survived the filter.
            WriteTime(dailyStats[0].Select(x => x.Item1).ToList(), availablePercentBlock, batchSize, cancellationToken, 1, cxDataStartRow);
            for (int i = 0; i < channels.Count(); i++)
            {
                var channel = channels.ElementAt(i);
                var channelName = UtilityMethods.GetChannelAsName(_device, channel, us_units);
                // One style per channel, named by loop index, holds the channel's display pattern
                // for US or SI units and is the default for all three of its columns.
                Syncfusion.XlsIO.IStyle cxDailyCheckDataStyle = this.Workbook.Styles.Add($"Style_{i}");
                if (us_units)
                {
                    cxDailyCheckDataStyle.NumberFormat = channel.AssociatedChannel.DisplayPattern(MeasurementSystem.US);
                }
                else
                {
                    cxDailyCheckDataStyle.NumberFormat = channel.AssociatedChannel.DisplayPattern(MeasurementSystem.SI);
                }
                // columnOrdinal and CurrentColumn advance together, three columns per channel.
                // With two channels, the first channel's minimum, maximum and average fill B, C
                // and D, and the second fills E, F and G.
                CurrentColumn = IncrementColumn(CurrentColumn);
                Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDailyCheckDataStyle);
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = _resourceService.GetResourceString(ResourceKey.LabelDailyMinimum.ToString()) + " " + channelName;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].AutofitColumns();
                // The statistics are converted with ToString under the current culture, so the
                // cells hold text and the style's number pattern does not reformat them.
                IEnumerable<string> channeldailyMin = dailyStats[i].Select(x => x.Item2?.ToString() ?? string.Empty);
                WriteText(channeldailyMin.ToList(), availablePercentBlock, batchSize, columnOrdinal, channelName, cancellationToken, cxDataStartRow);

                columnOrdinal++;
                CurrentColumn = IncrementColumn(CurrentColumn);
                Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDailyCheckDataStyle);
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = _resourceService.GetResourceString(ResourceKey.LabelDailyMaximum.ToString()) + " " + channelName;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].AutofitColumns();
                IEnumerable<string> channeldailyMax = dailyStats[i].Select(x => x.Item3?.ToString() ?? string.Empty);
                WriteText(channeldailyMax.ToList(), availablePercentBlock, batchSize, columnOrdinal, channelName, cancellationToken, cxDataStartRow);

                columnOrdinal++;
                CurrentColumn = IncrementColumn(CurrentColumn);
                Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDailyCheckDataStyle);
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = _resourceService.GetResourceString(ResourceKey.LabelDailyAverage.ToString()) + " " + channelName;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].AutofitColumns();
                IEnumerable<string> channeldailyAverage = dailyStats[i].Select(x => x.Item4?.ToString() ?? string.Empty);
                WriteText(channeldailyAverage.ToList(), availablePercentBlock, batchSize, columnOrdinal, channelName, cancellationToken, cxDataStartRow);
                columnOrdinal++;
            }
            // Merges row 1 from A to the last statistics column so the title spans the whole
            // table.
            Worksheet.Range["A1:" + CurrentColumn + "1"].Merge();
        }

        /// <summary>
        /// Writes the CX data sheet. There is one row per timestamp, drawn from the first channel
        /// and all events, with serial numbers in column A and dates in column B. Each reading
        /// channel then gets a preformatted text column with alarmed runs in bold red, followed by
        /// a final events column. Any exception ends the method without logging and leaves whatever
        /// was already written.
        /// </summary>
        private void WriteDataForCX(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken)
        {
            try
            {
                const int HEADER_ROW = 2;

                var measurement = us_units ? MeasurementSystem.US : MeasurementSystem.SI;
                int dataStartRow = HEADER_ROW + 1;
                int batchSize = 3000;

                int columnOrdinal = 2;

                var channels = allChannels.Where(c => c.SensorType != SensorType.Event);
                // Events with EventCode 15 are left out of the events column.
                var events = allChannels.Where(c => c.SensorType == SensorType.Event && c.EventCode != 15);

                // Integer division over 2 + channels + 1 parts: with 3 channels, 100 / 6 gives 16
                // per column.
                float availablePercentBlock = 100 / (2 + channels.Count() + 1);

                // For each channel, every reading becomes (time, alarmed flag, formatted text).
                // NaN becomes an empty string, and US output converts the value before it is
                // formatted with the channel's pattern.
                List<List<(DateTime, bool, string)>> data = channels.Select(x => x.Readings.Select(d => (d.Time, (d as IDataReading)!.IsAlarmed, !double.IsNaN(d.Value) ? DeviceSensors.FormatReading(us_units ? x.AssociatedChannel.Unit.ToUS(d.Value, true) : d.Value, x.AssociatedChannel.DisplayPattern(measurement)) : string.Empty)).ToList()).ToList();

                // Events that share a timestamp are joined into one comma-separated cell, and a
                // group whose joined text is empty is dropped.
                var events2 = events.SelectMany(s => s.Readings).GroupBy(eventArray => eventArray.Time).Select(eventArrayGroup =>
                (eventArrayGroup.Key,
                string.Join(",", eventArrayGroup.Select(e => GetEventString(e as IEventReading, us_units)))
                )).Where(e => e.Item2.Length > 0).ToList();

                //ensure all datetimes are considered, by background
                var allDates = from b in data.First().Select(x => x.Item1).Union(events2.Select(h => h.Item1)).Distinct()
                               orderby b
                               select b;
                // Left join onto allDates: every date gets a row, with null text where no event
                // occurred, ordered by date. The same join is then applied to every channel, where
                // a missing reading becomes a default tuple with alarm false and null text.
                // allDates is a deferred query and is evaluated again each time it is enumerated.
                events2 = allDates.GroupJoin(events2, (date) => date, (hoboEvent) => hoboEvent.Item1,
                    (date, finalEvents) => new
                    {
                        date,
                        finalEvents
                    })
                    .SelectMany(a => a.finalEvents.DefaultIfEmpty(),
                        (a, emptyRecord) => new
                        {
                            a.date,
                            emptyRecord.Item2
                        }).OrderBy(e => e.date).Select(e => (e.date, e.Item2)).ToList();
                //ensure all datetimes are considered, by background
                data = data.Select(x => allDates.GroupJoin(x, (date) => date, (dataPoint) => dataPoint.Item1,
                    (date, finalEvents) => new
                    {
                        date,
                        finalEvents
                    })
                    .SelectMany(a => a.finalEvents.DefaultIfEmpty(),
                        (a, emptyRecord) => new
                        {
                            a.date,
                            emptyRecord.Item2,
                            emptyRecord.Item3
                        }).OrderBy(d => d.date).Select(d => (d.date, d.Item2, d.Item3)).ToList()).ToList();

                const string DATE_TIME_FORMAT = "dd-MMM-yyyy HH:mm:ss"; // Excel Custom Date Format: dd-MMM-yyyy HH:mm:ss

                // Registers a workbook style named DateTimeStyle with the day-first pattern and
                // makes it the default for column 2.
                Syncfusion.XlsIO.IStyle cxDataStyle = this.Workbook.Styles.Add("DateTimeStyle");
                cxDataStyle.NumberFormat = DATE_TIME_FORMAT;
                this.Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDataStyle);

                _ = this.Worksheet.MigrantRange;
                CurrentColumn = FIRST_COLUMN;
                Worksheet.Range[CurrentColumn + "1"].Text = $"Logger: {metadata["deviceName"]}, SN: {metadata["serialNumber"]}";
                Worksheet.Range[CurrentColumn + "1"].CellStyle.Font.Bold = true;
                // Header row 2 starts with "#" in column A. Row 1 carries the title, which is
                // merged across the table at the end.
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = "#";
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                CurrentColumn = IncrementColumn(CurrentColumn);
                CurrentColumn = FIRST_COLUMN;
                // The serial numbers are counted from the first channel after the join, which now
                // has an entry for each date, so they number the data rows.
                WriteSerialNumbers(data.First().Select(d => d.Item1).ToList(), 3000, cancellationToken, dataStartRow);
                CurrentColumn = IncrementColumn(CurrentColumn);
                ChannelParser.PublishExportStatusMessage(ExportStatus.FORMATING, currentPercentage, "Date column");
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = metadata["dateTimeColName"];
                Worksheet.SetDefaultColumnStyle(columnOrdinal, cxDataStyle);
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                // The dates go into column B from row 3, and only that column's first data cell is
                // used to autofit its width.
                WriteTime(allDates.ToList(), availablePercentBlock, batchSize, cancellationToken, columnOrdinal, dataStartRow);
                Worksheet.Range[CurrentColumn + (HEADER_ROW + 1).ToString()].AutofitColumns();
                columnOrdinal++;
                CurrentColumn = IncrementColumn(CurrentColumn);
                // Bold red style for alarmed cells, registered once and reused for every channel.
                var alarmedStyle = Workbook.Styles.Add("Alarmed");
                alarmedStyle.Font.RGBColor = Syncfusion.Drawing.Color.Red;
                alarmedStyle.Font.Bold = true;

                // Each pass writes one channel column at CurrentColumn and columnOrdinal and
                // advances both, so after the loop they point at the column for events.
                for (int i = 0; i < channels.Count(); i++)
                {
                    var channel = channels.ElementAt(i);
                    var channelName = UtilityMethods.GetChannelAsName(_device, channel, us_units);
                    Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = channelName;
                    Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].AutofitColumns();
                    Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                    var channelData = data[i];
                    WriteText(channelData.Select(d => d.Item3).ToList(), availablePercentBlock, batchSize, columnOrdinal, channelName, cancellationToken, dataStartRow);
                    // The ranges are 0-based positions in channelData, and adding dataStartRow
                    // turns them into sheet rows; (1, 2) with data from row 3 colours rows 4 and
                    // 5.
                    var ranges = GetAlarmedRanges(channelData);
                    ranges.ForEach(r =>
                    {
                        Worksheet.Range[$"{CurrentColumn}{r.start + (dataStartRow)}:{CurrentColumn}{r.end + (dataStartRow)}"].CellStyle = alarmedStyle;

                    });
                    CurrentColumn = IncrementColumn(CurrentColumn);
                    columnOrdinal++;
                }

                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].Text = _resourceService.GetResourceString(ResourceKey.LabelEventsData.ToString());
                Worksheet.Range[CurrentColumn + HEADER_ROW.ToString()].CellStyle.Font.Bold = true;
                WriteText(events2.Select(d => d.Item2).ToList(), availablePercentBlock, batchSize, columnOrdinal, _resourceService.GetResourceString(ResourceKey.LabelEventsData.ToString()), cancellationToken, dataStartRow);
                // Only the cell holding the longest event text is autofitted. With no rows, First
                // throws and the outer catch ends the method.
                string longestString = events2.OrderByDescending(x => x.Item2?.Length).First().Item2;
                var longestStringIndex = events2.FindIndex(e => e.Item2 == longestString);
                Worksheet.Range[CurrentColumn + (longestStringIndex + dataStartRow).ToString()].AutofitColumns();
                // The title in row 1 is merged from A to the events column.
                Worksheet.Range["A1:" + CurrentColumn + "1"].Merge();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Turns the alarm flags into runs of consecutive alarmed positions, each given as
        /// inclusive 0-based (start, end). Flags F, T, T, F, T give (1, 2) and (4, 4); T, T, F
        /// gives (0, 1); an empty list gives no runs.
        /// </summary>
        private List<(int start, int end)> GetAlarmedRanges(List<(DateTime a, bool b, string c)> data)
        {
            int start = 0;
            var toReturn = new List<(int start, int end)>();
            int startTemp = -1;
            int endTemp = -1;
            while (start < data.Count())
            {
                if (data[start].b == true) //indicates an alarmed data point
                {
                    startTemp = start;
                    start = endTemp = data.FindIndex(start, (x) => x.b == false);//end is the exclusive boundary
                }
                else //indicates a not alarmed data point
                {
                    // On an unalarmed position, the search moves forward to the next alarmed one,
                    // and the loop ends when none is left. FindIndex accepts a start equal to
                    // Count and returns -1, so a search from the last position is valid.
                    startTemp = data.FindIndex(start + 1, (x) => x.b == true);//ensure an out of bounds condition is not encountered
                    if (startTemp == -1)
                        break;
                    start = endTemp = data.FindIndex(startTemp + 1, (x) => x.b == false);//ensure an out of bounds condition is not encountered
                }
                // -1 means the run reaches the end of the list, so it ends at the last position
                // and start jumps to Count. Otherwise the exclusive end becomes an inclusive one.
                if (endTemp == -1)//end of data
                {
                    endTemp = data.Count() - 1;
                    start = data.Count();//immediately exit the loop
                }
                else
                {
                    endTemp = endTemp - 1;
                }
                toReturn.Add((startTemp, endTemp));
            }
            return toReturn;
        }

        /// <summary>
        /// Maps an event reading to its cell text. Only EventCode 14 is handled, and its SubCode
        /// selects a localised label, the raw StringValue, the StringValue plus a converted value
        /// and unit, or, for 238, a user action label with an email address. Any other code or
        /// subcode returns an empty string.
        /// </summary>
        private string GetEventString(IEventReading eventReading, bool us_units)
        {
            switch (eventReading.EventCode)
            {
                case 14: // System Event
                    switch (eventReading.SubCode)
                    {
                        case 1:
                            return _resourceService.GetResourceString(ResourceKey.EventNameStarted.ToString());
                        case 2:
                            return _resourceService.GetResourceString(ResourceKey.EventNameStopped.ToString());
                        case 44:
                            return _resourceService.GetResourceString(ResourceKey.EventNameProbeAttached.ToString());
                        case 43:
                            return _resourceService.GetResourceString(ResourceKey.EventNameProbeRemoved.ToString());
                        case 24:
                        case 26:
                        case 28:
                        case 30:
                            return eventReading.StringValue ?? string.Empty;
                        case 25:
                        case 27:
                        case 29:
                        case 31:
                            // The value and unit follow us_units, with US converting through the
                            // channel unit. The text is StringValue, ", ", the formatted value and
                            // then the unit suffix with no space before it.
                            double convertedValue = us_units ? eventReading.AssociatedChannel.Unit.ToUS(eventReading.Value, true) : eventReading.Value;
                            string converted_units = us_units ? eventReading.AssociatedChannel.Unit.USUnit : eventReading.AssociatedChannel.Unit.SIUnit;
                            return eventReading.StringValue + ", " + DeviceSensors.FormatReading(convertedValue, eventReading.AssociatedChannel.DisplayPattern(us_units ? MeasurementSystem.US : MeasurementSystem.SI)) + converted_units;
                        case 238: // xaction
                            // This path expects a CXUserEventReading; an event type not listed
                            // below returns an empty string.
                            var userEventReading = eventReading as CXUserEventReading;
                            switch (userEventReading!.EventType)
                            {
                                case CXUserEventType.Start:
                                    return _resourceService.GetResourceString(ResourceKey.LabelConfguredBy.ToString()) + " : " + userEventReading.EmailAddress;
                                case CXUserEventType.StartOverride:
                                    return _resourceService.GetResourceString(ResourceKey.LabelStartedBy.ToString()) + " : " + userEventReading.EmailAddress;
                                case CXUserEventType.DailyCheck:
                                    return _resourceService.GetResourceString(ResourceKey.LabelCheckedBy.ToString()) + " : " + userEventReading.EmailAddress;
                                case CXUserEventType.Readout:
                                    return _resourceService.GetResourceString(ResourceKey.LabelDownloadedBy.ToString()) + " : " + userEventReading.EmailAddress;
                                default:
                                    return String.Empty;
                            }
                        case 0:
                            return _resourceService.GetResourceString(ResourceKey.LabelConnected.ToString());

                        case 7:
                            return _resourceService.GetResourceString(ResourceKey.EventNameSafeShutdownLowBattery.ToString());

                        case 45:
                            return _resourceService.GetResourceString(ResourceKey.EventNameCheckMissed.ToString());
                        case 47:
                            return _resourceService.GetResourceString(ResourceKey.EventLowPower.ToString());
                    }
                    break;
            }
            // uknown event
            return String.Empty;

        }

        /// <summary>
        /// Writes the MX data sheet on a shared time axis of every distinct reading time in
        /// ascending order, with serial numbers in column A, times in column B and one numeric
        /// column per reading channel from C onward. Progress restarts at 0, and 97% is shared
        /// between the time column and the channel columns; with 3 channels each gets 97 / 4 =
        /// 24.25.
        /// </summary>
        private void WriteDataForMX(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken)
        {
            const int batchSize = 30000;
            bool isUSUnits = us_units;

            var readingChannels = allChannels.Where(c => c.SensorType != SensorType.Event);
            // Channel columns follow AssociatedChannel.Order, then DataOrdinal.
            readingChannels = readingChannels
                   .OrderBy(x => x.AssociatedChannel.Order).ThenBy(x => x.DataOrdinal)
                   .ToList();

            int totalDataPoints = readingChannels.Count();
            totalDataPoints++;//time
            float availablePercentBlock = 97f / totalDataPoints;
            var startRow = 2;
            currentPercentage = 0f;

            Syncfusion.XlsIO.IStyle gmxDateTimeStyle = this.Workbook.Styles.Add("DateTimeStyle");
            gmxDateTimeStyle.NumberFormat = DATE_TIME_FORMAT;
            // With no reading channels, nothing is written to the data sheet.
            if (readingChannels.Any())
            {
                _ = this.Worksheet.MigrantRange;
                CurrentColumn = FIRST_COLUMN;
                Worksheet.Range[CurrentColumn + "1"].Text = "#";
                // The serial numbers are counted over the distinct sorted times, one per time row,
                // below the header in row 1.
                WriteSerialNumbers(readingChannels.SelectMany<IParsedChannel, DateTime>(c => c.Readings.Select(r => r.Time)).Distinct().OrderBy(t => t).ToList(), batchSize, cancellationToken, 2);

                CurrentColumn = IncrementColumn(CurrentColumn);
                ChannelParser.PublishExportStatusMessage(ExportStatus.FORMATING, currentPercentage, "Date column");
                Worksheet.Range[CurrentColumn + "1"].Text = metadata["dateTimeColName"];
                Worksheet.SetDefaultColumnStyle(2, gmxDateTimeStyle);
                // The same distinct sorted time list is rebuilt here, again for each channel and
                // again for the row count, so the rows, serial numbers and channel offsets all
                // agree.
                WriteTime(readingChannels.SelectMany(c => c.Readings.Select(d => d.Time)).Distinct().OrderBy(t => t).ToList(), availablePercentBlock, batchSize, cancellationToken, 2, startRow);
                int columnOrdinal = 2;
                columnOrdinal++;
                CurrentColumn = IncrementColumn(CurrentColumn);

                foreach (IParsedChannel channel in readingChannels)
                {
                    // Remembers this channel's column so the catch can tell whether the column
                    // already moved before a failure.
                    int channelColumnOrdinal = columnOrdinal;
                    try
                    {
                        var channelName = UtilityMethods.GetChannelAsName(_device, channel, isUSUnits);
                        ChannelParser.PublishExportStatusMessage(ExportStatus.FORMATING, currentPercentage, channelName ?? "");
                        if (cancellationToken.IsCancellationRequested)
                        {
                            // Returning here leaves earlier columns written and later ones blank;
                            // the catch below logs any failure for one channel, keeps its column,
                            // and the loop moves on to the next column.
                            return;
                        }
                        Worksheet.Range[CurrentColumn + "1"].Text = channelName;
                        // Each channel gets a workbook style named after its column letter, such
                        // as "C", which holds the channel's display pattern and becomes the
                        // column's default.
                        Syncfusion.XlsIO.IStyle cxFileStyle = this.Workbook.Styles.Add(CurrentColumn!);
                        if (isUSUnits)
                        {
                            cxFileStyle.NumberFormat = channel.AssociatedChannel.DisplayPattern(MeasurementSystem.US);
                        }
                        else
                        {
                            cxFileStyle.NumberFormat = channel.AssociatedChannel.DisplayPattern(MeasurementSystem.SI);
                        }
                        Worksheet.SetDefaultColumnStyle(columnOrdinal, cxFileStyle);
                        // The channel's first reading time is looked up on the time axis to find
                        // its starting row; a match at the third distinct time (index 2) starts
                        // writing at row 4. The values then fill consecutive rows from there, one
                        // per reading. An empty Readings makes First throw, which the catch
                        // handles.
                        var timeSeriesIndex = startRow + readingChannels.SelectMany<IParsedChannel, DateTime>(c => c.Readings.Select(r => r.Time)).Distinct().OrderBy(t => t).ToList().FindIndex(t => t == channel.Readings.First().Time);
                        WriteNumbers(channel.Readings.Select(d => d.Value).ToList(), availablePercentBlock, batchSize, columnOrdinal, channelName, cancellationToken, timeSeriesIndex);
                        columnOrdinal++;
                        CurrentColumn = IncrementColumn(CurrentColumn);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("XlsxFileFormatter.WriteDataForMX: Error writing channel column " + CurrentColumn + "  " + ex.ToString());
                        if (columnOrdinal == channelColumnOrdinal)
                        {
                            columnOrdinal++;
                            CurrentColumn = IncrementColumn(CurrentColumn);
                        }
                    }
                }
                // One header row plus one row per distinct time gives the last data row passed to
                // the autofit, so no used-range scan is needed.
                var rows = 1 + readingChannels.SelectMany(c => c.Readings.Select(d => d.Time)).Distinct().OrderBy(t => t).ToList().Count();
                AutofitHeaderColumns(FIRST_COLUMN, CurrentColumn, rows, HEADER_ROW_START);
            }
        }
        /// <summary>
        /// Autofits the columns of the current worksheet by sampling only the first and last
        /// <see cref="AUTOFIT_SAMPLE_ROWS"/> rows instead of scanning the full used range,
        /// then makes sure each header text fits via EnsureHeaderWidth().
        /// </summary>
        /// <returns>void.</returns>
        private void AutofitHeaderColumns(string firstColumn, string lastColumn, int lastDataRow = 0, int headerRow = HEADER_ROW_START)
        {
            // With header row 1 and last row 1000, rows 1–201 are autofitted and then rows
            // 801–1000. With 300 the second pass covers rows 202–300, and with 150 only rows 1–150
            // are fitted. A lastDataRow of 0 or less falls back to the used range, and failures
            // are logged and not rethrown.
            try
            {
                if (lastDataRow <= 0)
                {
                    lastDataRow = Worksheet.UsedRange.LastRow;
                }

                // A last row above the header row means there is no data, so nothing is fitted or
                // widened.
                if (lastDataRow < headerRow)
                {
                    return;
                }

                int topEnd = Math.Min(headerRow + AUTOFIT_SAMPLE_ROWS, lastDataRow);
                Worksheet.Range[$"{firstColumn}{headerRow}:{lastColumn}{topEnd}"].AutofitColumns();

                // Starts after the top block so the two samples never overlap.
                int bottomStart = Math.Max(topEnd + 1, lastDataRow - AUTOFIT_SAMPLE_ROWS + 1);
                if (bottomStart <= lastDataRow)
                {
                    Worksheet.Range[$"{firstColumn}{bottomStart}:{lastColumn}{lastDataRow}"].AutofitColumns();
                }

                EnsureHeaderWidth(firstColumn, lastColumn, headerRow);
            }
            catch (Exception ex)
            {
                _logger.Error($"XlsxFileFormatter.AutofitHeaderColumns: Error autofitting columns {ex}");
            }
        }

        /// <summary>
        /// For each column in [firstColumn, lastColumn], widens the column when the header text at
        /// <paramref name="headerRow"/> is longer than the current column width.
        /// </summary>
        /// <returns>void.</returns>
        private void EnsureHeaderWidth(string firstColumn, string lastColumn, int headerRow)
        {
            // Converts the letter bounds to 1-based indices and checks the header cell of each
            // column. Empty headers are skipped, and a column is only ever widened here, never
            // narrowed.
            int firstIndex = ColumnLetterToIndex(firstColumn);
            int lastIndex = ColumnLetterToIndex(lastColumn);

            for (int index = firstIndex; index <= lastIndex; index++)
            {
                string header = Worksheet.Range[headerRow, index].Text;
                if (string.IsNullOrEmpty(header))
                {
                    continue;
                }

                double requiredWidth = header.Length + HEADER_WIDTH_PADDING;
                if (Worksheet.GetColumnWidth(index) < requiredWidth)
                {
                    Worksheet.SetColumnWidth(index, requiredWidth);
                }
            }
        }

        /// <summary>
        /// Base 26 with A = 1 and no zero digit: "C" gives 3, "AB" gives 1 × 26 + 2 = 28, and "ZZ"
        /// gives 26 × 26 + 26 = 702.
        /// </summary>
        private static int ColumnLetterToIndex(string column)
        {
            int index = 0;
            string upper = column.ToUpperInvariant();
            for (int i = 0; i < upper.Length; i++)
            {
                char c = upper[i];
                index = (index * 26) + (c - 'A' + 1);
            }
            return index;
        }

        /// <summary>
        /// Fills the events sheet (index 1) and leaves Worksheet there. Each event channel gets one
        /// column headed by its ReadingType, the rows follow the distinct event times in time
        /// order, column A holds serial numbers and column B the times. With no event channels it
        /// returns before touching the sheet.
        /// </summary>
        private void WriteEvents(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, CancellationToken cancellationToken, bool isDliPresent = false, float percentage = 0)
        {

            var events = allChannels.Where(c => c.SensorType == SensorType.Event);
            if (!events.Any())
                return;
            const int batchSize = 3000;
            int globalColumns = 2;

            Syncfusion.XlsIO.IStyle gmxDateTimeStyle2 = this.Workbook.Styles.Add("DateTimeStyle1");
            gmxDateTimeStyle2.NumberFormat = DATE_TIME_FORMAT;
            // Flattens the events into (channel, reading) pairs sorted by time, with each reading
            // cast to IEventReading.
            var eventsFlat = events.SelectMany(e => e.Readings.Select(r => (e, r as IEventReading))).OrderBy(d => d.Item2.Time).ToList();
            Worksheet = Workbook.Worksheets[1];
            CurrentColumn = FIRST_COLUMN;
            Worksheet.Range[CurrentColumn + "1"].Text = "#";
            WriteSerialNumbers(eventsFlat.Select(f => f.Item2.Time).Distinct().ToList(), batchSize, cancellationToken, 2);

            CurrentColumn = IncrementColumn(CurrentColumn);
            // When isDliPresent is true, the caller's percentage is reported, because the field is
            // only advanced by the data-sheet writer, which was skipped.
            ChannelParser.PublishExportStatusMessage(ExportStatus.FORMATING, isDliPresent ? percentage : currentPercentage, "DateTime");
            Worksheet.Range[CurrentColumn + "1"].Text = metadata["dateTimeColName"];
            Worksheet.SetDefaultColumnStyle(globalColumns, gmxDateTimeStyle2);
            var times = eventsFlat.Select(f => f.Item2.Time).Distinct().ToList();
            // The time column is given a 1% progress block.
            WriteTime(times, 1f, batchSize, cancellationToken, 2, 2);
            globalColumns++;
            CurrentColumn = IncrementColumn(CurrentColumn);
            // Event columns start at C, ordered by Ordinal and then SubEventCode.
            foreach (var channel in events.OrderBy(e => e.Ordinal).ThenBy(x => x.SubEventCode))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                Worksheet.Range[CurrentColumn + "1"].Text = channel.ReadingType;
                foreach (var data in eventsFlat.Where(fe => fe.Item1 == channel).ToList())
                {
                    // The row is the position of the reading's time in the distinct time list plus
                    // 2, since row 1 is the header and rows are 1-based. Two readings of one
                    // channel at the same time write to the same cell, and the later one wins.
                    var rowMatch = times.FindIndex(time => time == data.Item2.Time) + 2;
                    // StringValue is used when present. Otherwise the value is formatted with
                    // units chosen by NorsaFen.Current.AppUnits, not by the us_units flag passed
                    // to BulkFill.
                    Worksheet.Range[$"{CurrentColumn}{rowMatch}"].Text = string.IsNullOrEmpty(data.Item2.StringValue) ? GetEventAsString(NorsaFen.Current.AppUnits) : data.Item2.StringValue;

                    string GetEventAsString(SDKUnits sdkUnits)
                    {
                        double value = sdkUnits == SDKUnits.SI ? data.Item2.Value : data.Item2.AssociatedChannel.Unit.ToUS(data.Item2.Value, true);
                        string pattern = data.Item2.AssociatedChannel.DisplayPattern(sdkUnits == SDKUnits.SI ? MeasurementSystem.SI : MeasurementSystem.US);
                        string unit = sdkUnits == SDKUnits.SI ? data.Item2.AssociatedChannel.Unit.SIUnit : data.Item2.AssociatedChannel.Unit.USUnit;
                        return DeviceSensors.FormatReading(value, pattern) + " " + unit;
                    }
                }
                CurrentColumn = IncrementColumn(CurrentColumn);
            }
            // Passing 0 makes the autofit find the last row from the used range.
            AutofitHeaderColumns(FIRST_COLUMN, CurrentColumn, 0, HEADER_ROW_START);
        }

        /// <summary>
        /// Lays out DeviceInformation on the details sheet (index 2) as an indented outline under
        /// the localised title in A1. Each section name sits in the current column, its subsections
        /// one column further right, and their entries further still, one row per item. startColumn
        /// rises on entering a section or subsection and falls again afterwards, so every section
        /// starts back at column 1.
        /// </summary>
        private void WriteDeviceInformation()
        {
            Syncfusion.XlsIO.IStyle gmxDateTimeStyle2 = this.Workbook.Styles.Add("DateTimeStyle2");
            gmxDateTimeStyle2.NumberFormat = DATE_TIME_FORMAT;
            Worksheet = Workbook.Worksheets[2];
            CurrentColumn = FIRST_COLUMN;
            Worksheet[1, 1].Text = _resourceService.GetResourceString(ResourceKey.LabelDetails.ToString());
            var startRow = 2;
            var startColumn = 1;
            // Sections are taken in order of their lowest Item7 and written once each, and empty
            // section names are skipped. Subsections and entries then follow DeviceInformation's
            // own list order, not Item7.
            HashSet<string> sections = new HashSet<string>(StringComparer.Ordinal);
            foreach (var item in DeviceInformation!.OrderBy(x => x.Item7).ToList())
            {
                var section = item.Item1;
                if (string.IsNullOrEmpty(section) || sections.Contains(section))
                {
                    continue;
                }
                sections.Add(section);
                Worksheet[startRow, startColumn].Text = section;
                startRow++;
                ++startColumn;
                var sectionFlatList = DeviceInformation!.Where(s => s.Item1 == section);
                foreach (var subsection in sectionFlatList.Select(s => s.Item2).Distinct())
                {
                    Worksheet[startRow, startColumn].Text = subsection;
                    startRow++;
                    ++startColumn;
                    var subsectionFlatList = sectionFlatList.Where(s => s.Item2 == subsection);
                    // If any entry in the subsection has a marker value (@@group@@, @@group2@@,
                    // @@group3@@, @@missing@@) or a key with an @@d1@@: or @@d2@@: prefix, the
                    // whole subsection switches to a layout in which plain key/value pairs move
                    // one column right.
                    var hasSpecialFormat = subsectionFlatList.Any(x => x.Item4 == "@@group@@" || x.Item4 == "@@group2@@" || x.Item4 == "@@group3@@" || x.Item4 == "@@missing@@"
                            || x.Item3.StartsWith("@@d1@@:") || x.Item3.StartsWith("@@d2@@:"));
                    foreach (var data in subsectionFlatList)
                    {
                        var horizantalAlignment = GetHorizantalAlignment(data.Item6);
                        // @@d2@@: entries put the key three columns right of startColumn and the
                        // value four right; with startColumn 3 that means columns 6 and 7. A value
                        // of @@missing@@ prints as Missing.
                        if (hasSpecialFormat && data.Item3.StartsWith("@@d2@@:"))
                        {
                            var value = data.Item3.Substring("@@d2@@:".Length);
                            var dataColumn = startColumn + 3;
                            var nestedDataColumn = startColumn + 4;
                            Worksheet[startRow, dataColumn].Text = value;
                            Worksheet[startRow, dataColumn].HorizontalAlignment = horizantalAlignment;
                            Worksheet[startRow, nestedDataColumn].Text = data.Item4 == "@@missing@@" ? "Missing" : data.Item4;
                            // Date values are parsed with DateTime.Parse under the current culture
                            // and written as dates; text that does not parse throws out of this
                            // method.
                            if (data.Item5 == CellStyle.DateTimeFormat && data.Item4 != "@@missing@@")
                            {
                                Worksheet[startRow, nestedDataColumn].CellStyle = gmxDateTimeStyle2;
                                Worksheet[startRow, nestedDataColumn].DateTime = DateTime.Parse(data.Item4);
                                Worksheet[startRow, nestedDataColumn].HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignLeft;
                            }
                            startRow++;
                        }
                        else if (hasSpecialFormat && data.Item3.StartsWith("@@d1@@:"))
                        {
                            // @@d1@@: entries sit one column shallower than @@d2@@ ones, with the
                            // key at startColumn + 2 and the value at startColumn + 3.
                            var value = data.Item3.Substring("@@d1@@:".Length);
                            var dataColumn = startColumn + 2;
                            var nestedDataColumn = startColumn + 3;
                            Worksheet[startRow, dataColumn].Text = value;
                            Worksheet[startRow, dataColumn].HorizontalAlignment = horizantalAlignment;
                            Worksheet[startRow, nestedDataColumn].Text = data.Item4 == "@@missing@@" ? "Missing" : data.Item4;
                            if (data.Item5 == CellStyle.DateTimeFormat && data.Item4 != "@@missing@@")
                            {
                                Worksheet[startRow, nestedDataColumn].CellStyle = gmxDateTimeStyle2;
                                Worksheet[startRow, nestedDataColumn].DateTime = DateTime.Parse(data.Item4);
                                Worksheet[startRow, nestedDataColumn].HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignLeft;
                            }
                            startRow++;
                        }
                        else if (hasSpecialFormat && data.Item4 == "@@group@@")
                        {
                            // Group markers write a label only: @@group@@ at startColumn,
                            // @@group2@@ one column right, and @@group3@@ two columns right.
                            Worksheet[startRow, startColumn].Text = data.Item3;
                            Worksheet[startRow, startColumn].HorizontalAlignment = horizantalAlignment;
                            startRow++;
                        }
                        else if (hasSpecialFormat && data.Item4 == "@@group2@@")
                        {
                            var nextStartColumn = startColumn + 1;
                            Worksheet[startRow, nextStartColumn].Text = data.Item3;
                            Worksheet[startRow, nextStartColumn].HorizontalAlignment = horizantalAlignment;
                            startRow++;
                        }
                        else if (hasSpecialFormat && data.Item4 == "@@group3@@")
                        {
                            var nextStartColumn = startColumn + 2;
                            Worksheet[startRow, nextStartColumn].Text = data.Item3;
                            Worksheet[startRow, nextStartColumn].HorizontalAlignment = horizantalAlignment;
                            startRow++;
                        }
                        else if (hasSpecialFormat && data.Item4 == "@@missing@@")
                        {
                            // An @@missing@@ value writes the key with the fixed text Missing
                            // beside it.
                            Worksheet[startRow, startColumn].Text = data.Item3;
                            Worksheet[startRow, startColumn].HorizontalAlignment = horizantalAlignment;
                            Worksheet[startRow, startColumn + 1].Text = "Missing";
                            startRow++;
                        }
                        else
                        {
                            // Plain key/value pair: the key goes in startColumn, or one column
                            // right in a special-format subsection, and the value goes in the next
                            // column, as a date when the style is DateTimeFormat.
                            var dataColumn = hasSpecialFormat ? startColumn + 1 : startColumn;
                            Worksheet[startRow, dataColumn].Text = data.Item3;
                            Worksheet[startRow, dataColumn].HorizontalAlignment = horizantalAlignment;
                            if (data.Item5 == CellStyle.DateTimeFormat)
                            {
                                Worksheet[startRow, dataColumn + 1].CellStyle = gmxDateTimeStyle2;
                                Worksheet[startRow, dataColumn + 1].DateTime = DateTime.Parse(data.Item4);
                                Worksheet[startRow, dataColumn + 1].HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignLeft;
                            }
                            else
                            {
                                Worksheet[startRow, dataColumn + 1].Text = data.Item4;
                            }
                            startRow++;
                        }
                    }
                    // Undoes the subsection indent before the next subsection.
                    --startColumn;
                }
                --startColumn;
            }
            // Autofits every used column of the details sheet by scanning the whole used range.
            Worksheet.UsedRange.AutofitColumns();
        }
        /// <summary>
        /// Maps the layout alignment to XlsIO alignment; Left and any value not listed give left
        /// alignment.
        /// </summary>
        private Syncfusion.XlsIO.ExcelHAlign GetHorizantalAlignment(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Right:
                    return Syncfusion.XlsIO.ExcelHAlign.HAlignRight;
                case Alignment.Center:
                    return Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                case Alignment.Left:
                default:
                    return Syncfusion.XlsIO.ExcelHAlign.HAlignLeft;
            }
        }

        /// <summary>
        /// Set by the caller before BulkFill. Only the MX path writes it, and only when the list is
        /// non-empty.
        /// </summary>
        public List<(string, string, string, string, CellStyle, Alignment, int)>? DeviceInformation { get; set; } = null; // (section, subsection, key, value, style, horizantalAlignemnt, order)

    }
}
