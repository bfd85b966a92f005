/*
 * Describes the heart-rate timeline chart, bound from HeartRateTimeline.xml. It is included as a
 * subreport only when the parent data enables it.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class HeartRateTimelineReport : Report
    {
        public HeartRateTimelineReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "HeartRateTimeline.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "HeartRateTimeline.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "HeartRateTimeline.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // The flag is read from the parent report's DataSet. A missing column, a null value or
            // text that is not a boolean all give false, so the subreport is skipped.
            return GetBooleanValue(ds, "ReportData", "ShowHeartRateTimeline");
        }
    }
}
