/*
 * Shows a prepared report in the Crystal viewer and, when the report asks to open past page 1,
 * jumps near its end shortly after the window appears. PrepareReportForm must run before the form
 * is shown: it sets the report source, lets ReportViewerConfigurator adjust the viewer, reads the
 * LoadDelay and JumpBackPages settings and subscribes Form1_Shown. That handler starts a one-shot
 * timer whose Callback marshals onto the UI thread to change page. The e-mail button exports the
 * report to PDF and hands the file to an Outlook mail. Closing the form closes and disposes the
 * report document and the timer.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MailInterface;
using System.IO;
using ZzzPatReportViewer.Reports;

namespace ZzzPatReportViewer
{
    public partial class Form1 : Form
    {
        int _loadDelay;
        System.Threading.Timer _loadTimer = null;
        /// <summary>
        /// Number of pages before the last one that the viewer lands on. The default of 2 is
        /// replaced by the JumpBackPages setting and then raised by the report's
        /// AdditionalPagesAtEnd.
        /// </summary>
        int _jumpBackPages = 2;

        Report _report;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread, so the page change goes to the UI thread
        /// through Invoke. If it is called when no invoke is required, it does nothing.
        /// </summary>
        void Callback(Object stateInfo)
        {
            if (crystalReportViewer1.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        ReportDocument rd = crystalReportViewer1.ReportSource as ReportDocument;
                        ReportPageRequestContext page = new ReportPageRequestContext();
                        int lastPageNumber = rd.FormatEngine.GetLastPageNumber(page);

                        // Example: with 10 pages and a jump-back of 2 the viewer shows page 8;
                        // with exactly 3 pages it shows page 2; with 1 or 2 pages it stays put.
                        if (lastPageNumber > 3)
                            crystalReportViewer1.ShowNthPage(lastPageNumber - _jumpBackPages);
                        else if(lastPageNumber > 2)
                            crystalReportViewer1.ShowNthPage(lastPageNumber - 1);

                        if (_loadTimer != null)
                            _loadTimer.Dispose();

                    }));
                }
                catch (Exception ex)
                {
                    // Errors are logged and not passed on, so none escape the timer thread. This
                    // includes errors thrown inside the delegate, which Invoke rethrows here.
                    Logger.Error(ex, "Exception on report load");
                }
            }
        }

        /// <summary>
        /// Binds the report, configures the viewer and arms the delayed page jump. It returns true
        /// whenever it returns; failures reach the caller as exceptions.
        /// </summary>
        internal bool PrepareReportForm(Report report)
        {
            Logger.MethodEntrance();

            Logger.Info("Setting report source");
            this.crystalReportViewer1.ReportSource = report.CrReportDocument;

            Logger.Info("Configuring report");
            ReportViewerConfigurator configurator = new ReportViewerConfigurator(this.crystalReportViewer1);
            configurator.Configure(report);

            configurator.SendEmailClicked += ViewerConfigurator_SendEmailClicked;

            _report = report;
            Logger.Info("Report configured");

            if(report.PageToShow > 1)
            {
                string strLoadDelay = ConfigurationManager.AppSettings["LoadDelay"];   // in milliseconds
                // TryParse leaves 0 on failure, so the ternary restores the 3000 ms default when
                // LoadDelay is missing or not a number.
                _loadDelay = Int32.TryParse(strLoadDelay, out _loadDelay) ? _loadDelay : 3000;

                string strJumpBack = ConfigurationManager.AppSettings["JumpBackPages"];
                _jumpBackPages = Int32.TryParse(strJumpBack, out _jumpBackPages) ? _jumpBackPages : 2;

                // Example: JumpBackPages 2 and AdditionalPagesAtEnd 1 give 3, so a 10-page report
                // opens on page 7.
                _jumpBackPages += report.AdditionalPagesAtEnd;

                // The timer starts from Shown rather than here, so the delay counts from when the
                // window is visible.
                this.Shown += new System.EventHandler(this.Form1_Shown);
            }

            crystalReportViewer1.Refresh();

            Logger.MethodExit();
            return true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Logger.MethodEntrance();

            ReportDocument rd = crystalReportViewer1.ReportSource as ReportDocument;
            if (rd != null)
            {
                rd.Close();
                rd.Dispose();
            }

            if (_loadTimer != null)
                _loadTimer.Dispose();

            Logger.MethodExit();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            _loadTimer = new System.Threading.Timer(Callback, null, _loadDelay, -1);
        }

        /// <summary>
        /// Exports the report to PDF, named after its title, and opens an Outlook mail with that
        /// file attached. It stops with a warning when no Outlook process is running.
        /// </summary>
        public void ViewerConfigurator_SendEmailClicked(object sender, EventArgs e)
        {
            // No Outlook

            if (System.Diagnostics.Process.GetProcessesByName("outlook").Length == 0) //outlook process is not active
            {
                Logger.Warning("Outlook is not running. Export cancelled.");

                MessageBox.Show("Your Outlook application is not running. Please start Outlook before using this feature",
                    "Send by E-mail",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            string subject;
            string reportName;
            string attachmentFileName;
            ExportType exportType = ExportType.PDF;
            try
            {
                subject = _report.CrReportDocument.SummaryInfo.ReportTitle;

                string regexSearch = new string(Path.GetInvalidFileNameChars());
                Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                // The title becomes the attachment's file name, so characters invalid in file
                // names are removed. A null title makes Replace throw, and the catch below reports
                // it.
                subject = r.Replace(subject, "");

                reportName = string.IsNullOrWhiteSpace(subject) ? "SleepReport" : subject;

                attachmentFileName = _report.Export(exportType, reportName, true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error saving report to {exportType}");

                // When there is an inner exception, its full text is shown with the outer message
                // as the caption.
                string text = ex.InnerException == null ? ex.Message : ex.InnerException.ToString();
                string caption = ex.InnerException == null ? "Error" : ex.Message;
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return;
            }

            try
            {
                string[] attachmentFilenames = { attachmentFileName };

                var outlook = new OutlookMail
                {
                    MailSubject = reportName,
                    AttachmentPaths = attachmentFilenames
                };
                // Program makes this form TopMost; clearing it lets the mail window opened next
                // come in front of it.
                TopMost = false;
                outlook.CreateMail();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error sending mail");

                string text = ex.InnerException == null ? ex.Message : ex.InnerException.ToString();
                if (text.Equals("A dialog box is open. Close it and try again.", StringComparison.OrdinalIgnoreCase))
                    text = "A mail dialog box is open. Close it and try again.";
                string caption = ex.InnerException == null ? "Error" : ex.Message;
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
