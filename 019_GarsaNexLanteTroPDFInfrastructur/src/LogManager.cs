/*
 * Records messages and exceptions by appending timestamped entries to ErrorLog.log, in the
 * directory of AppConfig.ConfigPath, and can also show them in a WPF message box. Both
 * WriteMessage overloads first clear the IsBussy flag of the current document, then write under a
 * shared lock, so entries from concurrent threads of this process do not interleave. The exception
 * overload builds a report from the innermost exception's message and the outer stack trace, adds
 * loader details for type-load failures, and caps the report at 30000 characters. Failures while
 * opening or writing the log file are swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public static class LogManager
    {
        /// <summary>
        /// Lock object shared by both WriteMessage overloads around the file write.
        /// </summary>
        static object _mutex = new object();
        /// <summary>
        /// Caption used for every message box shown here, read from the resources.
        /// </summary>
        static string sSource = SataLiteResources.Messages.CommonLook_Global_Access;

        public static void WriteMessage(string message, EventLogEntryType type, bool showMessage = false, bool logEvent = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Begin");
            // Clears the busy flag of the current document, if one exists, before logging.
            if (DocumentFactory.GetDocument() != null)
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
                // Maps the entry type to an icon: Error to error, Information to asterisk and
                // Warning to exclamation. The audit types and any other value show no icon.
                switch (type)
                {
                    case EventLogEntryType.Error:
                        {
                            image = MessageBoxImage.Error;
                            break;
                        }
                    case EventLogEntryType.Information:
                        {
                            image = MessageBoxImage.Asterisk;
                            break;
                        }
                    case EventLogEntryType.Warning:
                        {
                            image = MessageBoxImage.Exclamation;
                            break;
                        }
                    case EventLogEntryType.SuccessAudit:
                        {
                            image = MessageBoxImage.None;
                            break;
                        }
                    case EventLogEntryType.FailureAudit:
                    default:
                        {
                            image = MessageBoxImage.None;
                            break;
                        }
                }
                // Any exception from showing the box is ignored; the entry has already been
                // written to the file.
                try
                {       
                    MessageBox.Show(message, sSource, MessageBoxButton.OK, image);
                }
                catch { }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Finish");
        }

        public static void WriteMessage(Exception ex, bool showMessage = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Begin");
            if (DocumentFactory.GetDocument() != null)
            {
                DocumentFactory.GetDocument().IsBussy = false;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Message");
            // The message comes from the innermost exception, but the stack trace comes from ex
            // itself. For example, a wrapper around a FileNotFoundException logs the file error's
            // message with the wrapper's trace.
            string _message = getInnerExpession(ex).Message;
            sb.AppendLine(_message);
            sb.AppendLine("StackTrace");
            sb.AppendLine(ex.StackTrace);

            // For type-load failures, each loader exception's message is appended, followed by its
            // fusion log when it is a FileNotFoundException that has one, and a blank line.
            if (ex is ReflectionTypeLoadException)
            {
                ReflectionTypeLoadException tlexc = ex as ReflectionTypeLoadException;
                foreach (Exception exSub in tlexc.LoaderExceptions)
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

            string technicalInfo = sb.ToString();
            // Long reports, such as those with many loader exceptions, keep only their first 30000
            // characters.
            if (technicalInfo.Length > 30000)
            {
                technicalInfo = technicalInfo.Substring(0, 30000);
            }
            lock (_mutex)
            {
                LogWrite(technicalInfo);
            }
            if (showMessage)
            {
                // The box shows only the innermost message, not the stack trace or loader details
                // written to the file.
                MessageBox.Show(_message, sSource, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "WriteMessage", "Finish");
        }

        /// <summary>
        /// Follows InnerException recursively until it is null and returns that deepest exception.
        /// It logs Begin and Finish at every level of the chain.
        /// </summary>
        private static Exception getInnerExpession(Exception ex)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Begin");
            if (ex.InnerException == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Finish");
                return ex;
            }
            else
            {
                Exception res = getInnerExpession(ex.InnerException);
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogManager", "getInnerExpession", "Finish");
                return res;
            }
        }



        /// <summary>
        /// The path is rebuilt on each call. AppendText creates the file if it is missing, and any
        /// failure, such as an unwritable directory, drops the entry silently.
        /// </summary>
        private static void LogWrite(string logMessage)
        {
            string m_exePath = Path.Combine(Path.GetDirectoryName(AppConfig.ConfigPath), "ErrorLog.log");
            try
            {
                using (StreamWriter w = File.AppendText(m_exePath))
                {
                    Log(logMessage, w);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Writes one entry: a new line, "Log Entry :" with the local long time and long date, two
        /// lines prefixed with ":", the second carrying the message, and a dashed separator line.
        /// </summary>
        private static void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                txtWriter.Write("\r\nLog Entry : ");
                txtWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                    DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :");
                txtWriter.WriteLine("  :{0}", logMessage);
                txtWriter.WriteLine("-------------------------------");
            }
            catch
            {
            }
        }
    }
}
