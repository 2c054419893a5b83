// Stand-in for the spreadsheet library Syncfusion.XlsIO (not served by any registry here), written
// from its only caller, LorraVex.HOBO.Export.XlsxFileFormatter: workbook, worksheets and named
// styles over a ClosedXML workbook.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal sealed class Workbook : IWorkbook, IWorksheets, IStyles
    {
        private readonly XLWorkbook _workbook;
        private readonly Dictionary<IXLWorksheet, Worksheet> _sheets = new Dictionary<IXLWorksheet, Worksheet>();
        private readonly Dictionary<string, NamedStyle> _styles = new Dictionary<string, NamedStyle>();

        public Workbook(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        public IWorksheets Worksheets => this;

        public IStyles Styles => this;

        /// <summary>The worksheet at the 0-based index.</summary>
        public IWorksheet this[int index]
        {
            get
            {
                var sheet = _workbook.Worksheet(index + 1);
                if (!_sheets.TryGetValue(sheet, out var worksheet))
                {
                    worksheet = new Worksheet(sheet);
                    _sheets[sheet] = worksheet;
                }
                return worksheet;
            }
        }

        public IStyle Add(string name)
        {
            var style = new NamedStyle();
            _styles[name] = style;
            return style;
        }

        public void SaveAs(Stream stream)
        {
            _workbook.SaveAs(stream);
        }
    }
}
