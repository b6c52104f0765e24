// Plain stand-in for the report viewer control (Microsoft.Reporting.WinForms), which no registry here
// serves: only the members the plug-in calls. Not the vendor's code.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class LocalReport
    {
        public string ReportEmbeddedResource { get; set; }
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }

    public class ReportViewer : UserControl
    {
        public LocalReport LocalReport { get; } = new LocalReport();
        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowExportButton { get; set; }
        public bool ShowFindControls { get; set; }
        public bool ShowPageNavigationControls { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowPromptAreaButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowStopButton { get; set; }
        public bool ShowToolBar { get; set; }
        public bool ShowZoomControl { get; set; }

        public void RefreshReport()
        {
        }
    }
}
