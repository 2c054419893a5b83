// Stand-in for the spreadsheet library Syncfusion.XlsIO (not served by any registry here), written
// from its only caller, LorraVex.HOBO.Export.XlsxFileFormatter: a worksheet, its ranges, the
// migrant range, pictures and hyperlinks over a ClosedXML worksheet.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Syncfusion attaches the hyperlink returned here to the shape itself. This stub instead sets
    /// a plain hyperlink on the cell under the picture's top-left corner.
    /// </summary>
    internal sealed class Worksheet : IWorksheet, IHyperLinks, IPictures
    {
        private readonly IXLWorksheet _sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public string Name
        {
            get => _sheet.Name;
            set => _sheet.Name = value;
        }

        public IPictures Pictures => this;

        public IHyperLinks HyperLinks => this;

        public IRange this[int row, int column] => new Range(_sheet, _sheet.Range(row, column, row, column));

        public IRange Range => new Range(_sheet, null);

        public IRange UsedRange => new Range(_sheet, _sheet.RangeUsed() ?? _sheet.Range(1, 1, 1, 1));

        public IMigrantRange MigrantRange => new MigrantRange(_sheet);

        public int ImportArray(int[] arrObject, int firstRow, int firstColumn, bool isVertical)
        {
            return Import(arrObject, firstRow, firstColumn, isVertical, (cell, value) => cell.Value = value);
        }

        /// <summary>
        /// A NaN or infinite value (a reading with no value) leaves its cell empty: a sheet cell
        /// holds no such number.
        /// </summary>
        public int ImportArray(double[] arrObject, int firstRow, int firstColumn, bool isVertical)
        {
            return Import(arrObject, firstRow, firstColumn, isVertical, (cell, value) => { if (double.IsFinite(value)) cell.Value = value; });
        }

        public int ImportArray(DateTime[] arrObject, int firstRow, int firstColumn, bool isVertical)
        {
            return Import(arrObject, firstRow, firstColumn, isVertical, (cell, value) => cell.Value = value);
        }

        public int ImportArray(string[] arrObject, int firstRow, int firstColumn, bool isVertical)
        {
            return Import(arrObject, firstRow, firstColumn, isVertical, (cell, value) => cell.Value = value);
        }

        public void SetDefaultColumnStyle(int columnIndex, IStyle defaultStyle)
        {
            if (defaultStyle is NamedStyle namedStyle)
            {
                namedStyle.ApplyTo(_sheet.Column(columnIndex).Style);
            }
            else
            {
                _sheet.Column(columnIndex).Style.NumberFormat.Format = defaultStyle.NumberFormat;
            }
        }

        public double GetColumnWidth(int columnIndex)
        {
            return _sheet.Column(columnIndex).Width;
        }

        public void SetColumnWidth(int columnIndex, double value)
        {
            _sheet.Column(columnIndex).Width = value;
        }

        public IPictureShape AddPicture(int topRow, int leftColumn, int bottomRow, int rightColumn, Stream stream)
        {
            var picture = _sheet.AddPicture(stream);
            picture.MoveTo(_sheet.Cell(topRow, leftColumn), _sheet.Cell(bottomRow + 1, rightColumn + 1));
            return new PictureShape(_sheet.Cell(topRow, leftColumn));
        }

        public IHyperLink Add(IShape shape)
        {
            return new HyperLink(((PictureShape)shape).TopLeftCell);
        }

        /// <summary>
        /// Writes the values one per cell, down from the first cell when vertical, else across.
        /// </summary>
        /// <returns>The number of values written.</returns>
        private int Import<T>(T[] values, int firstRow, int firstColumn, bool isVertical, Action<IXLCell, T> setValue)
        {
            for (int i = 0; i < values.Length; i++)
            {
                var cell = isVertical ? _sheet.Cell(firstRow + i, firstColumn) : _sheet.Cell(firstRow, firstColumn + i);
                setValue(cell, values[i]);
            }
            return values.Length;
        }
    }

    /// <summary>
    /// A range of cells; the sheet-wide range (no cells of its own) only hands out ranges by address.
    /// </summary>
    internal sealed class Range : IRange
    {
        private readonly IXLWorksheet _sheet;
        private readonly IXLRange _range;

        public Range(IXLWorksheet sheet, IXLRange range)
        {
            _sheet = sheet;
            _range = range;
        }

        public IRange this[string name] => new Range(_sheet, _sheet.Range(name));

        public IRange this[int row, int column] => new Range(_sheet, _sheet.Range(row, column, row, column));

        public string Text
        {
            get => _range.FirstCell().GetFormattedString();
            set => _range.Value = value;
        }

        public DateTime DateTime
        {
            get => _range.FirstCell().GetDateTime();
            set => _range.Value = value;
        }

        public IStyle CellStyle
        {
            get => new RangeStyle(_range);
            set
            {
                // Only a NamedStyle is applied. Any other style assigned here is dropped without
                // effect, whereas Syncfusion applies whatever style is set.
                if (value is NamedStyle namedStyle)
                {
                    namedStyle.ApplyTo(_range.Style);
                }
            }
        }

        public ExcelHAlign HorizontalAlignment
        {
            get => CellStyle.HorizontalAlignment;
            set => CellStyle.HorizontalAlignment = value;
        }

        public int LastRow => _range.RangeAddress.LastAddress.RowNumber;

        public void Merge()
        {
            _range.Merge();
        }

        public void AutofitColumns()
        {
            var first = _range.RangeAddress.FirstAddress;
            var last = _range.RangeAddress.LastAddress;
            _sheet.Columns(first.ColumnNumber, last.ColumnNumber).AdjustToContents(first.RowNumber, last.RowNumber);
        }
    }

    internal sealed class MigrantRange : IMigrantRange
    {
        private readonly IXLWorksheet _sheet;
        private IXLCell _cell;

        public MigrantRange(IXLWorksheet sheet)
        {
            _sheet = sheet;
            _cell = sheet.Cell(1, 1);
        }

        public void ResetRowColumn(int row, int column)
        {
            _cell = _sheet.Cell(row, column);
        }

        public double Number
        {
            get => _cell.GetDouble();
            set => _cell.Value = value;
        }

        public string NumberFormat
        {
            get => _cell.Style.NumberFormat.Format;
            set => _cell.Style.NumberFormat.Format = value;
        }
    }

    internal sealed class PictureShape : IPictureShape
    {
        public PictureShape(IXLCell topLeftCell)
        {
            TopLeftCell = topLeftCell;
        }

        public IXLCell TopLeftCell { get; }
    }

    /// <summary>
    /// A hyperlink on the cell under a picture's top-left corner.
    /// </summary>
    internal sealed class HyperLink : IHyperLink
    {
        private readonly IXLCell _cell;
        private string _screenTip;

        public HyperLink(IXLCell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// Type is only stored and is never read in this stub, so the address alone decides the
        /// link. Syncfusion uses the type to interpret the address.
        /// </summary>
        public ExcelHyperLinkType Type { get; set; }

        public string Address
        {
            get => _cell.HasHyperlink ? _cell.GetHyperlink().ExternalAddress?.ToString() : null;
            set
            {
                _cell.SetHyperlink(new XLHyperlink(value) { Tooltip = _screenTip });
            }
        }

        public string ScreenTip
        {
            get => _screenTip;
            set
            {
                _screenTip = value;
                if (_cell.HasHyperlink)
                {
                    _cell.GetHyperlink().Tooltip = value;
                }
            }
        }
    }
}
