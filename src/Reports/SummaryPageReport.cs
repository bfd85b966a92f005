/*
 * Prepares the summary page, which is always shown and always exported as multireport. During
 * preparation it builds the document title from the first rows of the Labels and ReportData tables
 * and copies the revision number into the author field.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    internal class SummaryPageReport : Report
    {
        public SummaryPageReport(ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName { get { return "SummaryPage.rpt"; } }

        protected override string SchemaFileName { get { return "SummaryPage.xsd"; } }

        protected override string DataFileName { get { return "SummaryPage.xml"; } }

        protected override void ReportSpecificPrepare(DataSet ds)
        {
            _crReportDoc.SummaryInfo.ReportTitle = GetReportTitle(ds);
            _crReportDoc.SummaryInfo.ReportAuthor = _crReportDoc.SummaryInfo.RevisionNumber;
        }

        protected override string GetReportTitle(DataSet ds)
        {
            Logger.MethodEntrance();
            const string patientIDFieldName = "PatientID";
            const string sleepSummaryFieldName = "SleepSummary";
            var result = "";
            using (var tblLabels = ds.Tables["Labels"])
            using (var tblReportData = ds.Tables["ReportData"])
            {
                // Only row 0 of each table is read, so an empty Labels or ReportData table throws.
                var rowLabels = tblLabels.Rows[0];
                var rowReportData = tblReportData.Rows[0];

                // When PatientID is null the prefix is multireport; unlike SleepSummary, the
                // PatientID column is not checked before it is read.
                result = IsFieldNull(rowReportData[patientIDFieldName]) ? "multireport" : rowReportData[patientIDFieldName].ToString();
                if (rowLabels.Table.Columns.Contains(sleepSummaryFieldName) && (!IsFieldNull(rowLabels[sleepSummaryFieldName])))
                    result += "_" + Regex.Replace(rowLabels[sleepSummaryFieldName].ToString(), @"\s+", "");
                // The local time is added to the minute, so titles built for the same patient
                // within one minute are identical.
                result += "_" + DateTime.Now.ToString("yyyyMMddHHmm");
            }

            Logger.MethodExit();
            return result;
        }

        protected override string GetExportFileName(string reportName)
        {
            // The reportName argument is ignored, so every export of this page gets this name.
            return "multireport";
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            return true;
        }
    }
}
