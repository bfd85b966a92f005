using System.Data;
using System.Drawing;

namespace ZzzPatReportViewer.Reports
{
    /// <summary>
    /// Compact report bound to IndicesReport.rpt, shown without viewer chrome in a host window
    /// sized to fit it.
    /// </summary>
    class IndicesReport : Report
    {
        public IndicesReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "IndicesReport.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "IndicesReport.xsd"; }
        }

        protected override string DataFileName
        {
            get { return "IndicesReport.xml"; }
        }

        /// <summary>
        /// Describes whether a toolbar should be shown in the report viewer
        /// </summary>
        public override bool ShowToolbar
        {
            get { return false; }
        }

        /// <summary>
        /// Describes whether a status bar should be shown in the report viewer
        /// </summary>
        public override bool ShowStatusBar
        {
            get { return false; }
        }

        /// <summary>
        /// Desribes whether a border should be shown in the report viewer
        /// </summary>
        public override bool ShowBorder
        {
            get { return false; }
        }

        /// <summary>
        /// Hides the viewer's background edge, along with the toolbar, status bar and border, so
        /// only the report content is visible.
        /// </summary>
        public override bool ShowBackgroundEdge
        {
            get { return false; }
        }
        /// <summary>
        /// Describes whether the host (window) should check size of this report and
        /// and adjust its dimensions (if too small)
        /// </summary>
        public override bool AdjustReportSize
        {
            get { return true; }
        }

        /// <summary>
        /// Used only because AdjustReportSize is true; the host grows to at least 450 by 120 if
        /// smaller.
        /// </summary>
        public override Size ReportSize
        {
            get { return new Size(450, 120); }
        }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            // Copies the revision number into the author field so the template can print it.
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
