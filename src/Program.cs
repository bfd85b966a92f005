/*
 * Entry point. It splits the command line into dash options and positional arguments, and keeps
 * one instance per machine through a global named mutex unless -multiinstance is given. It then
 * builds the report for the requested type with ReportFactory and prepares it from the reports and
 * data folders. Next it optionally exports it in the requested formats and, unless running in
 * background, shows it in Form1. Each failure is logged and, outside background runs, shown in a
 * message box, after which Main returns.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ZzzPatReportViewer.Reports;

namespace ZzzPatReportViewer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Logger.Info("--- Starting ReportViewer...");
            Logger.Info("ReportViewer command line: '{0} {1}'", Assembly.GetExecutingAssembly().Location, string.Join(" ", args));

            bool backgroundRun = false;
            bool export = false;
            bool multiInstance = false;
            // Options may appear anywhere. The remaining arguments keep their order: report type,
            // reports folder, data folder.
            var options = args.Where(i => i.StartsWith("-"));
            int optionsCount = options == null ? 0 : options.Count();
            if (optionsCount > 0)
            {
                // Matching is by prefix, so any option starting with -b turns on background mode.
                // Likewise any option starting with -e, such as -epdf, turns on export.
                if (options.Where(i => i.StartsWith("-b")).Count() != 0)
                    backgroundRun = true;

                if (options.Where(i => i.StartsWith("-e")).Count() != 0)
                    export = true;

                if (options.Contains("-multiinstance"))
                    multiInstance = true;
            }

            Mutex mutex = null;
            if (!multiInstance)
            {
                // Check if ReportViewer is already running
                string mutexName = $"Global\\{AssemblyGuid}";
                bool onlyInstance = false;
                // The mutex is requested already owned. If the name exists, another instance holds
                // it and this one exits without any message.
                mutex = new Mutex(true, mutexName, out onlyInstance);
                if (!onlyInstance)
                    return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // At least three positional arguments are required. Example: TYPE -b -epdf Reports
            // Data has 5 arguments and 2 options, leaving 3, so it passes.
            if (args.Length - optionsCount < 3)    // report type and reports/data folder locations
            {
                string text = "Mandatory arguments missing." + Environment.NewLine;
                text += $"Usage: {AppDomain.CurrentDomain.FriendlyName} <report_type> [run_options] <reports_folder> <data_folder>";
                Logger.Error(text);
                if (!backgroundRun)
                    MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string[] arguments = args.Where(i => !i.StartsWith("-")).ToArray();

            string reportType;
            // With -s, the first positional argument is only checked by Report.HasCloudSuffix, and
            // the type becomes SAVED_CLOUD or SAVED.
            if (options.Contains("-s"))
                reportType = Report.HasCloudSuffix(arguments[0]) ? "SAVED_CLOUD" : "SAVED";
            else
                reportType = arguments[0];

            string reportFolder = arguments[1];
            string dataFolder = arguments[2];

            Report report;
            try
            {
                Logger.Info("Calling ReportFactory.GetReport()");
                // GetReport can both throw and return null; each case is reported separately
                // below.
                report = ReportFactory.GetReport(reportType);
                Logger.Info("ReportFactory.GetReport() finished");
            }
            catch (Exception ex)
            {
                var error = $"Exception creating report object for report type '{reportType}'";
                Logger.Error(ex, error);
                
                if (!backgroundRun)
                {
                    error = ex.InnerException == null ? ex.Message : ex.InnerException.ToString();
                    string caption = ex.InnerException == null ? "Error" : ex.Message;
                    MessageBox.Show(error, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            if (report == null)
            {
                var error = $"Cannot create report object for report type '{reportType}'";
                Logger.Error(error);
                if (!backgroundRun)
                    MessageBox.Show(error, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {                
                // The -a4 option is passed to Prepare. A false result ends the run with a log line
                // but no message box.
                if (!report.Prepare(reportFolder, dataFolder, options.Contains("-a4"), true))
                {
                    Logger.Error("report.Prepare() method faled. Exiting...");

                    return;
                }
            }
            catch (Exception ex)
            {
                string text = ex.InnerException == null ? ex.Message : ex.InnerException.ToString();
                string caption = ex.InnerException == null ? "Error" : ex.Message;
                Logger.Error(text);

                Logger.Error("report.Prepare() method exception. Exiting...");
                if (!backgroundRun)
                    MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            // Export formats match whole option names and can be combined, each going through
            // SafeExport so one failure does not stop the rest. A bare -e enables export but
            // selects no format.
            if (export)
            {
                Logger.Info("Start auto-export");

                if (options.Contains("-epdf"))
                    SafeExport(report, ExportType.PDF, reportType, backgroundRun);

                if (options.Contains("-ertf"))
                    SafeExport(report, ExportType.RTF, reportType, backgroundRun);

                if (options.Contains("-eertf"))
                    SafeExport(report, ExportType.EditableRTF, reportType, backgroundRun);

                if (options.Contains("-exls"))
                    SafeExport(report, ExportType.Excel, reportType, backgroundRun);

                if (options.Contains("-erpt"))
                    SafeExport(report, ExportType.RPT, reportType, backgroundRun);

                if (options.Contains("-ehtml"))
                    SafeExport(report, ExportType.HTML, reportType, backgroundRun);
            }

            // A background run ends here after any exports, without opening a window.
            if (!backgroundRun)
            {
                Logger.Info("Prepare report form");
                Form1 f = new Form1();

                try
                {
                    if (!f.PrepareReportForm(report))
                    {
                        Logger.Error("PrepareReportForm() method faled. Exiting...");

                        return;
                    }
                }
                catch (Exception ex)
                {
                    string text = ex.InnerException == null ? ex.Message : ex.InnerException.ToString();
                    string caption = ex.InnerException == null ? "Error" : ex.Message;
                    Logger.Error(text);

                    if (!backgroundRun)
                        MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                f.StartPosition = FormStartPosition.CenterScreen;
                // Form1 clears TopMost itself before opening an Outlook mail.
                f.TopMost = true;
                Logger.Info("Running main form");
                try
                {
                    // Blocks until the form closes.
                    Application.Run(f);
                }
                catch (System.ArgumentException ex)
                {
                    Logger.Error(ex, "Exception running main Form :{0}", ex.Message);

                    // An ArgumentException for a font that cannot be found is logged and
                    // swallowed, so the program exits normally. Any other ArgumentException is
                    // rethrown.
                    if (!(ex.Message.StartsWith("Font ") && ex.Message.EndsWith("cannot be found")))
                        throw;
                }
            }

            if(mutex != null)
                GC.KeepAlive(mutex);      // keep the mutex for the entire lifetime of the app

            Logger.Info("Exiting...");
        }

        /// <summary>
        /// Logs and, outside background runs, shows any export error without passing it on. The
        /// report type string is used as the report name.
        /// </summary>
        static void SafeExport(Report report, ExportType exportType, string reportName, bool backgroundRun)
        {
            try
            {
                report.Export(exportType, reportName);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error saving report to {exportType}");

                if(!backgroundRun)
                {
                    string text = e.InnerException == null ? e.Message : e.InnerException.ToString();
                    string caption = e.InnerException == null ? "Error" : e.Message;
                    MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reads the GuidAttribute of the entry assembly, so every instance started from that
        /// assembly builds the same mutex name.
        /// </summary>
        public static string AssemblyGuid
        {
            get
            {
                object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
                if (attributes.Length == 0)
                {
                    return String.Empty;
                }
                return ((GuidAttribute)attributes[0]).Value;
            }
        }

    }
}
