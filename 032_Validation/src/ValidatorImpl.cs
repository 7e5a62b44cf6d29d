using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
	/// <summary>
	/// Base validator object which implements IConfigurable.
	/// Holds the checkpoint ID, the result messages, the standard profiles and the checkpoint configuration.
	/// </summary>
	public class ValidatorImpl : IConfigurable
	{
		protected string	_id;													//string holding the checkpoint ID
		protected string	_passedMessage		= null;			//message used to create pass result entry
		protected string	_notApplicableMessage = null;		//message used to create result entry
		/// <summary>
		/// Holds at most one profile per standard, because Dictionary.Add throws on a duplicate
		/// key.
		/// </summary>
		protected Dictionary<Standards, StandardProfile>	_standardProfiles = new Dictionary<Standards, StandardProfile>(); //list holding the different profiles
		protected CheckpointConfiguration	_configuration = new CheckpointConfiguration(); //checkpoint configuration instance

		/// <summary>
		/// Protected ctor shared by all the derived validators; the validator is enabled by default.
		/// </summary>
		protected ValidatorImpl()
		{
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "ValidatorImpl", "Begin");


            this.Enabled = true;
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "ValidatorImpl", "Finish");
        }

		#region IValidatoinElement implementation

		
		/// <summary>
		/// Returns the model elements a validator works on.
		/// </summary>
		public	delegate List<IModelElement> GetTagList(IModel model);													//delegate used to extract list of IModelElements from IModel

		public	Dispatcher PDFLibraryDispatcher { get; set; }
		public	GetTagList getMethod { get; set; }
		public	ActionUtilities ActionUtilitiesObj { get; set; }
		protected	bool Initialized { get; set; }
		public string PassedMessage { get { return _passedMessage; } set { _passedMessage = value; } }
		public string NotApplicableMessage { get { return _notApplicableMessage; } set { _notApplicableMessage = value; } }
		public virtual string sID { get { return _id; } set { this._id = value; } }
		/// <summary>
		/// Stored in the configuration so that it is saved and loaded with the other checkpoint
		/// properties; the getter throws if the stored value is missing or is not a bool.
		/// </summary>
		public	bool Enabled
		{
			get { return (bool)GetProperty("Enabled"); }
			set { SetProperty("Enabled", value); }
		}

		/// <summary>
		/// Returns the profile defined for the given standard, or null if there is none.
		/// </summary>
		/// <param name="StandardId">Standard whose profile is requested</param>
		public StandardProfile GetProfileForStandard( Standards StandardId )
		{
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetProfileForStandard", "Begin");

            // Returns null instead of throwing when no profile exists for the standard.
            var result = _standardProfiles.ContainsKey(StandardId) ? _standardProfiles[StandardId] : null;
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetProfileForStandard", "Finish");
            return result;
        }

		/// <summary>
		/// Second call to see all the profiles for different standards defined by validator
		/// </summary>
		public Dictionary<Standards, StandardProfile> GetStandardProfiles()
		{
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetStandardProfiles", "Begin");
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetStandardProfiles", "Finish");
            // Returns the live dictionary, so changes made by the caller affect this validator.
            return _standardProfiles;
		}
		#endregion

		#region IConfigurable

		/// <summary>
		/// Calls configuratino object for a validator
		/// </summary>
		/// <param name="propName">name of the propertye</param>
		/// <returns></returns>
		public object GetProperty(string propName)
		{
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetProperty", "Begin");
            var result = this._configuration.GetProperty(propName);
            ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetProperty", "Finish");
            return result;
        }

		/// <summary>
		/// Sets the configuration 
		/// </summary>
		/// <param name="propName"></param>
		/// <param name="propValue"></param>
		public void SetProperty(string propName, object propValue)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "SetProperty", "Begin");
			this._configuration.SetProperty(propName, propValue);
			ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "SetProperty", "Finish");
		}

        /// <summary>
		/// Return the (list of strings) of the Properties
		/// </summary>
		/// <returns></returns>
		public List<string> GetPropertiesNames()
		{
			ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetPropertiesNames", "Begin");
			var result = this._configuration.GetPropertiesNames();
			ActionLogger.GetInstance.Log("Validation", "ValidatorImpl", "GetPropertiesNames", "Finish");
			return result;
		} 

		#endregion


	}
}
