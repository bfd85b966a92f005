/*
 * Lists the file formats a report can be exported to.
 */
namespace ZzzPatReportViewer {

   public enum ExportType {
      PDF,
      RPT,
      RTF,
      EditableRTF,
      HTML,
      Excel
   }

}
