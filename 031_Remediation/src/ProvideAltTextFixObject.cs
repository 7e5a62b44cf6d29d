using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation;
using Remediation.Properties;
using LoggerLibrary;

namespace Remediation
{
	/// <summary>
	/// The fix object that has the definition of logic to provide alt text for a figure
	/// </summary>
	internal class ProvideAltTextFixObject : FixObjImpl
	{
		private bool _defaultValueProvided = false;
		public string _altText = string.Empty;

		/// <summary>
		/// Initializes new instance of <see cref="ProvideAltTextFixObject"/>
		/// </summary>
		/// <param name="remediationServices">RemediationServices object on context of which this fix is executed</param>
		/// <param name="vObj">ValidationResultObject of a validation checkup</param>
		public ProvideAltTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideAltTextFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			// Only a string payload becomes the default; any other type of AdditionalInfo yields
			// null through the "as" cast, and no default is recorded.
			_altText = ValidationResu.AdditionalInfo != null ? ValidationResu.AdditionalInfo as string : null;

			if (!string.IsNullOrEmpty(_altText))
			{
				// Seeding the fix parameters here lets Fix run without user input, which is what
				// HasDefaultValue then reports as true.
				SetFixParameters(Properties.Resources.ALT_TEXT, _altText);
				_defaultValueProvided = true;
			}

			// Must run after _altText is set, because the text area takes _altText as its default
			// value at construction time.
			InitializeFixObjectGUI();

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideAltTextFixObject",
								   		 LoggerMessages.Finish);
		}

		/// <summary>
		/// Initializes GUI for FixObject
		/// </summary>
		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "InitializeFixObjectGUI",
								   		 LoggerMessages.Begin);

			FixObjectGUIElement fixObjGuiAltText = new FixObjectGUIElement
			{
				Label = Properties.Resources.ALT_TEXT,
				GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA,
				DefaultValue = _altText
			};

			_fixObjectGuiElements.Add(fixObjGuiAltText);

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "InitializeFixObjectGUI",
								   		 LoggerMessages.Finish);
		}

		/// <summary>
		/// Returns localized description for FixObject
		/// </summary>
		/// <returns>Description provided by FixObject</returns>
		public override string GetDescription()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Begin);

			string description = Properties.Resources.PROVIDE_ALT_TEXT;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Finish);

			return description;
		}

		/// <summary>
		/// Finds corresponding parameter in _fixParameters collection and saves it, in case it's found
		/// </summary>
		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Begin);

			if (_fixParameters.ContainsKey(Properties.Resources.ALT_TEXT))
			{
				// A value supplied by the user under the same label overrides the default taken
				// from the validation result.
				_altText = _fixParameters[Properties.Resources.ALT_TEXT].ToString();
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Finish);
		}

		/// <summary>
		/// Indicates whether this fix is fully automated or required human intervention.
		/// </summary>
		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "HasDefaultValue",
								   		 LoggerMessages.Begin);

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "HasDefaultValue",
								   		 LoggerMessages.Finish);

			return _defaultValueProvided;
		}

		/// <summary>
		/// Executes fix object logic
		/// </summary>
		/// <returns>True if fix is successful</returns>
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Begin);

			// Parameters are read on every call, so the latest user input wins over the
			// constructor default.
			SetFixParameters();

			// Null or empty alt text is never written; the fix reports failure instead.
			if (string.IsNullOrEmpty(_altText))
			{
				ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);

				return false;
			}

			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

			if (elements != null)
			{
				// Only the first reported element is fixed; any further elements in the list are
				// left untouched.
				IModelElement modelObj = elements.FirstOrDefault();

				if (modelObj != null)
				{
					// The "as" cast passes null to the service when the element is not an ITag.
					bool result = RemediationServices.SetAltTextForElement(modelObj as ITag, _altText);

					ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);

					return result;
				}
			}
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);
			return false;
		}
	}
}
