/*
 * Describes the patient report, loaded from PatientReport.rpt, .xsd and .xml. Before binding, it
 * fits the logo image into its placeholder and then copies the revision number into the summary
 * author.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class PatientReport : Report
    {
        public PatientReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "PatientReport.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "PatientReport.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "PatientReport.xml"; }
        }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            // This must run before SetDataSource, because it rewrites LogoIncluded and adds
            // LogoWidth in the DataSet. It needs a ReportData table with at least one row and a
            // LogoIncluded column.
            ProcessLogo(ds);
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
