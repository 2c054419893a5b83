/*
 * Declares a contract for exporting parsed channels. Init and every cell or cursor method return
 * the formatter itself, so calls can chain. BulkFill takes all channels, the metadata, a unit
 * choice and a cancellation token, and returns a bool. Close returns an untyped object.
 */
using LorraVex.HOBO;
using LorraVex.Sensors;
using System;
using System.Collections.Generic;
using System.Threading;

namespace LorraVex.HOBO.Export
{
    public interface IFileFormatter
    {
        IFileFormatter Init();
        bool BulkFill(List<IParsedChannel> allChannels,
            Dictionary<string, string> metadata, bool us_units, CancellationToken cancellationToken, float currentPercentage = 0);

        object Close();

        IFileFormatter SetTimeCell(double val);
        IFileFormatter SetTextCell(string str);
        IFileFormatter SetNumberCell(double dbl,string format);
        IFileFormatter AppendTextCell(string str);
        IFileFormatter RowDownColumnReset();
        IFileFormatter RowDownColumnReset(int count);
        IFileFormatter ColumnRight();
        List<(string title, string model, string serialNumber, string dropLabel, CellStyle cellStyle, Alignment alignment, int indentation)> DeviceInformation { get; set; }

        IFileFormatter SetDateCell(DateTime dt);

        IFileFormatter SetFinalStyles(bool us_units);
    }
}
