/*
 * Describes the saturation and pulse-rate multichart, bound from SatPulseRateMultichart.xml. Its
 * visibility as a subreport follows a flag in the parent data.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    class SatPulseRateMultichartReport : Report
    {
        public SatPulseRateMultichartReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "SatPulseRateMultichart.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "SatPulseRateMultichart.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "SatPulseRateMultichart.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // The deciding column is ShowSlicedReport in the parent's ReportData. If it is absent,
            // null or not a boolean, the result is false.
            return GetBooleanValue(ds, "ReportData", "ShowSlicedReport");
        }
    }
}
