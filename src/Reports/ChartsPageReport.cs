/*
 * Describes the charts-page report: the base Report.Prepare fills ChartsPage.rpt from
 * ChartsPage.xml using the ChartsPage.xsd schema. When it is met as a subreport, it is always
 * shown.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class ChartsPageReport : Report
    {
        public ChartsPageReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "ChartsPage.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "ChartsPage.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "ChartsPage.xml"; }
        }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            // Runs inside Prepare after the XML is read and before SetDataSource. It overwrites
            // the document's summary author with the revision number already stored in the loaded
            // .rpt.
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
