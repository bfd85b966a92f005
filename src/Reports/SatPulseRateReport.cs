/*
 * Describes the saturation and pulse-rate chart, bound from SatPulseRate.xml. It is prepared as a
 * subreport only when the parent data enables it.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class SatPulseRateReport : Report
    {
        public SatPulseRateReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "SatPulseRate.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "SatPulseRate.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "SatPulseRate.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // Reads ShowSatPulseRateChart from the parent's first ReportData row. Any missing or
            // unparseable value counts as false.
            return GetBooleanValue(ds, "ReportData", "ShowSatPulseRateChart");
        }
    }
}
