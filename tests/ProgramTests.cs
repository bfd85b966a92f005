/*
 * Runs the whole program through TestFolders.Run, passing a report type, flags, the reports folder
 * and a fresh data copy from TestFolders.Copy. Each test then checks only the files left in that
 * data folder: which exports were written and what they are named. It also checks which data files
 * were deleted after reading. The last test checks that a saved report reopened with -s renders
 * the same text.
 */
using System.IO;
using Xunit;

namespace ZzzPatReportViewer.Tests
{
    /// <summary>
    /// The exe, started with -b as the calling program starts it, on a copy of the data.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void Export_WritesEachFormatWithTheFlaggedSubreports_AndDeletesTheDataRead()
        {
            string data = TestFolders.Copy();
            TestFolders.Run("SLEEP", "-b", "-epdf", "-ertf", "-eertf", "-exls", "-erpt", "-ehtml", TestFolders.Reports, data);

            foreach (string extension in new[] { "pdf", "rtf", "xls", "rpt", "htm" })
                Assert.True(File.Exists(Path.Combine(data, "sleep." + extension)), extension);
            // For every format except CrystalReport, ExportToDisk writes each page's plain text,
            // so the .pdf can be read back as text. GetPages adds a "Subreport: name" page only
            // for a subreport that has data bound.
            string pdf = File.ReadAllText(Path.Combine(data, "sleep.pdf"));
            Assert.Contains("Subreport: SleepStagesChart", pdf);
            Assert.DoesNotContain("Subreport: SnoreBodyPositionTimeline", pdf);
            // The data files that were read are deleted. SnoreBodyPositionTimeline.xml survives
            // while its page is absent, which shows that only data actually used is removed.
            Assert.False(File.Exists(Path.Combine(data, "PatientReport.xml")));
            Assert.False(File.Exists(Path.Combine(data, "SleepStagesChart.xml")));
            Assert.True(File.Exists(Path.Combine(data, "SnoreBodyPositionTimeline.xml")));
        }

        [Fact]
        public void Keep_KeepsTheDataFiles()
        {
            string data = TestFolders.Copy();
            TestFolders.Run("SLEEP", "-b", "-epdf", "-keep", TestFolders.Reports, data);

            Assert.True(File.Exists(Path.Combine(data, "sleep.pdf")));
            Assert.True(File.Exists(Path.Combine(data, "PatientReport.xml")));
            Assert.True(File.Exists(Path.Combine(data, "SleepStagesChart.xml")));
        }

        [Theory]
        [InlineData("SLEEP_CLOUD", "report.pdf")]
        [InlineData("SUMMARY", "multireport.pdf")]
        public void Export_NamesTheFileAfterTheReportType(string reportType, string fileName)
        {
            string data = TestFolders.Copy();
            TestFolders.Run(reportType, "-b", "-epdf", TestFolders.Reports, data);

            // The output name comes from the report type: SLEEP_CLOUD writes report.pdf and
            // SUMMARY writes multireport.pdf, not sleep.pdf.
            Assert.True(File.Exists(Path.Combine(data, fileName)));
            Assert.False(File.Exists(Path.Combine(data, "sleep.pdf")));
        }

        [Fact]
        public void Saved_ReopensTheSavedReportWithTheSamePages()
        {
            string data = TestFolders.Copy();
            string pdf = Path.Combine(data, "sleep.pdf");
            TestFolders.Run("SLEEP", "-b", "-epdf", "-erpt", TestFolders.Reports, data);
            string exported = File.ReadAllText(pdf);
            // Deleting the first export makes the final assertion prove that the -s run wrote its
            // own file.
            File.Delete(pdf);

            TestFolders.Run("SLEEP", "-s", "-b", "-epdf", TestFolders.Reports, data);

            // The saved .rpt embeds the title, the revision, the author and each bound DataSet
            // with its schema. Reopening it therefore rebuilds the same pages.
            Assert.Equal(exported, File.ReadAllText(pdf));
        }
    }
}
