using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
	/// <summary>
	/// The fix object that has the definition of logic to provide expansion text
	/// </summary>
	internal class ProvideExpansionTextFixObject : FixObjImpl
	{
		/// <summary>
		/// Stays empty until the user supplies a value, so Fix fails unless the expansion text
		/// parameter is set.
		/// </summary>
		private string _expansionText = string.Empty;
		/// <summary>
		/// Initializes new instance of <see cref="ProvideExpansionTextFixObject"/>
		/// </summary>
		/// <param name="remediationServices">RemediationServices object on context of which this fix is executed</param>
		/// <param name="vObj">ValidationResultObject of a validation checkup</param>
		public ProvideExpansionTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideExpansionTextFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			InitializeFixObjectGUI();

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideExpansionTextFixObject",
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

			// No default value is offered here, unlike alt text, so the user must always type the
			// expansion.
			FixObjectGUIElement fixObjGuiExpansionText = new FixObjectGUIElement
			{
				Label = Properties.Resources.EXPANSION_TEXT,
				GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA
			};

			_fixObjectGuiElements.Add(fixObjGuiExpansionText);
			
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

			string description = Properties.Resources.PROVIDE_EXPANSION_TEXT;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Finish);

			return description;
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
			// Always false, because there is no source for a default expansion text.
			return false;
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

			if (_fixParameters.ContainsKey(Properties.Resources.EXPANSION_TEXT))
			{
				// The parameter is looked up by its localized label, which must match the label
				// used for the GUI element.
				_expansionText = _fixParameters[Properties.Resources.EXPANSION_TEXT].ToString();
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Finish);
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

			SetFixParameters();

			// An empty expansion is rejected before the element list is fetched.
			if (string.IsNullOrEmpty(_expansionText))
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
				// Only the first element with the issue is changed.
				IModelElement modelObj = elements.FirstOrDefault();

				if (modelObj != null)
				{
					bool result = RemediationServices.SetExpansionTextForElement(modelObj as ITag, _expansionText);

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
