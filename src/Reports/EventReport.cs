/*
 * Describes the event report, which the base Report.Prepare fills from EventReport.xml using
 * EventReport.xsd. It is always shown as a subreport. Unlike the base defaults, it asks the viewer
 * for a tab control and for drill-down.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class EventReport : Report
    {
        public EventReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "EventReport.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "EventReport.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "EventReport.xml"; }
        }

        /// <summary>
        /// Overrides the base default of false, so a viewer reading this property shows tabs for
        /// this report.
        /// </summary>
        public override bool ShowTabControl
        {
            get
            {
                return true;
            }
        }

        public override bool EnableDrillDown
        {
            get
            {
                return true;
            }
        }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            // Runs just before binding, so the summary author already holds the .rpt's revision
            // number when the data is set.
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
