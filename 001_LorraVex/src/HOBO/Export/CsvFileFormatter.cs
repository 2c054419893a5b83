using LorraVex.Logs;
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;
using System.Threading;

namespace LorraVex.HOBO.Export
{
    /// <summary>
    /// This class contains logic to format the data for the CSV export.
    /// </summary>
    public class CsvFileFormatter : IFileFormatter
    {
        /// <summary>
        /// The current row is only built up here. It reaches FormattedData only when
        /// RowDownColumnReset is called, so an unfinished row is missing from Close.
        /// </summary>
        private StringBuilder OneRowData;

        /// <summary>
        /// Where the current cell starts in OneRowData, so appended text can join its quoting.
        /// </summary>
        private int CellStart;

        private List<string> FormattedData;

        /// <summary>
        /// This property is only stored here and never used in CSV output.
        /// </summary>
        public List<(string, string, string, string, CellStyle, Alignment, int)> DeviceInformation { get; set; }

        /// <summary>
        /// Creates a CSV formatter; call Init before use.
        /// </summary>
        public CsvFileFormatter()
        {

        }

        /// <summary>
        /// Initializes string builder for csv formatting.
        /// </summary>
        /// <returns></returns>
        public IFileFormatter Init()
        {
            // Init must be called before any Set or Row method; otherwise they throw on null
            // builders. Calling it again discards all earlier rows.
            OneRowData = new StringBuilder();
            CellStart = 0;
            FormattedData = new List<string>();
            return this;
        }

        /// <summary>
        /// Returns the list of formatted csv rows.
        /// </summary>
        /// <returns></returns>
        public object Close()
        {
            // This returns the live list rather than a copy, so later calls still change what the
            // caller holds.
            return FormattedData;
        }

        /// <summary>
        /// Writes out a time cell.
        /// </summary>
        /// <param name="val"></param>
        public IFileFormatter SetTimeCell(double val)
        {
            // Seconds are shown as a TimeSpan, not a date. For example, 3661 becomes 01:01:01 and
            // 90000 becomes 1.01:00:00.
            OneRowData.Append(Convert.ToString(TimeSpan.FromSeconds(val), CultureInfo.InvariantCulture));
            return this;
        }

        /// <summary>
        /// Writes out a text cell.
        /// </summary>
        /// <param name="str"></param>
        public IFileFormatter SetTextCell(string str)
        {
            // Text that holds a comma, quote or line break is quoted, with inner quotes doubled.
            if (str != null && str.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                str = "\"" + str.Replace("\"", "\"\"") + "\"";
            OneRowData.Append(str);
            return this;
        }

        /// <summary>
        /// Writes out a numeric cell.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="dbl"></param>
        public IFileFormatter SetNumberCell(double dbl, string format)
        {
            // The invariant culture always uses '.' as the decimal point, which keeps it apart
            // from the comma separator.
            string valUS = dbl.ToString(format, CultureInfo.InvariantCulture);
            OneRowData.Append(valUS);
            return this;
        }

        public IFileFormatter ColumnRight()
        {
            // Cells are separated only by this comma, so the caller must call it between cells.
            OneRowData.Append(",");
            CellStart = OneRowData.Length;
            return this;
        }

        /// <summary>
        /// Writes out a text cell.
        /// </summary>
        /// <param name="str"></param>
        public IFileFormatter AppendTextCell(string str)
        {
            // The cell is written again with the appended text, so its quoting covers all of it.
            string cell = OneRowData.ToString(CellStart, OneRowData.Length - CellStart);
            if (cell.Length > 1 && cell.StartsWith("\"") && cell.EndsWith("\""))
                cell = cell.Substring(1, cell.Length - 2).Replace("\"\"", "\"");
            OneRowData.Length = CellStart;
            return SetTextCell(cell + str);
        }

        public IFileFormatter RowDownColumnReset()
        {
            FormattedData.Add(OneRowData.ToString());
            OneRowData = new StringBuilder();
            CellStart = 0;
            return this;
        }
       
        /// <summary>
        /// A count of zero does nothing. A count of n adds the current row and then n-1 empty rows.
        /// </summary>
        public IFileFormatter RowDownColumnReset(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RowDownColumnReset();
            }
            return this;
        }

        /// <summary>
        /// Fills in the data in a completely different formatting style - do not create any rows
        /// Assumption is that all channels have the same length and timestamps (UTC time)
        /// </summary>
        /// <param name="allChannels"></param>
        /// <param name="metadata"></param>
        /// <param name="us_units"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="currentPercentage"></param>
        /// <returns></returns>
        public virtual bool BulkFill(List<IParsedChannel> allChannels, Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken, float currentPercentage = 0)
        {
            // This returns false, so callers fall back to row-by-row formatting.
            return false;
        }

        public IFileFormatter SetDateCell(DateTime dt)
        {
            // Dates add nothing to the row, and the column is left empty.
            return this;
        }

        public IFileFormatter SetFinalStyles(bool us_units)
        {
            return this;
        }
    }
}
