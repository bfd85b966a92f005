// Stand-in for the report engine's shared types: the engine cannot be had here, so this plain
// library holds only the members that the report viewer calls.
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// The formats that ReportDocument.ExportToDisk writes.
    /// </summary>
    public enum ExportFormatType
    {
        CrystalReport,
        RichText,
        EditableRTF,
        PortableDocFormat,
        Excel,
        HTML40
    }

    /// <summary>
    /// The kinds of section that a template holds.
    /// </summary>
    public enum AreaSectionKind
    {
        ReportHeader,
        Detail
    }

    /// <summary>
    /// The kinds of object that a section holds.
    /// </summary>
    public enum ReportObjectKind
    {
        PictureObject,
        SubreportObject
    }

    /// <summary>
    /// Asks the format engine about the pages of the whole report.
    /// </summary>
    public class ReportPageRequestContext
    {
    }
}
