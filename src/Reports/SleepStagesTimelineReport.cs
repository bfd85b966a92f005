/*
 * Gives the base Report the layout, schema and data file names for the sleep stages timeline, and
 * decides from the loaded data whether the timeline is included.
 */
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    internal class SleepStagesTimelineReport : Report
    {
        public SleepStagesTimelineReport(ReportDocument crReportDoc)
            : base(crReportDoc)
        {

        }

        public override string ReportFileName { get { return "SleepStagesTimeline.rpt"; } }

        protected override string SchemaFileName { get { return "SleepStagesTimeline.xsd"; } }

        protected override string DataFileName { get { return "SleepStagesTimeline.xml"; } }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // The timeline is included only when the ShowSleepStagesTimeline flag in the
            // ReportData table reads true.
            return GetBooleanValue(ds, "ReportData",
                                   "ShowSleepStagesTimeline");
        }
    }
}
