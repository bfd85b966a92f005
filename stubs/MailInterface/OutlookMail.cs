// Stand-in for the Outlook mail interface: Outlook is a host program that this machine lacks.
// CreateMail does the work in plain form and writes the new mail as a draft file.
using System;
using System.IO;
using System.Text;

namespace MailInterface
{
    /// <summary>
    /// A new mail with a subject and attachments, written as a draft into the folder OutlookDrafts
    /// under the system temp folder.
    /// </summary>
    public class OutlookMail
    {
        public string MailSubject { get; set; }

        public string[] AttachmentPaths { get; set; }

        /// <summary>
        /// Writes the draft "&lt;subject&gt;.eml" with a Subject line and one Attachment line for
        /// each path.
        /// </summary>
        public void CreateMail()
        {
            string folder = Path.Combine(Path.GetTempPath(), "OutlookDrafts");
            Directory.CreateDirectory(folder);

            StringBuilder draft = new StringBuilder();
            draft.AppendLine("Subject: " + MailSubject);
            foreach (string path in AttachmentPaths ?? new string[0])
                draft.AppendLine("Attachment: " + path);

            string draftPath = Path.Combine(folder, MailSubject + ".eml");
            File.WriteAllText(draftPath, draft.ToString());
        }
    }
}
