/*
 * Gives the base Report the layout, schema and data file names for the snore and body position
 * timeline, and decides from the loaded data whether it is included.
 */
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    class SnoreBodyPositionTimelineReport : Report
    {
        public SnoreBodyPositionTimelineReport(ReportDocument crReportDoc)
            : base(crReportDoc)
        {

        }

        public override string ReportFileName { get { return "SnoreBodyPositionTimeline.rpt"; } }

        protected override string SchemaFileName { get { return "SnoreBodyPositionTimeline.xsd"; } }

        protected override string DataFileName { get { return "SnoreBodyPositionTimeline.xml"; } }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // It is included only when the ShowSnoreBodyPositionTimeline flag in the ReportData
            // table reads true.
            return GetBooleanValue(ds, "ReportData",
                                   "ShowSnoreBodyPositionTimeline");
        }
    }
}
