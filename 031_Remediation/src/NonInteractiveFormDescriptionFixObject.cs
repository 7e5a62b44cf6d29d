/*
 * Sets a description on a non-interactive form field tag. The constructor adds one text area
 * labelled DESCRIPTION and sets no default, so HasDefaultValue is always false. Fix reads the
 * entered text from _fixParameters under the same DESCRIPTION key. It then passes that text, with
 * the first flagged element cast to ITag, to RemediationServices.SetPrintFieldDescription and
 * returns that call's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation;
namespace Remediation
{
	/// <summary>
	/// Remediation fix object for providing description for non-interactive form
	/// </summary>

	class NonInteractiveFormDescriptionFixObject : FixObjImpl
	{
		/// <summary>
		/// Stays empty until SetFixParameters finds the DESCRIPTION key; a later call without the
		/// key keeps the last value.
		/// </summary>
		String _description = String.Empty;

		public NonInteractiveFormDescriptionFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "NonInteractiveFormDescriptionFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			InitializeFixObjectGUI();
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "NonInteractiveFormDescriptionFixObject", "Finish");
		}

		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "InitializeFixObjectGUI", "Begin");
			FixObjectGUIElement fixObjectGuiElement = new FixObjectGUIElement();
			// The DESCRIPTION resource serves both as this label and as the key SetFixParameters
			// reads, so the two must match.
			fixObjectGuiElement.Label = Remediation.Properties.Resources.DESCRIPTION;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA;
			// No DefaultValue is assigned, since this fix object never takes one from
			// AdditionalInfo.
			_fixObjectGuiElements.Add(fixObjectGuiElement);

			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "InitializeFixObjectGUI", "Finish");
		}

		
		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.PROVIDE_DESCRIPTION;
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "GetDescription", "Finish");
			return description;
		}

		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "SetFixParameters", "Begin");
			if(_fixParameters.ContainsKey(Remediation.Properties.Resources.DESCRIPTION))
			{
				_description = _fixParameters[Remediation.Properties.Resources.DESCRIPTION].ToString();
			}
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "SetFixParameters", "Finish");
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "HasDefaultValue", "Finish");
			return false;
		}

		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "Fix", "Begin");
			// Refreshes _description so the service call below receives the latest entered text.
			SetFixParameters();
			// No emptiness check comes before the call, so an empty description is passed on as it
			// is.
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					// A non-tag element becomes null here and is still handed to the service.
					ITag elTag = el as ITag;
					bool retVal = RemediationServices.SetPrintFieldDescription(elTag, _description);
					ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormDescriptionFixObject", "Fix", "Finish");
			return false;
		}
	}
}
