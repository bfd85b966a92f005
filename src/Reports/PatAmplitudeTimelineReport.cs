/*
 * Describes the PAT amplitude timeline chart, bound from PatAmplitudeTimeline.xml. It becomes a
 * visible subreport only when the parent data sets its flag.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class PatAmplitudeTimelineReport : Report
    {
        public PatAmplitudeTimelineReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "PatAmplitudeTimeline.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "PatAmplitudeTimeline.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "PatAmplitudeTimeline.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // The parent data is checked for a ShowPatAmplitudeTimeline column. When that column
            // is absent or unparseable, the result is false and the subreport is skipped.
            return GetBooleanValue(ds, "ReportData", "ShowPatAmplitudeTimeline");
        }
    }
}
