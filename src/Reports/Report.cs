/*
 * Loads a Crystal Reports definition, fills it with data read from an XML file against an XSD
 * schema, and exports the result. Prepare does the work in this order: it resolves the .rpt path,
 * checks the files, loads the document (main reports only), reads the DataSet and deletes the data
 * file unless asked to keep it. It then lets the subclass adjust the data, binds it, and
 * recursively prepares every subreport through ReportFactory. The parent's data decides, through
 * ShouldBeShown, whether each subreport is prepared. Virtual viewer properties give defaults that
 * subclasses override. Export writes into the data folder recorded by Prepare, so Prepare must run
 * first.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ZzzPatReportViewer.Reports
{
    public abstract class Report
    {
        /// <summary>
        /// This is never null after construction. For a subreport it is the document opened from
        /// the parent, and it is not loaded from disk again.
        /// </summary>
        protected ReportDocument _crReportDoc;
        /// <summary>
        /// Set only by Prepare. Export combines it with the file name, so calling Export before
        /// Prepare passes null to Path.Combine and throws.
        /// </summary>
        protected string _dataFolderPath;

        /// <summary>
        /// Prepare resolves this name against the report folder and may swap in a "C" or "A4"
        /// variant. The schema is also taken from the report folder, while the data file is taken
        /// from the data folder.
        /// </summary>
        public abstract string ReportFileName { get;}
        protected abstract string SchemaFileName { get; }
        protected abstract string DataFileName { get; }
        
        /// <summary>
        /// Decides whether the report should be retrieved or skipped
        /// (currently used only for subreports)
        /// </summary>
        /// <returns>True if the report should be included</returns>
        protected abstract bool ShouldBeShown(DataSet ds);

        //Describes the page to be shown by Crystal Reports Viewer
        //After the CR formatting there could be (several) more pages with data that is needed
        //for the Viewer (such as indices at the edge of the page to be displayed.
        //This property specifies the page to be shown by the Viewer
        protected int _pageToShow = 1;

        /// <summary>
        /// Stays 0 unless a subclass uses the protected setter of AdditionalPagesAtEnd.
        /// </summary>
        protected int _additionalPagesAtEnd = 0;

        public Report(ReportDocument crReportDoc)
        {
            // A null argument gives a fresh document, so the other members can use _crReportDoc
            // without null checks.
            _crReportDoc = (crReportDoc == null)
                               ? new ReportDocument()
                               : crReportDoc;
        }

        public ReportDocument CrReportDocument
        {
            get
            {
                return _crReportDoc;
            }
        }

        /// <summary>
        /// Returns the field directly. SavedReport sets it to 2 inside Prepare, so read it after
        /// Prepare.
        /// </summary>
        public int PageToShow
        {
            get
            {
                return _pageToShow;
            }
        }

        /// <summary>
        /// Describes whether a tab control should be shown in the report viewer
        /// </summary>
        public virtual bool ShowTabControl
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Describes whether a functionality of drill down (example: from an Oxi Histogram
        /// chart to RespEvents chart) should be enabled
        /// </summary>
        public virtual bool EnableDrillDown
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Describes whether a toolbar should be shown in the report viewer
        /// </summary>
        public virtual bool ShowToolbar
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Describes whether a status bar should be shown in the report viewer
        /// </summary>
        public virtual bool ShowStatusBar
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Desribes whether a border should be shown in the report viewer
        /// </summary>
        public virtual bool ShowBorder
        {
            get
            {
                return true;
            }
        }

        public virtual bool ShowBackgroundEdge
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Describes whether the host (window) should check size of this report and
        /// and adjust its dimensions (if too small)
        /// </summary>
        public virtual bool AdjustReportSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Describes how big should the host window be when this report is presented
        /// in it
        /// </summary>
        public virtual System.Drawing.Size ReportSize
        {
            get
            {
                // The default (-1, -1) goes with AdjustReportSize false. An override such as the
                // indices report pairs a real size with true.
                return new System.Drawing.Size(-1, -1);
            }
        }

        /// <summary>
        /// Overriders can either replace the getter or store a value through the protected setter
        /// into _additionalPagesAtEnd.
        /// </summary>
        public virtual int AdditionalPagesAtEnd
        {
            get
            {
                return _additionalPagesAtEnd;
            }
            protected set
            {
                _additionalPagesAtEnd = value;
            }
        }

        /// <summary>
        /// Loads the report definition and the report data files and binds the data to the report
        /// </summary>
        public virtual bool Prepare(string reportFolderPath,
                                    string dataFolderPath,
                                    bool isA4report=false,
                                    bool checkForCustomReport=false)
            //occurs when there are subreports in the report - they are loaded as Report objects
        {
            Logger.MethodEntrance();

            // The path may point to a custom or A4 variant. An A4 path is not checked for
            // existence here; the check below reports it if missing.
            string reportFilePath = GetReportFilePath(reportFolderPath, isA4report, checkForCustomReport);

            string schemaFilePath = Path.Combine(reportFolderPath, SchemaFileName);
            string dataFilePath = Path.Combine(dataFolderPath, DataFileName);
            // Recorded before any check can fail, so it is set even when Prepare returns false.
            _dataFolderPath = dataFolderPath;

            string message;
            //check that the report definition file is present
            if (!CheckFileArgument(reportFilePath, "Report", out message))
                throw new ReportViewerException(message);
            // A missing report or schema file throws, but a missing data file only returns false.
            // For subreports, LoadSubreports catches these exceptions and moves on to the next
            // one.
            if (!CheckFileArgument(schemaFilePath, "Schema", out message))
                throw new ReportViewerException(message);

            //try loading report definition
            if (!_crReportDoc.IsSubreport)
            {
                //if this is the main report, data files are expected to be present
                if (!CheckFileArgument(dataFilePath, "Data", out message))
                    return false;

                // This block runs only for the main report. A load failure is logged and returns
                // false rather than throwing. Subreport documents come already opened from the
                // parent, so they skip Load and simply return false when their XML is absent.
                try
                {
                    Logger.Info("Trying to load report file '{0}'", reportFilePath);
                    _crReportDoc.Load(reportFilePath);
                    Logger.Info("Loaded report file '{0}'", reportFilePath);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc, "Exception loading report file");
                    return false;
                }
            }
            else
            {
                // subreports data files might legitimately not be present - just exit silently
                if (!File.Exists(dataFilePath))
                    return false;
            }

            // The DataSet is disposed when this block ends. All work that reads it, including
            // subreport ShouldBeShown checks, happens inside the block.
            using (DataSet ds = new DataSet())
            {
                //manipulate the data to be displayed
                try
                {
                    Logger.Info("Trying to load schema file '{0}'", schemaFilePath);
                    // The schema is read first so columns get their declared types, such as
                    // Boolean for the Show flags. With InferSchema, ReadXml then adds any tables
                    // or columns the schema lacks.
                    ds.ReadXmlSchema(schemaFilePath);
                    Logger.Info("Loaded schema file '{0}'", schemaFilePath);

                    Logger.Info("Trying to load data file '{0}'", dataFilePath);
                    ds.ReadXml(dataFilePath, XmlReadMode.InferSchema);
                    Logger.Info("Loaded data file '{0}'", dataFilePath);
                }
                catch (Exception exc)
                {
                    string messageText = "Exception loading report data files " + schemaFilePath + ", " + dataFilePath;
                    Logger.Error(exc, messageText);
                    // Any failure reading the schema or the data is rethrown as
                    // ReportViewerException, and nothing is bound.
                    throw new ReportViewerException(messageText, exc);
                }

                try
                {
                    // The data file is deleted after reading unless KeepDataFiles is exactly
                    // "true" or "1", or "-keep" is a command-line argument. A value of "True"
                    // therefore still deletes. Once the file is deleted, a later Prepare on the
                    // same folder finds no data and returns false.
                    string keepDataFiles = ConfigurationManager.AppSettings["KeepDataFiles"];
                    if (!(keepDataFiles == "true" || keepDataFiles == "1"))
                    {
                        string[] cmdLineArgs = Environment.GetCommandLineArgs();
                        if (!cmdLineArgs.Contains("-keep"))
                            File.Delete(dataFilePath); //data files are temporary!
                    }
                }
                catch (Exception exc)
                {
                    // A failed delete is only logged. Preparation goes on with the data already in
                    // memory.
                    Logger.Error(exc, "Exception deleting data file " + dataFilePath);
                }


                //custom report specific bindings
                ReportSpecificPrepare(ds);

                //bind the data
                Logger.Info("Setting data source");
                // ReportSpecificPrepare has already run, so its changes to ds, such as
                // LogoIncluded and LogoWidth, are part of what gets bound here.
                try
                {
                    _crReportDoc.SetDataSource(ds);
                }
                catch (Exception exc)
                {
                Logger.Error(exc, "Exception setting data source");
                throw new ReportViewerException("Exception setting data source", exc);
                }

                //recurrent loading of all subreports present in this report and assigning the data to them
                Logger.Info("Loading subreports");
                // The parent's DataSet is passed in only to decide visibility. Each subreport
                // reads its own XML from the same data folder.
                LoadSubreports(reportFolderPath, dataFolderPath, ds);
            }
            Logger.MethodExit();
            return true;
        }
        
        /// <summary>
        /// Example with ReportFileName "PatientReport.rpt": if checkForCustomReport is set and
        /// "PatientReportC.rpt" exists, that file wins even when isA4report is set. Otherwise
        /// isA4report gives "PatientReportA4.rpt", and if neither applies the plain name is used.
        /// </summary>
        protected virtual string GetReportFilePath(
            string reportFolderPath, 
            bool isA4report, 
            bool checkForCustomReport)
        {
            string filePath;
            if (checkForCustomReport)
            {
                string reportNameWithoutExtension = Path.GetFileNameWithoutExtension(ReportFileName);
                string fileName = reportNameWithoutExtension + "C" + Path.GetExtension(ReportFileName);
                filePath = Path.Combine(reportFolderPath, fileName);
                if (File.Exists(filePath))
                {
                    Logger.Info("Custom report file found '{0}'", filePath);
                    return filePath;
                }
            }

            // The A4 name is built by inserting "A4" before the extension; unlike the custom
            // variant, it is not checked for existence here.
            string reportFilePath = isA4report
                ? Path.GetFileNameWithoutExtension(ReportFileName) + "A4" + Path.GetExtension(ReportFileName)
                : ReportFileName;

            filePath = Path.Combine(reportFolderPath, reportFilePath);
            return filePath;
        }

        /// <summary>
        /// For each report to make specific bindings
        /// </summary>
        protected virtual void ReportSpecificPrepare(DataSet ds)
        {
        }

        /// <summary>
        /// The base returns page 1, the same value _pageToShow starts with.
        /// </summary>
        protected virtual int GetPageToShow(DataSet ds)
        {
            return 1;
        }

        /// <summary>
        /// Scales image received to the size of the placeholder already present in the report.
        /// Update the image width if needed (in ds)
        /// </summary>
        protected void ProcessLogo(DataSet ds)
        {
            Logger.MethodEntrance();

            const string logoIncludedStr = "LogoIncluded";
            const string logoWidthStr = "LogoWidth";
            
            Logger.Info("Rescale logo image and store image width");
            // Only row 0 of ReportData is used. The table must exist and hold at least one row, or
            // the indexers throw.
            using (DataTable repDataTable = ds.Tables["ReportData"])
            {
                DataRow dataRow = repDataTable.Rows[0];
                // A null LogoIncluded counts as false. A non-null value that is not a bool throws
                // on the cast.
                bool bLogoIncluded = !IsFieldNull(dataRow[logoIncludedStr]) && (bool)dataRow[logoIncludedStr];
                if (bLogoIncluded)
                {
                    //if logo picture information is missing or the file is missing -
                    //we need to report it; however let us still show the report WITHOUT THE LOGO
                    object tempObj = dataRow["LogoPath"];
                    string logoPath;
                    // Short-circuiting ensures logoPath is assigned before File.Exists reads it. A
                    // null, empty or missing path just turns the logo off.
                    if (IsFieldNull(tempObj) || string.IsNullOrEmpty(logoPath = tempObj.ToString()) || !File.Exists(logoPath))
                    {
                        bLogoIncluded = false;
                    }
                    else
                    {
                        //find the section of the report that contains the logo placeholder
                        Section firstSection = _crReportDoc.ReportDefinition.Areas[0].Sections[0];
                        // The placeholder is looked for only in the first section of the first
                        // area, and only when that section is the report header.
                        if (firstSection != null && firstSection.Kind == AreaSectionKind.ReportHeader)
                        {
                            //find the logo placeholder (picture object)
                            PictureObject placeHolder = null;
                            // The first picture object in that section is taken as the logo
                            // placeholder; any later pictures are ignored.
                            foreach (ReportObject ro in firstSection.ReportObjects)
                            {
                                if (ro.Kind != ReportObjectKind.PictureObject) //will be true for subreports as well
                                    continue;
                                placeHolder = ro as PictureObject;
                                break;
                            }

                            if (placeHolder != null)
                            {
                                int width = ScaleImageAndGetWidth(logoPath, placeHolder);
                                // The LogoWidth column is added when the schema lacks it. It
                                // receives the placeholder width after scaling, in report units.
                                if (!repDataTable.Columns.Contains(logoWidthStr))
                                    repDataTable.Columns.Add(logoWidthStr, typeof(int));
                                dataRow[logoWidthStr] = width;
                            }
                            else
                                bLogoIncluded = false;
                        }
                        else
                            bLogoIncluded = false;
                    }
                    // Every failure path ends here and stores false, so the report still renders,
                    // just without the logo.
                    if (!bLogoIncluded)
                        dataRow[logoIncludedStr] = false;
                }
            }
            Logger.MethodExit();
        }

        /// <summary>
        /// Scales signature to the signature placeholder size
        /// </summary>
        protected void ProcessSignature(DataSet ds)
        {
            Logger.MethodEntrance();

            const string signatureIncludedStr = "SignatureIncluded";
            const string signaturePathStr = "SignaturePath";
            const string signatureHolderName = "SignatureImage";
            
            Logger.Info("Rescale signature image");
            using (DataTable repDataTable = ds.Tables["ReportData"])
            {
                DataRow dataRow = repDataTable.Rows[0];
                // This follows the same rules as the logo: only row 0 is read, and a null flag
                // counts as false.
                bool bSignatureIncluded = !IsFieldNull(dataRow[signatureIncludedStr]) && (bool)dataRow[signatureIncludedStr];
                if (bSignatureIncluded)
                {
                    object tempObj = dataRow[signaturePathStr];
                    string signaturePath;
                    if (IsFieldNull(tempObj) || string.IsNullOrEmpty(signaturePath = tempObj.ToString()) || !File.Exists(signaturePath))
                    {
                        bSignatureIncluded = false;
                    }
                    else
                    {
                        try
                        {
                            // The signature placeholder is found by object name anywhere in the
                            // definition, not by position. A failed lookup throws, which the catch
                            // below turns into a log entry and a cleared flag.
                            ReportObject placeHolder = _crReportDoc.ReportDefinition.ReportObjects[signatureHolderName];
                            if (placeHolder != null && placeHolder.Kind == ReportObjectKind.PictureObject)
                            {
                                PictureObject picPlaceHolder = placeHolder as PictureObject;
                                // The returned width is not needed here; only resizing the
                                // placeholder matters.
                                ScaleImageAndGetWidth(signaturePath, picPlaceHolder);
                            }
                            else
                                bSignatureIncluded = false;
                        }
                        catch (Exception)
                        {
                            string message = string.Format("Signature placeholder not found in report RPT (by Object Name '{0}'). Cannot put the signature", signatureHolderName);
                            Logger.Error(message);

                            bSignatureIncluded = false;
                        }
                    }
                    // Any failure clears SignatureIncluded, so the report renders without the
                    // signature instead of failing.
                    if (!bSignatureIncluded)
                        dataRow[signatureIncludedStr] = false;
                }
            }
            Logger.MethodExit();
        }

        /// <summary>
        /// Only the image's aspect ratio is used, so the units of PhysicalDimension cancel out. The
        /// placeholder is shrunk in one dimension to match that ratio and is never enlarged.
        /// </summary>
        private int ScaleImageAndGetWidth(string imagePath, PictureObject placeHolder)
        {
            float horRes, vertRes; //image resolutions (horizontal and vertical) in pixels

            // The file is opened read-only and closed before the placeholder is changed. Only the
            // header dimensions are read; image data is not validated.
            using (FileStream stream = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
            {
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream, false, false))
                {
                    horRes = image.PhysicalDimension.Width;
                    vertRes = image.PhysicalDimension.Height;
                }
            }
            
            //image resolution ratio
            float xyRatio = horRes / vertRes;

            //placeholder size in CrReport metrics
            float phWidth = placeHolder.Width;
            float phHeight = placeHolder.Height;

            placeHolder.ObjectFormat.EnableCanGrow = true;

            // Example: a 400x100 image has ratio 4. A 2000x1000 placeholder has ratio 2, which is
            // less than 4, so its height becomes 2000/4 = 500.
            if (phWidth / phHeight < xyRatio)
            {
                placeHolder.Height = (int)(phWidth / xyRatio);
            }
            else if (phWidth / phHeight > xyRatio)
            {
                placeHolder.Width = (int)(placeHolder.Height * xyRatio);
            }

            // The placeholder always ends with can-grow turned off, whatever its setting was
            // before.
            placeHolder.ObjectFormat.EnableCanGrow = false;

            // Returns the width after any change. In the first branch this is the original width;
            // in the second it is the reduced width.
            return placeHolder.Width;
        }

        /// <summary>
        /// Maps the export type to a Crystal format and file extension, then writes into
        /// _dataFolderPath. Example: PDF with reportName "SLEEP_CLOUD" and specialExport false
        /// gives "report.pdf"; with specialExport true it gives "SLEEP_CLOUD.pdf".
        /// </summary>
        public virtual string Export(ExportType exportType, string reportName, bool specialExport = false)
        {
            const string pdfExtension = "pdf";
            const string rptExtension = "rpt";
            const string rtfExtension = "rtf";
            const string xlsExtension = "xls";
            const string htmlExtension = "htm";

            //select format
            ExportFormatType formatType;
            string extension;
            switch (exportType)
            {
                case ExportType.PDF:
                    formatType = ExportFormatType.PortableDocFormat;
                    extension = pdfExtension;
                    break;
                case ExportType.RPT:
                    formatType = ExportFormatType.CrystalReport;
                    extension = rptExtension;
                    break;
                case ExportType.RTF:
                    formatType = ExportFormatType.RichText;
                    extension = rtfExtension;
                    break;
                // Plain RTF and editable RTF share the .rtf extension, so both exports of one
                // report resolve to the same path.
                case ExportType.EditableRTF:
                    formatType = ExportFormatType.EditableRTF;
                    extension = rtfExtension;
                    break;
                case ExportType.Excel:
                    formatType = ExportFormatType.Excel;
                    extension = xlsExtension;
                    break;
                case ExportType.HTML:
                    formatType = ExportFormatType.HTML40;
                    extension = htmlExtension;
                    break;
                // Any export type not listed falls back to PDF.
                default:
                    formatType = ExportFormatType.PortableDocFormat; //PDF by default
                    extension = pdfExtension;
                    break;
            }

            string exportFileName;

            if (specialExport)
                exportFileName = reportName;
            else
                exportFileName = GetExportFileName(reportName);
            exportFileName = exportFileName + "." + extension;
            
            string filePath = Path.Combine(_dataFolderPath, exportFileName);
            _crReportDoc.ExportToDisk(formatType, filePath);
            
            //return the resulting file path string
            return filePath;
        }

        /// <summary>
        /// Ignores the report name except to pick "report" for cloud reports and "sleep" for all
        /// others.
        /// </summary>
        protected virtual string GetExportFileName(string reportName)
        {
            return IsCloudReport(reportName) ? "report" : "sleep";
        }

        /// <summary>
        /// Both checks are case-sensitive, so "sleep_cloud" is not a cloud report. A null name
        /// throws.
        /// </summary>
        public static bool IsCloudReport(string reportName)
        {
            return reportName.Equals("SLEEP_CLOUD") || HasCloudSuffix(reportName);
        }

        public static bool HasCloudSuffix(string reportName)
        {
            return reportName.EndsWith("_CLOUD");
        }

        /// <summary>
        /// Builds the patient ID, or "sleep" when it is null, followed by "_" and the DateTested
        /// value as twelve digits (year, month, day, hour, minute). The date part is added only
        /// when the column exists and holds a DateTime. A missing PatientID column throws, because
        /// it is not checked with Contains.
        /// </summary>
        protected virtual string GetReportTitle(DataSet ds)
        {
            Logger.MethodEntrance();

            const string patientIdTag = "PatientID";
            const string dateTestedTag = "DateTested";

            string retVal = "";
            using (DataTable repDataTable = ds.Tables["ReportData"])
            {
                DataRow repDataRow = repDataTable.Rows[0];
                retVal = IsFieldNull(repDataRow[patientIdTag]) ? "sleep" : repDataRow[patientIdTag].ToString();
                if (repDataRow.Table.Columns.Contains(dateTestedTag) && !IsFieldNull(repDataRow[dateTestedTag]) &&
                    repDataRow[dateTestedTag] is DateTime)
                {
                    DateTime datetime = (DateTime)repDataRow[dateTestedTag];
                    retVal += "_" + datetime.ToString("yyyyMMddHHmm");
                }
            }

            Logger.MethodExit();
            return retVal;
        }

        /// <summary>
        /// Logs and reports an empty path and a missing file separately. On success the message is
        /// empty.
        /// </summary>
        protected bool CheckFileArgument(string filePath, string argumentName, out string message)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                message = string.Format("{0} file name is empty", argumentName);
                Logger.Error(message);
                return false;
            }

            if (!File.Exists(filePath))
            {
                message = string.Format("{0} file is missing: '{1}'", argumentName,
                    filePath);
                Logger.Error(message);
                return false;
            }

            message = string.Empty;
            return true;
        }

        /// <summary>
        /// Detects subreports in this report and loads them into this report's
        /// Report object instance
        /// </summary>
        private ReportViewerException LoadSubreports(string reportFolderPath, string dataFolderPath, DataSet ds)
        {
            //for each section in the report
            CrystalDecisions.CrystalReports.Engine.Sections sections = _crReportDoc.ReportDefinition.Sections;
            // Walks every object in every section and acts only on subreport objects. Each
            // subreport is handled on its own, so one failure does not stop the rest.
            foreach (CrystalDecisions.CrystalReports.Engine.Section section in sections)
            {
                CrystalDecisions.CrystalReports.Engine.ReportObjects reportObjs = section.ReportObjects;
                foreach (CrystalDecisions.CrystalReports.Engine.ReportObject reportObject in reportObjs)
                {
                    if (reportObject.Kind != ReportObjectKind.SubreportObject)
                        continue;

                    CrystalDecisions.CrystalReports.Engine.SubreportObject subReport = reportObject as CrystalDecisions.CrystalReports.Engine.SubreportObject;

                    string subReportName = subReport.SubreportName;

                    //open the subreport (also a report)
                    ReportDocument crSubReportDoc = subReport.OpenSubreport(subReportName);

                    // A null result means no Report class matches the subreport name. The
                    // subreport is logged as an error and skipped.
                    Report report = ReportFactory.GetReport(subReportName, crSubReportDoc);

                    if (report == null)
                    {
                        string message = string.Format("Could not find report definition for subreport '{0}'", subReportName);
                        Logger.Error(message);
                        continue;
                    }

                    // Visibility is decided from the parent's DataSet, for example the parent's
                    // ReportData.ShowOxiHistograms. This happens before the subreport's own files
                    // are touched.
                    if (!report.ShouldBeShown(ds))
                    {
                        string message = string.Format("Subreport '{0}' is intentionally skipped", subReportName);
                        Logger.Info(message);
                        continue;
                    }

                    try
                    {
                        // A subreport is prepared without the A4 or custom variants, and it goes
                        // through the same Prepare, so nested subreports load recursively. Only
                        // ReportViewerException is caught; other exception types propagate to the
                        // caller.
                        if (!report.Prepare(reportFolderPath, dataFolderPath, false))
                        {
                            string message = string.Format("Error loading subreport '{0}'", subReportName);
                            Logger.Error(message);
                            continue;
                        }
                    }
                    catch (ReportViewerException exc)
                    {
                        string message = string.Format("Exception loading subreport '{0}'", subReportName);
                        Logger.Error(exc, message);
                        continue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false when the column is missing, the value is null, the column type is neither
        /// Boolean nor String, or the text does not parse. Example: "True" or " false " parse, but
        /// "1" gives false. A missing table makes the lookup null, and a column that exists with
        /// zero rows throws.
        /// </summary>
        protected bool GetBooleanValue(DataSet ds, string tableName, string paramName)
        {
            bool flag = false;
            using (DataTable dt = ds.Tables[tableName])
            {
                if (dt.Columns.Contains(paramName))
                {
                    DataRow row = dt.Rows[0];
                    if (!IsFieldNull(row[paramName]))
                    {
                        if (dt.Columns[paramName].DataType == Type.GetType("System.Boolean"))
                            flag = (bool)row[paramName];
                        else
                            if (dt.Columns[paramName].DataType == Type.GetType("System.String"))
                            {
                                bool boolValue;
                                if (Boolean.TryParse((string)row[paramName], out boolValue))
                                    flag = boolValue;
                            }
                    }
                }
            }

            return flag;
        }

        protected static bool IsFieldNull(object field)
        {
            // Treats DBNull and a plain null the same, so callers can test DataRow values with a
            // single check.
            return DBNull.Value == field || field == null;
        }
    }
}
