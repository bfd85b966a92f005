/*
 * Runs the viewer window inside the test process. Each test copies the stub data into a fresh temp
 * folder, prepares a report through TestFolders.Prepared, hands it to Form1.PrepareReportForm, and
 * then inspects the viewer's toolbar, page tabs, window chrome or the files written. The helpers
 * walk the viewer's control tree, and every form is disposed by a using block.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Xunit;
using ZzzPatReportViewer.Reports;

namespace ZzzPatReportViewer.Tests
{
    /// <summary>
    /// The viewer window's jobs, through Report.Prepare and Form1.PrepareReportForm as Program
    /// joins them. None of them reaches a message box.
    /// </summary>
    public class ViewerTests
    {
        /// <summary>
        /// Fails the test at once if preparing the report or building the form returns false, so
        /// later asserts only run against a fully built viewer.
        /// </summary>
        static Form1 Open(string reportType, string data)
        {
            Form1 form = new Form1();
            Assert.True(form.PrepareReportForm(TestFolders.Prepared(reportType, data)));
            return form;
        }

        static CrystalReportViewer Viewer(Form form)
        {
            // Single throws unless the form holds exactly one viewer, so a missing or extra viewer
            // fails here.
            return form.Controls.OfType<CrystalReportViewer>().Single();
        }

        static ToolStrip Toolbar(Form form)
        {
            // First, not Single: only the first ToolStrip under the viewer is treated as its
            // toolbar.
            return Viewer(form).Controls.OfType<ToolStrip>().First();
        }

        static TabControl Tabs(Form form)
        {
            return Viewer(form).Controls.OfType<PageView>().Single().Controls.OfType<TabControl>().Single();
        }

        [Fact]
        public void Toolbar_GetsTheEmailButton_LosesCustomZoom_AndHidesTabsAndDrillDown()
        {
            using (Form1 form = Open("SLEEP", TestFolders.Copy()))
            {
                // The e-mail button is expected at index 2 of the toolbar.
                Assert.Equal("Send Report by E-mail", Toolbar(form).Items[2].ToolTipText);
                ToolStripDropDownButton zoom = Toolbar(form).Items.OfType<ToolStripDropDownButton>().Single(b => b.ToolTipText == "Zoom");
                Assert.DoesNotContain(zoom.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "Customize...");
                Assert.Equal(11, Viewer(form).AllowedExportFormats);
                Assert.Equal(TabSizeMode.Fixed, Tabs(form).SizeMode);
                // A fixed size mode with height 1 is how the tabs count as hidden: the strip
                // remains but is one pixel tall.
                Assert.Equal(1, Tabs(form).ItemSize.Height);
                Assert.False(Viewer(form).EnableDrillDown);
            }
        }

        [Fact]
        public void Toolbar_OfTheEventReportKeepsTabsAndDrillDown()
        {
            using (Form1 form = Open("EVENT", TestFolders.Copy()))
            {
                Assert.Equal("Send Report by E-mail", Toolbar(form).Items[2].ToolTipText);
                Assert.Equal(TabSizeMode.Normal, Tabs(form).SizeMode);
                Assert.True(Viewer(form).EnableDrillDown);
            }
        }

        [Fact]
        public void Indices_OpensASmallFixedWindowWithoutViewerChrome()
        {
            using (Form1 form = Open("INDICES", TestFolders.Copy()))
            {
                Assert.Equal(new System.Drawing.Size(450, 120), form.Size);
                Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
                Assert.False(form.MaximizeBox);
                Assert.False(form.MinimizeBox);
                Assert.False(Viewer(form).DisplayToolbar);
                Assert.False(Viewer(form).DisplayStatusBar);
                Assert.False(Viewer(form).DisplayBackgroundEdge);
            }
        }

        [Fact]
        public void EmailClick_ExportsThePdfNamedAfterTheTitle_AndWritesTheDraft()
        {
            string data = TestFolders.Copy();
            // A copy of /bin/sleep named outlook, made executable and started for 60 seconds,
            // gives GetProcessesByName("outlook") a running process to find before the click.
            string outlook = Path.Combine(Directory.CreateDirectory(Path.Combine(data, "bin")).FullName, "outlook");
            File.Copy("/bin/sleep", outlook);
            Process.Start("chmod", "+x \"" + outlook + "\"").WaitForExit();
            string draft = Path.Combine(Path.GetTempPath(), "OutlookDrafts", "Sleep Report.eml");
            // Removes any draft from an earlier run, so the final read proves this click wrote it.
            File.Delete(draft);

            using (Process running = Process.Start(outlook, "60"))
            {
                try
                {
                    Assert.NotEmpty(Process.GetProcessesByName("outlook"));
                    using (Form1 form = Open("SLEEP", data))
                        Toolbar(form).Items[2].PerformClick();
                }
                finally
                {
                    // Kills the sleep process even when an assert inside fails, so it does not
                    // outlive the test.
                    running.Kill();
                }
            }

            string pdf = Path.Combine(data, "Sleep Report.pdf");
            Assert.Contains("Subreport: SleepStagesChart", File.ReadAllText(pdf));
            Assert.Equal("Subject: Sleep Report\nAttachment: " + pdf + "\n", File.ReadAllText(draft));
        }

        [Fact]
        public void SavedReport_JumpsToTheLastPageLessJumpBackPages_AfterLoadDelay()
        {
            string data = TestFolders.Copy();
            // Writes a SLEEP report in RPT form before opening the SAVED type over the same data
            // folder.
            TestFolders.Prepared("SLEEP", data).Export(ExportType.RPT, "SLEEP");

            using (Form1 form = Open("SAVED", data))
            {
                Label status = Viewer(form).Controls.OfType<Label>().Single();
                form.Show();
                Stopwatch shown = Stopwatch.StartNew();
                // DoEvents pumps the form's messages, since no message loop runs on the test
                // thread; the loop ends when the page changes or after ten seconds.
                while (status.Text == "Page 1 of 7" && shown.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                // With 7 pages, landing on page 5 is two pages back from the last. The elapsed
                // time must be at least 2.5 seconds, showing the jump waits for the load delay.
                Assert.Equal("Page 5 of 7", status.Text);
                Assert.InRange(shown.ElapsedMilliseconds, 2500, 10000);
                form.Close();
            }
        }
    }
}
