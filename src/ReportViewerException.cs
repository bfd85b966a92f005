/*
 * Exception type for this program. It has the four usual constructors, including the protected
 * serialization constructor that goes with the [Serializable] attribute.
 */
using System;
using System.Runtime.Serialization;

namespace ZzzPatReportViewer
{
    [Serializable]
    class ReportViewerException : Exception
    {
        public ReportViewerException()
        {
        }

        public ReportViewerException(string message)
            : base(message)
        {
        }

        protected ReportViewerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ReportViewerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
