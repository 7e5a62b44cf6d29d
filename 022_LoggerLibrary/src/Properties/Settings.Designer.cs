namespace LoggerLibrary.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.11.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// turn verbose loggin on or off (true/false).
		/// - if true, create a text file and write the log to it.
		/// </summary>
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("FALSE")]
		public string VERBOSE_LOG
		{
			get
			{
				return ((string)(this["VERBOSE_LOG"]));
			}
		}

		/// <summary>
		/// the path of the verbose log file.
		/// </summary>
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("c:\\tmp\\log.txt")]
		public string LOG_FILE_PATH
		{
			get
			{
				return ((string)(this["LOG_FILE_PATH"]));
			}
		}

		/// <summary>
		/// class names to ignore logging.
		/// </summary>
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("IntegrityValidator")]
		public string ExcludeClasses
		{
			get
			{
				return ((string)(this["ExcludeClasses"]));
			}
		}
	}
}
