/*
 * Gives the base Report the layout, schema and data file names for the sleep stages chart, and
 * decides from the loaded data whether the chart is included.
 */
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    internal class SleepStagesChartReport : Report
    {
        public SleepStagesChartReport(ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName { get { return "SleepStagesChart.rpt"; } }

        protected override string SchemaFileName { get { return "SleepStagesChart.xsd"; } }

        protected override string DataFileName { get { return "SleepStagesChart.xml"; } }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // The chart is included only when the ShowSleepStagesChart flag in the ReportData
            // table reads true.
            return GetBooleanValue(ds, "ReportData",
                                   "ShowSleepStagesChart");
        }
    }
}
