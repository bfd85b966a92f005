using System;
using System.Data;
using System.IO;

namespace ZzzPatReportViewer.Reports
{
    /// <summary>
    /// Class defines a report with saved data.
    /// It uses the Save As... option in Crystal Reports to save
    /// the entire report with all the data, and then loads such a report here.
    /// The data will be already present in the report.
    /// </summary>
    class SavedReport : Report
    {
        public SavedReport(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }

        public override string ReportFileName
        {
            get { return "sleep.rpt"; }
        }

        /// <summary>
        /// There is no schema or data file, because the saved .rpt already carries its data and the
        /// overridden Prepare never uses these names.
        /// </summary>
        protected override string SchemaFileName
        {
            get { return null; }
        }

        protected override string DataFileName
        {
            get { return null; }
        }

       /// <summary>
       /// Loads sleep.rpt from the data folder, not from the report folder. It does no schema or
       /// data binding, file deletion or subreport loading, and the A4 and custom options are
       /// ignored. Returns false if the file is missing or fails to load.
       /// </summary>
       public override bool Prepare(string reportFolderPath,string dataFolderPath,bool isA4report = false, bool checkForCustomReport = false)
        {
            string tempReportFilePath = Path.Combine(dataFolderPath, ReportFileName);
            _dataFolderPath = dataFolderPath;

            string message;
            if (!CheckFileArgument(tempReportFilePath, "Report",  out message))
                return false;

            try
            {
                Logger.Info("Trying to load report file '{0}'", tempReportFilePath);
                _crReportDoc.Load(tempReportFilePath);
                Logger.Info("Loaded report file '{0}'", tempReportFilePath);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Exception loading report file");
                return false;
            }

            //don't show the first page - that's the page left from prepared temporary
            // report file taken as a beginning for the saved report format and data
            _pageToShow = 2;
            // Logs the method exit here with no matching entrance call.
            Logger.MethodExit();
            return true;
        }

       protected override bool ShouldBeShown(DataSet ds)
       {
           return true;
       }
    }
}
