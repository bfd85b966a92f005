using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using ZzzPatReportViewer.Reports;

// The viewer tests open forms, and each test works in folders of its own: run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZzzPatReportViewer.Tests
{
    /// <summary>
    /// The shipped reports folder, fresh copies of the calling program's data, and runs of the exe
    /// as the calling program starts it.
    /// </summary>
    static class TestFolders
    {
        public static readonly string Root = FindRoot();

        public static string Reports
        {
            get { return Path.Combine(Root, "reports"); }
        }

        static string FindRoot()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "reports")))
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            return folder;
        }

        /// <summary>
        /// Copies a folder into a new temp folder and returns its path; stubs/data when none is named.
        /// </summary>
        public static string Copy(string source = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "zzzpat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(source ?? Path.Combine(Root, "stubs", "data")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return folder;
        }

        /// <summary>
        /// A report from the factory, prepared as Program prepares it.
        /// </summary>
        public static Report Prepared(string reportType, string data)
        {
            Report report = ReportFactory.GetReport(reportType);
            Assert.True(report.Prepare(Reports, data, false, true));
            return report;
        }

        public static void Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZzzPatReportViewer.exe");
            string arguments = string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\""));
            using (Process process = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false }))
            {
                Assert.True(process.WaitForExit(60000), "the viewer did not end");
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
