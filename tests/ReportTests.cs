/*
 * Drives Report objects directly, through ReportFactory and the TestFolders helpers, on copied
 * folders so that each test may delete or edit files. PathProbe reaches the protected
 * GetReportFilePath. ExportedText exports a PDF and reads back its page text. EditReportData
 * rewrites one field of a data file before Prepare runs. The cases cover the choice of template
 * file, missing template, schema or data, logo sizing, summary titles and unknown names.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Linq;
using Xunit;
using ZzzPatReportViewer.Reports;

namespace ZzzPatReportViewer.Tests
{
    /// <summary>
    /// The rules that preparing and exporting a report rest on, through Report.Prepare as Program
    /// calls it.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Subclasses PatientReport with no document only to expose the protected path lookup.
        /// </summary>
        class PathProbe : PatientReport
        {
            public PathProbe()
                : base(null)
            {
            }

            public string PathFor(string folder, bool isA4report, bool checkForCustomReport)
            {
                return GetReportFilePath(folder, isA4report, checkForCustomReport);
            }
        }

        static string ExportedText(Report report)
        {
            // Export returns the path of the file it wrote. For PDF that file holds plain page
            // text, so assertions can search it.
            return File.ReadAllText(report.Export(ExportType.PDF, "SLEEP"));
        }

        static void EditReportData(string file, string column, string value)
        {
            XDocument document = XDocument.Load(file);
            // SetElementValue adds the child when it is missing and replaces its value when it
            // exists.
            document.Root.Element("ReportData").SetElementValue(column, value);
            document.Save(file);
        }

        [Fact]
        public void GetReportFilePath_TakesTheCustomFile_ThenA4_ThenThePlainName()
        {
            string reports = TestFolders.Copy(TestFolders.Reports);
            PathProbe probe = new PathProbe();

            // Without a custom file, the A4 flag picks PatientReportA4.rpt and no A4 flag picks
            // PatientReport.rpt.
            Assert.Equal(Path.Combine(reports, "PatientReportA4.rpt"), probe.PathFor(reports, true, true));
            Assert.Equal(Path.Combine(reports, "PatientReport.rpt"), probe.PathFor(reports, false, true));

            // Creating PatientReportC.rpt gives the custom lookup a file to find.
            File.Copy(Path.Combine(reports, "PatientReport.rpt"), Path.Combine(reports, "PatientReportC.rpt"));
            // With the custom check on, the C file wins even when the A4 flag is set. With the
            // check off, it is ignored and A4 applies.
            Assert.Equal(Path.Combine(reports, "PatientReportC.rpt"), probe.PathFor(reports, true, true));
            Assert.Equal(Path.Combine(reports, "PatientReportA4.rpt"), probe.PathFor(reports, true, false));
        }

        [Theory]
        [InlineData("PatientReport.rpt")]
        [InlineData("PatientReport.xsd")]
        public void Prepare_ThrowsForAMissingTemplateOrSchema(string missingFile)
        {
            string reports = TestFolders.Copy(TestFolders.Reports);
            // Missing either the template or its schema makes Prepare throw ReportViewerException,
            // unlike missing data, which returns false.
            File.Delete(Path.Combine(reports, missingFile));

            Assert.Throws<ReportViewerException>(() => ReportFactory.GetReport("SLEEP").Prepare(reports, TestFolders.Copy(), false, true));
        }

        [Fact]
        public void Prepare_ReturnsFalseWithoutTheMainData()
        {
            string data = TestFolders.Copy();
            File.Delete(Path.Combine(data, "PatientReport.xml"));

            // Without the main data file, Prepare reports failure through its result instead of
            // throwing.
            Assert.False(ReportFactory.GetReport("SLEEP").Prepare(TestFolders.Reports, data, false, true));
        }

        [Fact]
        public void Prepare_LeavesOutASubreportWhoseDataIsMissing()
        {
            string data = TestFolders.Copy();
            File.Delete(Path.Combine(data, "SleepStagesChart.xml"));

            string text = ExportedText(TestFolders.Prepared("SLEEP", data));

            // A subreport whose data file is missing is dropped from the pages, while its siblings
            // still appear.
            Assert.DoesNotContain("Subreport: SleepStagesChart", text);
            Assert.Contains("Subreport: HeartRateTimeline", text);
        }

        [Fact]
        public void ProcessLogo_FitsThePlaceholderToTheImage_AndClearsAMissingLogo()
        {
            string data = TestFolders.Copy();
            string logo = Path.Combine(data, "logo.png");
            // A 200 by 100 image comes out as a 2000 by 1000 placeholder, so both sides are scaled
            // by ten here.
            using (Bitmap image = new Bitmap(200, 100))
                image.Save(logo, ImageFormat.Png);
            EditReportData(Path.Combine(data, "PatientReport.xml"), "LogoIncluded", "true");
            EditReportData(Path.Combine(data, "PatientReport.xml"), "LogoPath", logo);

            Report report = TestFolders.Prepared("SLEEP", data);

            string text = ExportedText(report);
            Assert.Contains("Picture LogoPlaceholder: 2000 x 1000", text);
            // Bound values are printed with Convert.ToString in invariant culture, so a true flag
            // appears as "True".
            Assert.Contains("LogoIncluded=True", text);
            Assert.Contains("LogoWidth=2000", text);

            data = TestFolders.Copy();
            EditReportData(Path.Combine(data, "PatientReport.xml"), "LogoIncluded", "true");
            EditReportData(Path.Combine(data, "PatientReport.xml"), "LogoPath", Path.Combine(data, "none.png"));
            // A logo path that does not exist turns LogoIncluded back to False even though the
            // data asked for it.
            Assert.Contains("LogoIncluded=False", ExportedText(TestFolders.Prepared("SLEEP", data)));
        }

        [Fact]
        public void SummaryPage_TitleIsPatientIdLabelAndTime_OrMultireportWithoutId()
        {
            // The title is the PatientID (P12), then SleepSummary, then twelve digits. Without a
            // PatientID element the first part becomes "multireport".
            Assert.Matches(@"^P12_SleepSummary_\d{12}$", TestFolders.Prepared("SUMMARY", TestFolders.Copy()).CrReportDocument.SummaryInfo.ReportTitle);

            string data = TestFolders.Copy();
            XDocument summary = XDocument.Load(Path.Combine(data, "SummaryPage.xml"));
            summary.Root.Element("ReportData").Element("PatientID").Remove();
            summary.Save(Path.Combine(data, "SummaryPage.xml"));
            Assert.Matches(@"^multireport_SleepSummary_\d{12}$", TestFolders.Prepared("SUMMARY", data).CrReportDocument.SummaryInfo.ReportTitle);
        }

        [Fact]
        public void Factory_ReturnsNullForAnUnknownName()
        {
            // Both a plain and a _CLOUD unknown name give null.
            Assert.Null(ReportFactory.GetReport("NOSUCH"));
            Assert.Null(ReportFactory.GetReport("NOSUCH_CLOUD"));
        }
    }
}
