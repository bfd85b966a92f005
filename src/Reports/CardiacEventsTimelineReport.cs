/*
 * Report subclass that ties the CardiacEventsTimeline layout to its schema and XML data file
 * names. It is shown only when GetBooleanValue reads ShowCardiacEventsTimeline in the ReportData
 * table as true.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    class CardiacEventsTimelineReport : Report
    {
        public CardiacEventsTimelineReport(ReportDocument crReportDoc) : base(crReportDoc)
        { }

        public override string ReportFileName
        {
            get { return "CardiacEventsTimeline.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "CardiacEventsTimeline.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "CardiacEventsTimeline.xml"; }
        }

        protected override bool ShouldBeShown(System.Data.DataSet ds)
        {
            return GetBooleanValue(ds, "ReportData", "ShowCardiacEventsTimeline");
        }
    }
}
