// Stand-in for the spreadsheet library Syncfusion.XlsIO (not served by any registry here), written
// from its only caller, LorraVex.HOBO.Export.XlsxFileFormatter: the engine, application, workbook,
// worksheet, range, style and hyperlink members that it uses, and nothing more. The work is done by
// the served ClosedXML, so the saved workbook is a real .xlsx file.
namespace Syncfusion.XlsIO
{
    /// <summary>The file version that new workbooks are created for.</summary>
    public enum ExcelVersion
    {
        Excel2013,
    }

    /// <summary>Horizontal alignment of a cell.</summary>
    public enum ExcelHAlign
    {
        HAlignLeft,
        HAlignCenter,
        HAlignRight,
    }

    /// <summary>What a hyperlink points to.</summary>
    public enum ExcelHyperLinkType
    {
        Url,
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }

        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>Creates a workbook with the given number of worksheets.</summary>
        IWorkbook Create(int worksheetsQuantity);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        IStyles Styles { get; }

        void SaveAs(Stream stream);
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public interface IStyles
    {
        /// <summary>Adds a named style to the workbook.</summary>
        IStyle Add(string name);
    }

    public interface IStyle
    {
        string NumberFormat { get; set; }

        IFont Font { get; }

        ExcelHAlign HorizontalAlignment { get; set; }
    }

    public interface IFont
    {
        bool Bold { get; set; }

        Syncfusion.Drawing.Color RGBColor { get; set; }
    }

    public interface ITabSheet
    {
        string Name { get; set; }

        IPictures Pictures { get; }
    }

    public interface IWorksheet : ITabSheet
    {
        /// <summary>The cell at the 1-based row and column.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>The whole sheet as a range; index it with an address or a row and column.</summary>
        IRange Range { get; }

        IRange UsedRange { get; }

        IMigrantRange MigrantRange { get; }

        IHyperLinks HyperLinks { get; }

        int ImportArray(int[] arrObject, int firstRow, int firstColumn, bool isVertical);

        int ImportArray(double[] arrObject, int firstRow, int firstColumn, bool isVertical);

        int ImportArray(DateTime[] arrObject, int firstRow, int firstColumn, bool isVertical);

        int ImportArray(string[] arrObject, int firstRow, int firstColumn, bool isVertical);

        void SetDefaultColumnStyle(int columnIndex, IStyle defaultStyle);

        double GetColumnWidth(int columnIndex);

        void SetColumnWidth(int columnIndex, double value);
    }

    public interface IRange
    {
        /// <summary>The range at the given address, e.g. "A1" or "A1:C3".</summary>
        IRange this[string name] { get; }

        /// <summary>The cell at the 1-based row and column.</summary>
        IRange this[int row, int column] { get; }

        string Text { get; set; }

        DateTime DateTime { get; set; }

        IStyle CellStyle { get; set; }

        ExcelHAlign HorizontalAlignment { get; set; }

        int LastRow { get; }

        void Merge();

        void AutofitColumns();
    }

    /// <summary>
    /// One reusable cell accessor that is moved from cell to cell.
    /// </summary>
    public interface IMigrantRange
    {
        void ResetRowColumn(int row, int column);

        double Number { get; set; }

        string NumberFormat { get; set; }
    }

    public interface IShape
    {
    }

    public interface IPictureShape : IShape
    {
    }

    public interface IPictures
    {
        /// <summary>Adds a picture spanning the given 1-based cells.</summary>
        IPictureShape AddPicture(int topRow, int leftColumn, int bottomRow, int rightColumn, Stream stream);
    }

    public interface IHyperLinks
    {
        IHyperLink Add(IShape shape);
    }

    public interface IHyperLink
    {
        ExcelHyperLinkType Type { get; set; }

        string Address { get; set; }

        string ScreenTip { get; set; }
    }
}
