using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Configuration;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace LoggerLibrary
{
	/// <summary>
	/// singleton class for logging information to a file.
	/// use in various classes where errors can occur.
	/// - the file path is setup in app.config file via key "LOG_FILE_PATH"
	/// - if a file path is not in app.config file then "log.txt" in the temp directory
	/// is used as a default.
	/// - app.config key "ExcludeClasses" -- class name to ignore
	/// in the log output.
	/// </summary>
	public class ActionLogger
	{
		private static ActionLogger instance = null;
		private static object _mutex = new object();		
		private string _filePath;
		bool bVerboseLog = false;
		/// <summary>
		/// This is compared to className by exact, case-sensitive equality, so only one class can
		/// be excluded.
		/// </summary>
		string excludedClass = string.Empty;
        /// <summary>
        /// This is matched as a substring of dllName. Empty or whitespace lets every library
        /// through.
        /// </summary>
        string includedBinary = string.Empty;

		/// <summary>
		/// default ctor
		/// </summary>
		private ActionLogger()
		{
 			// create a custom event log source, just in case there is a problem opening the log file.
			try
			{
				// Creating an event source needs administrative rights. Failures are ignored so
				// that construction still reaches init.
				if (!EventLog.SourceExists("CommonLook"))
				{
					EventLog.CreateEventSource("CommonLook", "VerboseLogger");
				}
			}
			catch
			{
			}

			// initialize
			init();
		}

		/// <summary>
		/// log initialization. read application config file and determine if verbose log
		/// if verbose log is turned on, create a text file that contians the logged messages.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		[SecurityCritical]
		private void init()
		{						
			// HandleProcessCorruptedStateExceptions lets this catch receive corrupted-state
			// exceptions, so a failed configuration read ends up in the event log instead of
			// ending the process.
			try
			{
				// get current assembly configuration.
				Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
				
				// Without this group no field is set, and bVerboseLog stays false, so Log never
				// writes.
				if (config.SectionGroups["applicationSettings"] != null)
				{
					// The section name must match the namespace and class name of the settings
					// class.
					ClientSettingsSection configSec = config.SectionGroups["applicationSettings"].Sections["LoggerLibrary.Properties.Settings"] as ClientSettingsSection;

					// if there is no setting for vebose, default to false.
					bool.TryParse(configSec.Settings.Get("VERBOSE_LOG").Value.ValueXml.InnerText, out bVerboseLog);

					// read the desired naming convention from the config setting (if available).
					string sAppConfigLogFileName = configSec.Settings.Get("LOG_FILE_PATH")?.Value.ValueXml.InnerText;
					if (!string.IsNullOrWhiteSpace(sAppConfigLogFileName))
					{
						// use the setting from app.config.
						_filePath = sAppConfigLogFileName;
					}
					else
					{
						// use the default temp directory.
						_filePath = Path.GetTempPath() + "\\log.txt";
					}

					// get exluded classes from app/config.
					excludedClass = configSec.Settings.Get("ExcludeClasses").Value.ValueXml.InnerText;

					// include log messages for a specific library binary name.
					this.includedBinary = configSec.Settings.Get("includedBinary")?.Value?.ValueXml?.InnerText;					
				}

			}
			catch (Exception ex)
			{
				// The logger keeps any fields that were set before the exception.
				string msg = "Exception creating Verbose logger: \n" + ex.Message + "\n" + ex.StackTrace;
				// write to windows event log.
				try
				{
					EventLog.WriteEntry("CommonLook", msg, EventLogEntryType.Error);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// the concrete object.
		/// </summary>
		public static ActionLogger GetInstance
		{
			get 
			{
				// first call will create a new instance of this singleton class.
				if (instance == null)
				{ 
					lock (_mutex)
					{
						if (instance == null)
						{
							// Settings are read only here, so later configuration changes are not picked
							// up.
							instance = new ActionLogger();
						}
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// append a long message to a text file only if verbose logging is true.		
		/// </summary>
		/// <param name="dllName">name of the library calling the logger</param>
		/// <param name="className">name of the object calling the logger</param>
		/// <param name="methodName">method of the object</param>
		/// <param name="customMessage">optional string (e.g. state of class) to be logged</param>
		public void Log(string dllName, string className, string methodName, string customMessage)
		{
            // if there is an included binary name, only log messages from this binary.
            if (!string.IsNullOrWhiteSpace(this.includedBinary) && !dllName.Contains(includedBinary))
            {
                // skip, included binary does not match.
                return;
            }

			// if verbose logging is on, and the class is not excluded, write to a text file.
			if (bVerboseLog && className != excludedClass)
			{
				// For example, Log("A.dll", "Foo", "Bar", "x") appends "Library: A.dll Class: Foo
				// Method: Bar Message: x".
				string message = string.Format("Library: {0} Class: {1} Method: {2} Message: {3}\n\r", dllName, className, methodName, customMessage);
				
				// log to a file.
				lock (_mutex)
				{
					// _mutex is static, so appends from all threads in the process are serialized
					// and entries do not interleave.
					File.AppendAllText(this._filePath, message);
				}
			}
		}

		/// <summary>
		/// categories of the calling library, logged as its name.
		/// </summary>
		public enum Category { Validation }

		/// <summary>
		/// append a message for a caller that names its library by category.
		/// </summary>
		public void Log(Category category, string className, string methodName, string customMessage)
		{
			Log(category.ToString(), className, methodName, customMessage);
		}

		/// <summary>
		/// append a begin/end event of an action category.
		/// </summary>
		public void Log(LogItem.ActionCategory category, string className, string methodName, LogItem.EventType eventType)
		{
			Log(category.ToString(), className, methodName, eventType.ToString());
		}

		/// <summary>
		/// get the verbose log's contents; currently always returns an empty string.
		/// </summary>
		/// <returns></returns>
		public string GetLog()
		{
				string ret = string.Empty;				
				return ret;
		}
				
		~ActionLogger()
		{
			if (ReferenceEquals(instance, this))
			{
				instance = null;
			}
		}
	}
}
