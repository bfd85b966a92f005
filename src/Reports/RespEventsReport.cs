/*
 * Describes the respiratory-events chart, bound from RespEvents.xml. It is included as a subreport
 * only when the parent data enables ShowRespEventsChart.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class RespEventsReport : Report
    {
        public RespEventsReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "RespEvents.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "RespEvents.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "RespEvents.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // A false, missing or unparseable flag skips this subreport before its XML is read.
            return GetBooleanValue(ds, "ReportData", "ShowRespEventsChart");
        }
    }
}
