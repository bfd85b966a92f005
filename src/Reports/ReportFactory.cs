/*
 * Turns a report or subreport name into a new Report object bound to the given document, or to
 * none. GetReport first strips a trailing _CLOUD from the name. It then matches what is left
 * exactly against a fixed set of names and builds the matching class. For example, "SLEEP_CLOUD"
 * and "SLEEP" both give a PatientReport. A name that is not in the set, with or without the
 * suffix, gives null rather than an exception, so each caller has to test the result before using
 * it.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace ZzzPatReportViewer.Reports
{
    /// <summary>
    /// Maps a report type from the command line, or a subreport name as the templates name it, to
    /// the Report class that prepares it.
    /// </summary>
    static class ReportFactory
    {
        /// <summary>
        /// Returns a new report for that name on the given document (none given: a new document),
        /// or null for a name it does not know. A report type may carry the _CLOUD suffix.
        /// </summary>
        public static Report GetReport(string reportName, ReportDocument crReportDoc = null)
        {
            // The cut removes as many characters as "_CLOUD" has, which is six, so "SLEEP_CLOUD"
            // (11 characters) becomes Substring(0, 5), which is "SLEEP". The cut is correct only
            // when the suffix check matched those exact trailing characters.
            string name = Report.HasCloudSuffix(reportName)
                              ? reportName.Substring(0, reportName.Length - "_CLOUD".Length)
                              : reportName;
            // A switch on a string compares ordinally and is case-sensitive, so "sleep" or
            // "Summary" drops to the default and returns null.
            switch (name)
            {
                // Every case passes crReportDoc through unchanged. The same call therefore serves
                // a top-level report with no document and a subreport with the document it was
                // opened with.
                case "SLEEP": return new PatientReport(crReportDoc);
                case "EVENT": return new EventReport(crReportDoc);
                case "SUMMARY": return new SummaryPageReport(crReportDoc);
                case "CHARTS": return new ChartsPageReport(crReportDoc);
                case "FOLLOWUP": return new FollowUpReport(crReportDoc);
                case "INDICES": return new IndicesReport(crReportDoc);
                case "SAVED": return new SavedReport(crReportDoc);
                // From this case to the end, the names are mixed-case subreport names. They must
                // match the names in the templates character for character.
                case "AhiSeverityChart": return new AhiSeverityChartReport(crReportDoc);
                case "CardiacEventsTimeline": return new CardiacEventsTimelineReport(crReportDoc);
                case "HeartRateTimeline": return new HeartRateTimelineReport(crReportDoc);
                case "PatAmplitudeTimeline": return new PatAmplitudeTimelineReport(crReportDoc);
                case "RespEvents": return new RespEventsReport(crReportDoc);
                case "SatPulseRate": return new SatPulseRateReport(crReportDoc);
                case "SatPulseRateMultichart": return new SatPulseRateMultichartReport(crReportDoc);
                case "SleepStagesChart": return new SleepStagesChartReport(crReportDoc);
                case "SleepStagesTimeline": return new SleepStagesTimelineReport(crReportDoc);
                case "SnoreBodyPositionTimeline": return new SnoreBodyPositionTimelineReport(crReportDoc);
                case "OxiHistogram1": return new OxiHistogram1(crReportDoc);
                case "OxiHistogram2": return new OxiHistogram2(crReportDoc);
                case "OxiHistogram3": return new OxiHistogram3(crReportDoc);
                case "OxiHistogram4": return new OxiHistogram4(crReportDoc);
                case "OxiHistogram5": return new OxiHistogram5(crReportDoc);
                case "OxiHistogram6": return new OxiHistogram6(crReportDoc);
                case "SummaryColumn1": return new SummaryColumn1(crReportDoc);
                case "SummaryColumn2": return new SummaryColumn2(crReportDoc);
                case "SummaryColumn3": return new SummaryColumn3(crReportDoc);
                case "SummaryColumn4": return new SummaryColumn4(crReportDoc);
                case "SummaryColumnNextPage1": return new SummaryColumnNextPage1(crReportDoc);
                case "SummaryColumnNextPage2": return new SummaryColumnNextPage2(crReportDoc);
                case "SummaryColumnNextPage3": return new SummaryColumnNextPage3(crReportDoc);
                // The unknown-name result is null so that the caller decides what to do.
                // Factory_ReturnsNullForAnUnknownName asserts this.
                default: return null;
            }
        }
    }
}
