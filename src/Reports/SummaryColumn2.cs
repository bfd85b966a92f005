/*
 * Fills the SummaryColumn layout and schema, which SummaryColumn1, 3 and 4 also use, with its own
 * data file, and includes it only when ShowSecondNight reads true.
 */
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    internal class SummaryColumn2 : Report
    {
        public SummaryColumn2(ReportDocument crReportDoc)
            : base(crReportDoc)
        {

        }

        public override string ReportFileName { get { return "SummaryColumn.rpt"; } }

        protected override string SchemaFileName { get { return "SummaryColumn.xsd"; } }

        /// <summary>
        /// Only this data file sets this column apart from the other SummaryColumn reports.
        /// </summary>
        protected override string DataFileName { get { return "SummaryColumn2.xml"; } }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return GetBooleanValue(ds, "ReportData",
                                   "ShowSecondNight");
        }
    }
}
