/*
 * Fills the SummaryColumnNextPage layout and schema, which the other NextPage reports also use,
 * with its own data file, and includes it only when two ReportData flags both hold.
 */
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    internal class SummaryColumnNextPage3 : Report
    {
        public SummaryColumnNextPage3(ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName { get { return "SummaryColumnNextPage.rpt"; } }

        protected override string SchemaFileName { get { return "SummaryColumnNextPage.xsd"; } }

        protected override string DataFileName { get { return "SummaryColumnNextPage3.xml"; } }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // ShowSecondPage and ShowThirdNight must both be true, and && skips the second lookup
            // when ShowSecondPage is false.
            return GetBooleanValue(ds, "ReportData", "ShowSecondPage") &&
                   GetBooleanValue(ds, "ReportData", "ShowThirdNight");
        }
    }
}
