// Stand-in for the report engine's document, loader and renderer: the engine cannot be had here,
// so this plain library holds only the members that the report viewer calls.
//
// Templates are plain XML in this stand-in's own format:
//   <Report Title="..." RevisionNumber="...">
//     <Section Kind="ReportHeader|Detail">
//       <PictureObject Name="..." Width="..." Height="..."/>
//       <SubreportObject Name="..." SubreportName="...">
//         <Section Kind="Detail"/>  (the subreport's own definition)
//       </SubreportObject>
//     </Section>
//   </Report>
// A saved report (ExportFormatType.CrystalReport) is the same template with an Author attribute
// and, in each document that has data bound, a Data element holding that data with its schema.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// The title, author and revision of a report.
    /// </summary>
    public class SummaryInfo
    {
        public string ReportTitle { get; set; }

        public string ReportAuthor { get; set; }

        public string RevisionNumber { get; internal set; }
    }

    /// <summary>
    /// Counts the pages of a document.
    /// </summary>
    public class FormatEngine
    {
        readonly ReportDocument _document;

        internal FormatEngine(ReportDocument document)
        {
            _document = document;
        }

        public int GetLastPageNumber(ReportPageRequestContext context)
        {
            return _document.GetPages().Count;
        }
    }

    /// <summary>
    /// A report or subreport: its definition, its summary and the data bound to it. Its pages are
    /// the main document's page, then one page for each subreport that has data bound.
    /// </summary>
    public class ReportDocument : IDisposable
    {
        DataSet _data;

        public ReportDocument()
            : this(false)
        {
        }

        internal ReportDocument(bool isSubreport)
        {
            IsSubreport = isSubreport;
            SummaryInfo = new SummaryInfo();
            ReportDefinition = new ReportDefinition();
            FormatEngine = new FormatEngine(this);
        }

        public bool IsSubreport { get; private set; }

        public SummaryInfo SummaryInfo { get; private set; }

        public ReportDefinition ReportDefinition { get; private set; }

        public FormatEngine FormatEngine { get; private set; }

        /// <summary>
        /// Reads a template or a saved report.
        /// </summary>
        public void Load(string path)
        {
            XElement root = XElement.Load(path);
            SummaryInfo.ReportTitle = (string)root.Attribute("Title");
            SummaryInfo.RevisionNumber = (string)root.Attribute("RevisionNumber");
            SummaryInfo.ReportAuthor = (string)root.Attribute("Author");
            ReportDefinition = new ReportDefinition();
            Read(root);
        }

        /// <summary>
        /// Keeps a copy of the data, so that the caller may dispose its own.
        /// </summary>
        public void SetDataSource(DataSet dataSet)
        {
            _data = dataSet.Copy();
        }

        /// <summary>
        /// Writes a saved report for CrystalReport, and the pages' plain text for every other
        /// format.
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (formatType == ExportFormatType.CrystalReport)
            {
                XElement root = new XElement("Report",
                    new XAttribute("Title", SummaryInfo.ReportTitle ?? ""),
                    new XAttribute("RevisionNumber", SummaryInfo.RevisionNumber ?? ""),
                    new XAttribute("Author", SummaryInfo.ReportAuthor ?? ""));
                Write(root);
                root.Save(fileName);
                return;
            }

            List<string> pages = GetPages();
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                text.AppendFormat("Page {0} of {1}", i + 1, pages.Count).AppendLine().Append(pages[i]).AppendLine();
            File.WriteAllText(fileName, text.ToString());
        }

        public void Close()
        {
            _data = null;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The text of each page: first the title, the author, each picture with its size and each
        /// bound table with its rows; then one page for each subreport with data bound.
        /// </summary>
        internal List<string> GetPages()
        {
            StringBuilder first = new StringBuilder();
            first.AppendLine(SummaryInfo.ReportTitle).AppendLine("Author: " + SummaryInfo.ReportAuthor);
            foreach (PictureObject picture in ReportDefinition.ReportObjects.OfType<PictureObject>())
                first.AppendFormat("Picture {0}: {1} x {2}", picture.Name, picture.Width, picture.Height).AppendLine();
            AppendData(first, _data);

            List<string> pages = new List<string> { first.ToString() };
            foreach (SubreportObject subreport in ReportDefinition.ReportObjects.OfType<SubreportObject>())
            {
                if (subreport.Subreport._data == null)
                    continue;
                StringBuilder page = new StringBuilder("Subreport: " + subreport.SubreportName + Environment.NewLine);
                AppendData(page, subreport.Subreport._data);
                pages.Add(page.ToString());
            }
            return pages;
        }

        static void AppendData(StringBuilder text, DataSet data)
        {
            if (data == null)
                return;
            foreach (DataTable table in data.Tables)
            {
                text.AppendLine("[" + table.TableName + "]");
                foreach (DataRow row in table.Rows)
                    text.AppendLine(string.Join("; ", table.Columns.Cast<DataColumn>().Select(c =>
                        c.ColumnName + "=" + Convert.ToString(row[c], CultureInfo.InvariantCulture))));
            }
        }

        void Read(XElement element)
        {
            foreach (XElement sectionElement in element.Elements("Section"))
            {
                Section section = new Section((AreaSectionKind)Enum.Parse(typeof(AreaSectionKind), (string)sectionElement.Attribute("Kind")));
                foreach (XElement objectElement in sectionElement.Elements())
                {
                    string name = (string)objectElement.Attribute("Name");
                    ReportObject reportObject;
                    if (objectElement.Name == "SubreportObject")
                    {
                        SubreportObject subreport = new SubreportObject(name, (string)objectElement.Attribute("SubreportName"), this);
                        subreport.Subreport.Read(objectElement);
                        reportObject = subreport;
                    }
                    else
                        reportObject = new PictureObject(name);
                    reportObject.Width = (int?)objectElement.Attribute("Width") ?? 0;
                    reportObject.Height = (int?)objectElement.Attribute("Height") ?? 0;
                    section.ReportObjects.Add(reportObject);
                }
                ReportDefinition.Sections.Add(section);
            }

            XElement dataElement = element.Element("Data");
            if (dataElement != null)
            {
                _data = new DataSet();
                _data.ReadXml(dataElement.Elements().First().CreateReader(), XmlReadMode.ReadSchema);
            }
        }

        void Write(XElement element)
        {
            foreach (Section section in ReportDefinition.Sections)
            {
                XElement sectionElement = new XElement("Section", new XAttribute("Kind", section.Kind));
                foreach (ReportObject reportObject in section.ReportObjects)
                {
                    XElement objectElement = new XElement(reportObject.Kind.ToString(),
                        new XAttribute("Name", reportObject.Name ?? ""),
                        new XAttribute("Width", reportObject.Width),
                        new XAttribute("Height", reportObject.Height));
                    SubreportObject subreport = reportObject as SubreportObject;
                    if (subreport != null)
                    {
                        objectElement.Add(new XAttribute("SubreportName", subreport.SubreportName));
                        subreport.Subreport.Write(objectElement);
                    }
                    sectionElement.Add(objectElement);
                }
                element.Add(sectionElement);
            }

            if (_data != null)
            {
                StringWriter data = new StringWriter();
                _data.WriteXml(data, XmlWriteMode.WriteSchema);
                element.Add(new XElement("Data", XElement.Parse(data.ToString())));
            }
        }
    }
}
