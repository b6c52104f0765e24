/*
 * Modal dialog that renders an attribute's Spots as a local RDLC report in a ReportViewer whose
 * toolbar and buttons are all hidden.
 */
using BrariDor.Objects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrariDor.Forms
{
	public class Histogram : Form
	{
		public Histogram(AttributeValue attribute)
		{
			InitializeComponent();

			try
			{
				var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
				// LCID 1033 is English (United States); only that culture switches to the English
				// report, and any exception here leaves the default report in place.
				if(culture != null && culture.LCID == 1033) {
					HistorgamReportViewer.LocalReport.ReportEmbeddedResource = "MidaZa.Report.HistogramReport_en.rdlc";
				}
			}
			catch { }

			// Index 0 is the only data source, added in InitializeComponent with a null value; the
			// Load handler then renders the report with this data.
			HistorgamReportViewer.LocalReport.DataSources[0].Value = attribute.Spots;
		}

		private void Histogram_Load(object sender, EventArgs e)
		{
			HistorgamReportViewer.RefreshReport();
		}



		IContainer components;
		Microsoft.Reporting.WinForms.ReportViewer HistorgamReportViewer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this.HistorgamReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Histogram));
			this.SuspendLayout();
			//
			// HistorgamReportViewer
			//
			reportDataSource4.Name = "BrariDor_Objects_SpotElem";
			reportDataSource4.Value = null;
			this.HistorgamReportViewer.LocalReport.DataSources.Add(reportDataSource4);
			this.HistorgamReportViewer.LocalReport.ReportEmbeddedResource = "MidaZa.Report.HistogramReport.rdlc";
			resources.ApplyResources(this.HistorgamReportViewer, "HistorgamReportViewer");
			this.HistorgamReportViewer.Name = "HistorgamReportViewer";
			this.HistorgamReportViewer.ShowBackButton = false;
			this.HistorgamReportViewer.ShowDocumentMapButton = false;
			this.HistorgamReportViewer.ShowExportButton = false;
			this.HistorgamReportViewer.ShowFindControls = false;
			this.HistorgamReportViewer.ShowPageNavigationControls = false;
			this.HistorgamReportViewer.ShowPrintButton = false;
			this.HistorgamReportViewer.ShowPromptAreaButton = false;
			this.HistorgamReportViewer.ShowRefreshButton = false;
			this.HistorgamReportViewer.ShowStopButton = false;
			this.HistorgamReportViewer.ShowToolBar = false;
			this.HistorgamReportViewer.ShowZoomControl = false;
			//
			// Histogram
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.HistorgamReportViewer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Histogram";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.Histogram_Load);
			this.ResumeLayout(false);

		}
	}
}
