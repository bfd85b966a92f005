/*
 * Describes the follow-up report, loaded by the base Prepare from FollowUpReport.rpt, .xsd and
 * .xml. It is always included when it appears as a subreport.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class FollowUpReport : Report
    {
        public FollowUpReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "FollowUpReport.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "FollowUpReport.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "FollowUpReport.xml"; }
        }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            // Copies the loaded definition's revision number into its summary author; this depends
            // on Prepare having loaded or opened the document first.
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
