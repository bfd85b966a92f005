/*
 * Defines six histogram subreports that share one layout and schema and differ only in their data
 * file. The abstract OxiHistogram supplies OxiHistogram.rpt, OxiHistogram.xsd and one visibility
 * flag. Each numbered subclass, from 1 to 6, points DataFileName at its own OxiHistogramN.xml.
 * Because they share ShouldBeShown, the single ShowOxiHistograms value in the parent data turns
 * all six on or off together.
 */
using System.Data;

namespace ZzzPatReportViewer.Reports
{
    /// <summary>
    /// Its file name is the same as the base default. The explicit override keeps all six classes
    /// in the same pattern.
    /// </summary>
    class OxiHistogram1 : OxiHistogram
    {
        public OxiHistogram1(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram1.xml"; }
        }
    }

    class OxiHistogram2 : OxiHistogram
    {
        public OxiHistogram2(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram2.xml"; }
        }
    }

    class OxiHistogram3 : OxiHistogram
    {
        public OxiHistogram3(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram3.xml"; }
        }
    }

    class OxiHistogram4 : OxiHistogram
    {
        public OxiHistogram4(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram4.xml"; }
        }
    }

    class OxiHistogram5 : OxiHistogram
    {
        public OxiHistogram5(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram5.xml"; }
        }
    }

    class OxiHistogram6 : OxiHistogram
    {
        public OxiHistogram6(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        protected override string DataFileName
        {
            get { return "OxiHistogram6.xml"; }
        }
    }

    /// <summary>
    /// Every member except DataFileName is common to all six histograms. A new histogram only needs
    /// a subclass that names its own XML file.
    /// </summary>
    abstract class OxiHistogram : Report
    {
        public OxiHistogram(CrystalDecisions.CrystalReports.Engine.ReportDocument crReportDoc)
            : base(crReportDoc)
        {
        }
        public override string ReportFileName
        {
            get { return "OxiHistogram.rpt"; }
        }

        protected override string SchemaFileName
        {
            get { return "OxiHistogram.xsd"; }
        }

        /// <summary>
        /// This is the fallback data file. Each concrete subclass shown here replaces it.
        /// </summary>
        protected override string DataFileName
        {
            get { return "OxiHistogram1.xml"; }
        }

        protected override bool ShouldBeShown(DataSet ds)
        {
            // When this flag is false or missing in the parent's ReportData, all six histogram
            // subreports are skipped without reading their XML files.
            return GetBooleanValue(ds, "ReportData", "ShowOxiHistograms");
        }
    }
}
