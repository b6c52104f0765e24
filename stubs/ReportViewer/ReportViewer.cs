// Plain stand-in for the report viewer control (Microsoft.Reporting.WinForms), which no registry here
// serves: only the members the plug-in calls. Not the vendor's code. RefreshReport reads the embedded
// report (RDL) that LocalReport names from the loaded assemblies and shows its first table (Tablix) in
// a grid: the first row's texts as column headers, the last row's values once per row of the data
// source, where "=Fields!Name.Value.Prop" reads the declared field's DataField and then Prop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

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

    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message)
            : base("An error occurred during local report processing. " + message)
        {
        }
    }

    public class ReportViewer : UserControl
    {
        public LocalReport LocalReport { get; } = new LocalReport();
        /// <summary>
        /// Here the Show flags are only stored and change nothing on screen, unlike the WinForms
        /// control, where they show or hide parts of its toolbar.
        /// </summary>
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

        /// <summary>
        /// A missing report definition or data source throws from this call in this stub, while the
        /// WinForms viewer shows such processing errors in its own display area.
        /// </summary>
        public void RefreshReport()
        {
            string name = LocalReport.ReportEmbeddedResource;
            var stream = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetManifestResourceStream(name)).FirstOrDefault(s => s != null);
            if (stream == null)
                throw new LocalProcessingException("The report definition for report '" + name + "' has not been specified.");
            XElement report;
            using (stream)
                report = XElement.Load(stream);

            var tablix = report.Descendants().First(e => e.Name.LocalName == "Tablix");
            string dataSetName = Child(tablix, "DataSetName").Value;
            var fields = report.Descendants().Where(e => e.Name.LocalName == "DataSet" && (string)e.Attribute("Name") == dataSetName)
                .SelectMany(e => e.Descendants().Where(f => f.Name.LocalName == "Field"))
                .ToDictionary(f => (string)f.Attribute("Name"), f => Child(f, "DataField").Value);
            var source = LocalReport.DataSources.FirstOrDefault(d => d.Name == dataSetName);
            if (source == null || source.Value == null)
                throw new LocalProcessingException("A data source instance has not been supplied for the data source '" + dataSetName + "'.");

            var rows = tablix.Descendants().Where(e => e.Name.LocalName == "TablixRow").ToList();
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var header in Values(rows.First()))
                grid.Columns.Add(header, header);
            foreach (var item in (IEnumerable)source.Value)
                grid.Rows.Add(Values(rows.Last()).Select(v => Evaluate(v, item, fields)).ToArray());
            Controls.Clear();
            Controls.Add(grid);
        }

        private static XElement Child(XElement parent, string name)
        {
            return parent.Elements().First(e => e.Name.LocalName == name);
        }

        private static IEnumerable<string> Values(XElement row)
        {
            return row.Descendants().Where(e => e.Name.LocalName == "Textbox")
                .Select(t => t.Descendants().First(e => e.Name.LocalName == "Value").Value);
        }

        /// <summary>
        /// Only "=Fields!Name.Value" paths are evaluated in this stub, and any other expression
        /// comes back as its literal text, whereas the real report processor evaluates full
        /// expressions.
        /// </summary>
        private static object Evaluate(string value, object item, Dictionary<string, string> fields)
        {
            var match = Regex.Match(value, @"^=Fields!(\w+)\.Value((?:\.\w+)*)$");
            if (!match.Success)
                return value;
            object result = item;
            foreach (var member in new[] { fields[match.Groups[1].Value] }.Concat(match.Groups[2].Value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)))
                result = result == null ? null : result.GetType().GetProperty(member).GetValue(result, null);
            return result;
        }
    }
}
