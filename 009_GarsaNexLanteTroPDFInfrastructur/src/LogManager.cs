/*
 * Records messages and exceptions in an ErrorLog.log file in the application config's folder, and
 * can also show them in a WPF message box. Both WriteMessage overloads first reset the current
 * document's busy flag. They then append under a shared lock through LogWrite, which opens the
 * file for appending and passes the writer to Log to format a timestamped entry. The exception
 * overload builds its text from the innermost exception's message, the outer stack trace and any
 * loader exceptions. Errors while opening or writing the file are ignored.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Windows;
using System.Reflection;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public static class LogManager
    {
        /// <summary>
        /// Shared lock object for both overloads, so appends from different threads in this process
        /// run one at a time on the log file.
        /// </summary>
        static object _mutex = new object();
        /// <summary>
        /// Caption for every message box shown here.
        /// </summary>
        static string sSource = Messages.LanteTro_Validator;

		/// <summary>
		/// Write message to global log file and show messagei in UI if need;
		/// </summary>
		/// <param name="message">Message</param>
		/// <param name="type">Error type</param>
		/// <param name="showMessage">Is show  message in UI</param>
        public static void WriteMessage(string message, EventLogEntryType type, bool showMessage = false,bool logEvent = true)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Begin");
            // A reported message also clears the current document's busy flag, if a document
            // exists.
            if (DocumentFactory.GetDocument()!=null)
            {
                DocumentFactory.GetDocument().IsBussy = false;
            }

            lock (_mutex)
            {
                LogWrite(message);
            }

            if (showMessage)
            {
                MessageBoxImage image = MessageBoxImage.None;

                // Audit entry types and any other value map to no icon.
                switch (type)
                {
                    case EventLogEntryType.Error:
                        image = MessageBoxImage.Error;
                        break;
                    case EventLogEntryType.Information:
                        image = MessageBoxImage.Information;
                        break;
                    case EventLogEntryType.Warning:
                        image = MessageBoxImage.Warning;
                        break;
                    case EventLogEntryType.FailureAudit:
                    case EventLogEntryType.SuccessAudit:
                    default:
                        image = MessageBoxImage.None;
                        break;



                }

                // Any exception from showing the box is ignored, so the call still logs its
                // finish.
                try
                {
                    MessageBox.Show(message, sSource, MessageBoxButton.OK, image);
                }
                catch {}

            }
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Finish");   
        }  

	    /// <summary>
		/// Write message to log and show message if need
		/// </summary>
		/// <param name="ex">Exception</param>
		/// <param name="showMessage">Is show  message in UI</param>

        public static void WriteMessage(Exception ex, bool showMessage = false)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Begin");
            if (DocumentFactory.GetDocument() != null)
            {
                DocumentFactory.GetDocument().IsBussy = false;
            }
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Message");
            // The user-facing message comes from the end of the InnerException chain. The stack
            // trace is the outer exception's, so a wrapper around an IOException logs the
            // IOException text with the wrapper's trace.
            string message = getInnerExpession(ex).Message;
            sb.AppendLine(message);
            sb.AppendLine("StackTrace");
            sb.AppendLine(ex.StackTrace);
            // Type-load failures hide their causes in LoaderExceptions. Each cause gets its own
            // block, with the fusion log added for a FileNotFoundException when one is present.
            if (ex is ReflectionTypeLoadException)
            {
                foreach (Exception exSub in (ex as ReflectionTypeLoadException).LoaderExceptions)
                {
                    sb.AppendLine(exSub.Message);
                    if (exSub is FileNotFoundException)
                    {
                        FileNotFoundException exFileNotFound = exSub as FileNotFoundException;
                        if (!string.IsNullOrEmpty(exFileNotFound.FusionLog))
                        {
                            sb.AppendLine("Fusion Log:");
                            sb.AppendLine(exFileNotFound.FusionLog);
                        }
                    }
                    sb.AppendLine();
                }
            }
            string sExceptionMessage = sb.ToString();

            // Log text is capped at 30000 characters; a 45000-character report keeps only its
            // first 30000.
            if (sExceptionMessage.Length > 30000)
            {
                sExceptionMessage = sExceptionMessage.Substring(0, 30000);
            }
            lock (_mutex)
            {
                LogWrite(sExceptionMessage);
            }

            if (showMessage)
            {

                // Only the innermost message is shown; the stack trace goes only to the file.
                // Unlike the other overload, this call is not guarded.
                MessageBox.Show(message, sSource, MessageBoxButton.OK, MessageBoxImage.Error);

            }
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Finish");   
        }

        /// <summary>
        /// Trace inner expession when errors is raised
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Inner exception</returns>
        private static Exception getInnerExpession(Exception ex)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Begin");
            // Recurses along InnerException until an exception has none; the recursion depth
            // equals the length of the chain.
            if (ex.InnerException == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Finish");
                return ex;
            }

            Exception innerException = getInnerExpession(ex.InnerException);
            ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Finish");   
            return innerException;
        }

        /// <summary>
        /// Write message to log.
        /// </summary>
        /// <param name="logMessage">Log message</param>
        private static void LogWrite(string logMessage)
        {
            // The file sits beside the config file named by CheckerAppConfig.ConfigPath. This line
            // runs outside the try, so a failure to build the path reaches the caller.
            string sLogFile = Path.Combine(Path.GetDirectoryName(CheckerAppConfig.ConfigPath), "ErrorLog.log");

            try
            {
                // File.AppendText creates the file if it is missing, and the using block closes it
                // after each entry, so nothing stays open between calls.
                using (StreamWriter w = File.AppendText(sLogFile))
                {
                    Log(logMessage, w);
                }
            }
            catch{}
        }

        /// <summary>
        /// Save message to text file.
        /// </summary>
        /// <param name="logMessage">Log message</param>
        /// <param name="txtWriter">StreamWriter</param>
        private static void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // Each entry starts on a fresh line with "Log Entry :" and the local long time and
                // date. Two colon-prefixed lines carry the message, and a dashed separator closes
                // the entry.
                txtWriter.Write("\r\nLog Entry : ");
                txtWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                    DateTime.Now.ToLongDateString());

                txtWriter.WriteLine("  :");
                txtWriter.WriteLine("  :{0}", logMessage);
                txtWriter.WriteLine("-------------------------------");
            }
            catch { }
        }
    }
}
