// Stand-in for the spreadsheet library Syncfusion.XlsIO (not served by any registry here), written
// from its only caller, LorraVex.HOBO.Export.XlsxFileFormatter: a named style keeps what was set on
// it and puts exactly that on the cells or columns it is given to; a cell's own style reads and
// writes the ClosedXML style of its cells.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal static class Alignments
    {
        public static XLAlignmentHorizontalValues ToClosedXml(ExcelHAlign alignment)
        {
            switch (alignment)
            {
                case ExcelHAlign.HAlignRight:
                    return XLAlignmentHorizontalValues.Right;
                case ExcelHAlign.HAlignCenter:
                    return XLAlignmentHorizontalValues.Center;
                default:
                    return XLAlignmentHorizontalValues.Left;
            }
        }

        public static ExcelHAlign FromClosedXml(XLAlignmentHorizontalValues alignment)
        {
            switch (alignment)
            {
                case XLAlignmentHorizontalValues.Right:
                    return ExcelHAlign.HAlignRight;
                case XLAlignmentHorizontalValues.Center:
                    return ExcelHAlign.HAlignCenter;
                default:
                    return ExcelHAlign.HAlignLeft;
            }
        }

        public static XLColor ToClosedXml(Syncfusion.Drawing.Color color)
        {
            return XLColor.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    /// <summary>
    /// A style added to the workbook by name.
    /// </summary>
    internal sealed class NamedStyle : IStyle, IFont
    {
        private string _numberFormat;
        private bool? _bold;
        private Syncfusion.Drawing.Color? _color;
        private ExcelHAlign? _horizontalAlignment;

        public string NumberFormat
        {
            get => _numberFormat;
            set => _numberFormat = value;
        }

        public IFont Font => this;

        public ExcelHAlign HorizontalAlignment
        {
            get => _horizontalAlignment ?? ExcelHAlign.HAlignLeft;
            set => _horizontalAlignment = value;
        }

        public bool Bold
        {
            get => _bold ?? false;
            set => _bold = value;
        }

        public Syncfusion.Drawing.Color RGBColor
        {
            get => _color ?? default;
            set => _color = value;
        }

        /// <summary>
        /// Puts the values set on this style onto the given ClosedXML style.
        /// </summary>
        public void ApplyTo(IXLStyle style)
        {
            if (_numberFormat != null)
            {
                style.NumberFormat.Format = _numberFormat;
            }
            if (_bold.HasValue)
            {
                style.Font.Bold = _bold.Value;
            }
            if (_color.HasValue)
            {
                style.Font.FontColor = Alignments.ToClosedXml(_color.Value);
            }
            if (_horizontalAlignment.HasValue)
            {
                style.Alignment.Horizontal = Alignments.ToClosedXml(_horizontalAlignment.Value);
            }
        }
    }

    /// <summary>
    /// The style of the cells of a range.
    /// </summary>
    internal sealed class RangeStyle : IStyle, IFont
    {
        private readonly IXLRange _range;

        public RangeStyle(IXLRange range)
        {
            _range = range;
        }

        public string NumberFormat
        {
            get => _range.FirstCell().Style.NumberFormat.Format;
            set => _range.Style.NumberFormat.Format = value;
        }

        public IFont Font => this;

        public ExcelHAlign HorizontalAlignment
        {
            get => Alignments.FromClosedXml(_range.FirstCell().Style.Alignment.Horizontal);
            set => _range.Style.Alignment.Horizontal = Alignments.ToClosedXml(value);
        }

        public bool Bold
        {
            get => _range.FirstCell().Style.Font.Bold;
            set => _range.Style.Font.Bold = value;
        }

        public Syncfusion.Drawing.Color RGBColor
        {
            get
            {
                var color = _range.FirstCell().Style.Font.FontColor;
                return color.ColorType == XLColorType.Color
                    ? new Syncfusion.Drawing.Color(color.Color.A, color.Color.R, color.Color.G, color.Color.B)
                    : default;
            }
            set => _range.Style.Font.FontColor = Alignments.ToClosedXml(value);
        }
    }
}
