/*
 * Report subclass that ties the AhiSeverityChart layout to its schema and XML data file names. It
 * is shown only when GetBooleanValue reads ShowAhiSeverityChart in the ReportData table as true.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    class AhiSeverityChartReport : Report
    {
        public AhiSeverityChartReport(ReportDocument crReportDoc) : base(crReportDoc)
        { }

        public override string ReportFileName
        {
            get { return "AhiSeverityChart.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "AhiSeverityChart.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "AhiSeverityChart.xml"; }
        }

        protected override bool ShouldBeShown(System.Data.DataSet ds)
        {
            return GetBooleanValue(ds, "ReportData", "ShowAhiSeverityChart");
        }
    }
}
