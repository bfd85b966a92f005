/*
 * Writes timestamped lines, tagged with a severity and the calling method, to a log file shared by
 * concurrent instances, through System.Diagnostics.Trace. The first call to any logging method
 * creates the singleton through Instance. That step reads LoggingLevel, rotates an oversized file,
 * opens the append stream, adds a trace listener and creates a machine-wide mutex; later calls
 * reuse these. Log drops messages below the configured severity, then holds the mutex while it
 * seeks to the end and writes. When there is no valid level, nothing is opened and every message
 * is dropped.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace ZzzPatReportViewer
{
    class Logger
    {
        /// <summary>
        /// The numeric order drives the filter in Log: a message is kept when its severity is at or
        /// above _logLevel. None, at Int32.MaxValue, therefore drops all three kinds.
        /// </summary>
        private enum Severity
        {
            Info = 1,
            Warning = 2,
            Error = 3,
            None = Int32.MaxValue
        }

        private const string LogFileName = "ZzzPatReportViewerLog.log";
        private const int MaxLogFileLength = 5000000; // 5 MB
        private const int MethodNameMaxLength = 50;
        private const int SeverityMaxLength = 8;

        /// <summary>
        /// Stays None until Init reads the configuration, and is forced back to None if the mutex
        /// cannot be created.
        /// </summary>
        static Severity _logLevel = Severity.None;
        static Logger _instance;
        static Mutex WriteMutex;
        static FileStream LogStream;

        private Logger()
        {
        }

        /// <summary>
        /// _instance is assigned before Init runs, so Init runs only on the first access, even when
        /// it turns logging off.
        /// </summary>
        public static Logger Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Logger();

                    if (Init())
                    {
                        try
                        {
                            InitMutex();
                        }
                        catch(Exception)
                        {
                            // With the level at None, Log returns before it would touch the mutex
                            // that failed to be created.
                            _logLevel = Severity.None;
                        }
                    }
                }

                return _instance;

            }
        }

        private static bool Init()
        {
            string strLogLevel = ConfigurationManager.AppSettings["LoggingLevel"];

            int level;
            // Example: LoggingLevel 2 maps to Warning, so warnings and errors are written and info
            // lines are dropped. A missing or unknown value gives None.
            _logLevel = Int32.TryParse(strLogLevel, out level) ? GetSeverity(level) : Severity.None;

            if (_logLevel == Severity.None)
                return false;

            // backup and create the new log file, if it exceeds the maximum size
            var assemblyFullFilename = Assembly.GetExecutingAssembly().Location;
            var directoryName = Directory.GetParent(assemblyFullFilename);
            // When the assembly sits in a folder named bin, in any letter case, the log goes to
            // that folder's parent; otherwise it goes beside the assembly.
            var parentDirectoryName = directoryName.Name.Equals("BIN", StringComparison.InvariantCultureIgnoreCase) ? directoryName.Parent.FullName : directoryName.FullName;

            var logFile = Path.Combine(parentDirectoryName, LogFileName);
            FileInfo fi = new FileInfo(logFile);
            // Only one backup is kept. A file over 5,000,000 bytes becomes
            // ZzzPatReportViewerLog1.log, replacing any earlier backup. If the move fails, the
            // error is ignored and the current file keeps growing.
            if (fi.Exists && fi.Length > MaxLogFileLength)
            {
                var rotatedLogFileName = Path.GetFileNameWithoutExtension(logFile) + "1" + Path.GetExtension(logFile);
                var rotatedLogFile = Path.Combine(parentDirectoryName, rotatedLogFileName);
                try
                {
                    if (File.Exists(rotatedLogFile))
                        File.Delete(rotatedLogFile);

                    File.Move(logFile, rotatedLogFile);
                }
                catch (Exception) { }
            }

            // configure the trace listener to output to the log file
            LogStream = new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            // The stream allows shared read and write, so several processes can append to one
            // file; Log moves it to the file's end before each line, since another process may
            // have written there. AutoFlush puts each line on disk straight away.
            var multiProcLogListener = new TextWriterTraceListener(LogStream);

            // The listener joins the process-wide Trace.Listeners, so any other Trace output in
            // the process also lands in this file.
            Trace.Listeners.Add(multiProcLogListener);
            Trace.AutoFlush = true;

            return true;
        }

        private static void InitMutex()
        {
            // Get the assembly information
            Assembly assm = Assembly.GetExecutingAssembly();
            string mutexname = "Global\\" + assm.ManifestModule.ModuleVersionId.ToString();
            // A Global named mutex, named after this build of the program, is shared across
            // processes and sessions, so writes from concurrent instances do not interleave.
            WriteMutex = new Mutex(false, mutexname);
        }

        public static void Info(string message, params object[] args)
        {
            // The message is always passed through string.Format, so literal braces must be
            // doubled even when there are no args.
            Instance.Log(string.Format(message, args), Severity.Info);
        }

        public static void Warning(string message, params object[] args)
        {
            Instance.Log(string.Format(message, args), Severity.Warning);
        }

        public static void Error(string message, params object[] args)
        {
            Error(null, message, args);
        }

        /// <summary>
        /// With an exception, the line is the formatted message, a colon, then ex.ToString(). An
        /// empty message leaves only the exception text.
        /// </summary>
        public static void Error(Exception ex, string message, params object[] args)
        {
            string msg = string.Empty;

            if (ex == null)
                msg = string.Format(message, args);
            else
            {
                msg = string.IsNullOrEmpty(message) ? "" : String.Format(message, args) + ": ";
                msg += ex.ToString();
            }

            Instance.Log(msg, Severity.Error);
        }

        void Log(string message, Severity severity)
        {
            if (severity < _logLevel)
                return;

            // Columns are the local time, the severity padded to 8, the caller padded to 50 and
            // the message. PadRight never shortens longer caller names.
            string messageToLog = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}  " + 
                                  $"{severity.ToString().PadRight(SeverityMaxLength)}  " + 
                                  $"{GetCaller().PadRight(MethodNameMaxLength)}  " + 
                                  $"{message}";

            // Waits at most 10 seconds for other writers. On timeout the line is silently dropped.
            if (WriteMutex.WaitOne(10 * 1000))
            {
                try
                {
                    LogStream.Seek(0, SeekOrigin.End);
                    Trace.WriteLine(messageToLog);
                }
                finally
                {
                    WriteMutex.ReleaseMutex();
                }
            }
        }

        public static void MethodEntrance()
        {
            Logger.Info("Method Entrance");
        }

        public static void MethodExit()
        {
            Logger.Info("Method Exit");
        }

        /// <summary>
        /// Walks the stack from the frame above itself, recording each method as Type.Method, and
        /// stops at the first frame not declared in Logger. Example: Form1.PrepareReportForm calls
        /// MethodEntrance, which calls Info, Log and GetCaller. The frames for Log, Info and
        /// MethodEntrance are skipped, giving ZzzPatReportViewer.Form1.PrepareReportForm. If the
        /// stack runs out first, the last name seen is returned.
        /// </summary>
        static string GetCaller(int framesToSkip = 0)
        {
            string name = string.Empty;

            for (int i = 1; ; i++)
            {
                var frame = new System.Diagnostics.StackFrame(i);
                var method = frame.GetMethod();
                if (method == null)
                {
                    break;
                }
                var type = method.DeclaringType;
                if (type == null)
                {
                    break;
                }

                name = string.Format("{0}.{1}", type.FullName, method.Name);

                var thisType = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
                if (type != thisType)
                {
                    if (--framesToSkip < 0)
                    {
                        break;
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// The configured number runs the opposite way to Severity: 1 logs errors only, while 3
        /// logs everything from Info up.
        /// </summary>
        static Severity GetSeverity(int logLevel)
        {
            switch (logLevel)
            {
                case 1:
                    return Severity.Error;

                case 2:
                    return Severity.Warning;

                case 3:
                    return Severity.Info;

                default:
                    return Severity.None;
            }
        }
    }
}
