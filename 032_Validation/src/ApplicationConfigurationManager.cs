using LoggerLibrary;
using Microsoft.Win32;

namespace Validation
{
	/// <summary>
	/// Reads where checkpoint configuration files are kept from a registry value, falling back to the
	/// folder of the DefaultConfigurationPath setting.
	/// </summary>
	public class ApplicationConfigurationManager
	{
		private static ApplicationConfigurationManager _instance;

		/// <summary>
		/// Returns _instance when it is set; otherwise a new manager is constructed and returned.
		/// </summary>
		public static ApplicationConfigurationManager GetInstance()
		{
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "GetInstance","Begin");
			ApplicationConfigurationManager cm=_instance;
			if(cm == null)
				cm=new ApplicationConfigurationManager();
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "GetInstance","Finish");
			return cm;
		}

		protected ApplicationConfigurationManager()
		{
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "ApplicationConfigurationManager","Begin");
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "ApplicationConfigurationManager","Finish");
		}

		public string GetCheckpointConfigurationPath()
		{
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "GetCheckpointConfigurationPath","Begin");
			//uses the Checker key to store the CheckpointConfiguration path
			string retValue=(string)Registry.GetValue(Settings.Default.CheckerConfigurationPath,"ConfigurationPath",Settings.Default.DefaultConfigurationPath);
			// Registry.GetValue returns null when the key itself is missing, so the default must
			// be applied again here.
			if(retValue == null)
				retValue=Settings.Default.DefaultConfigurationPath;
			ActionLogger.GetInstance.Log("Validation","ApplicationConfigurationManager", "GetCheckpointConfigurationPath","Finish");
			return retValue;
		}
	}
}
