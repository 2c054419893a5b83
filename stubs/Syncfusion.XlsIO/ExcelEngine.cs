// Stand-in for the spreadsheet library Syncfusion.XlsIO (not served by any registry here), written
// from its only caller, LorraVex.HOBO.Export.XlsxFileFormatter. Workbooks are ClosedXML workbooks.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Entry point: holds the application that creates workbooks, and frees them on Dispose.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application _application = new Application();

        public IApplication Excel => _application;

        public void Dispose()
        {
            _application.Dispose();
        }

        private sealed class Application : IApplication, IWorkbooks, IDisposable
        {
            private readonly List<XLWorkbook> _workbooks = new List<XLWorkbook>();

            public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2013;

            public IWorkbooks Workbooks => this;

            public IWorkbook Create(int worksheetsQuantity)
            {
                var workbook = new XLWorkbook();
                for (int i = 1; i <= worksheetsQuantity; i++)
                {
                    workbook.Worksheets.Add("Sheet" + i);
                }
                _workbooks.Add(workbook);
                return new Workbook(workbook);
            }

            public void Dispose()
            {
                foreach (var workbook in _workbooks)
                {
                    workbook.Dispose();
                }
                _workbooks.Clear();
            }
        }
    }
}
