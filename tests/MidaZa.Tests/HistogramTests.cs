/*
 * Checks the Histogram form on the UI thread. It should show each spot of a value with its
 * schedule order as the played count, under a header in the thread's UI culture, and a report
 * resource that does not exist should surface as a LocalProcessingException through
 * Application.ThreadException.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrariDor.Forms;
using BrariDor.Objects;
using Microsoft.Reporting.WinForms;
using Solrovan.Sys;
using Xunit;

namespace MidaZa.Tests
{
    public class HistogramTests
    {
        // Spots as MeltevanDbAccessor.GetSpots makes them: linked to the value, with their schedule order.
        private static AttributeValue Jingles()
        {
            var value = new AttributeValue { Name = "Jingles" };
            // Two spots, Morning with order 3 and Evening with order 7; the index gives them sizes
            // 1000 and 2000.
            value.Spots = new[] { ("Morning", 3), ("Evening", 7) }.Select((s, i) => new SpotElem(new MediaItem
            {
                Name = s.Item1,
                Size = 1000 * (i + 1),
                UserAttributes = { new MediaUserAttribute { Name = "Meltevan", Value = "Jingles", SchOrder = s.Item2 } }
            }, "Jingles")).ToList();
            return value;
        }

        [Theory]
        [InlineData("ru-RU", "Количество выходов")]
        [InlineData("en-US", "Played count")]
        public void ShowsEachSpotWithItsPlayedCount(string culture, string countHeader)
        {
            Ui.Run(() =>
            {
                var saved = Thread.CurrentThread.CurrentUICulture;
                // The UI culture picks the header text; it is restored in finally so later code on
                // this thread keeps the culture it had.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                try
                {
                    using (var histogram = new Histogram(Jingles()))
                    {
                        histogram.Show();
                        // The grid is found inside the form's single ReportViewer.
                        var grid = histogram.Controls.OfType<ReportViewer>().Single().Controls.OfType<DataGridView>().Single();
                        Assert.Equal(countHeader, grid.Columns[1].HeaderText);
                        // Each row pairs a spot's name with its SchOrder, so Morning reads
                        // "Morning 3".
                        Assert.Equal(new[] { "Morning 3", "Evening 7" },
                            grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
                    }
                }
                finally
                {
                    Thread.CurrentThread.CurrentUICulture = saved;
                }
            });
        }

        [Fact]
        public void MissingReportFails()
        {
            Ui.Run(() =>
            {
                using (var histogram = new Histogram(Jingles()))
                {
                    // With a resource name that does not exist, the report fails when the form
                    // loads.
                    histogram.Controls.OfType<ReportViewer>().Single().LocalReport.ReportEmbeddedResource = "MidaZa.Report.Missing.rdlc";
                    // The Load handler's exception reaches the thread's exception handler, as in the host.
                    System.Exception error = null;
                    ThreadExceptionEventHandler handler = (o, e) => error = e.Exception;
                    // The handler is removed in finally so that it does not outlive this test.
                    Application.ThreadException += handler;
                    try { histogram.Show(); }
                    finally { Application.ThreadException -= handler; }
                    Assert.IsType<LocalProcessingException>(error);
                }
            });
        }
    }
}
