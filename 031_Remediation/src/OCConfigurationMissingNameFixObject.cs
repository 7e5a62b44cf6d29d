/*
 * Gives a name to an optional content configuration flagged by validation. The constructor adds
 * one text area with no default, and HasDefaultValue is always false. The PROVIDE_NAME_FOR_OC
 * resource serves three roles: the text-area label, the description text, and the key under which
 * SetFixParameters looks up the entered name. Fix refuses an empty name. Otherwise it passes the
 * first flagged element, cast to IOptionalContentConfig, and the name to
 * RemediationServices.SetOCConfigName.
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
	/// Remediation fix object for providing Name for OC Configuration
	/// </summary>

	class OCConfigurationMissingNameFixObject : FixObjImpl
	{
		/// <summary>
		/// Empty until SetFixParameters finds the key; a later call without the key keeps the last
		/// name.
		/// </summary>
		String _name = String.Empty;

		public OCConfigurationMissingNameFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "OCConfigurationMissingNameFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			InitializeFixObjectGUI();
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "OCConfigurationMissingNameFixObject", "Finish");
		}

		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "InitializeFixObjectGUI", "Begin");
			FixObjectGUIElement fixObjectGuiElement = new FixObjectGUIElement();
			// This label is the same resource as the key read in SetFixParameters, so changing the
			// resource changes both together.
			fixObjectGuiElement.Label = Remediation.Properties.Resources.PROVIDE_NAME_FOR_OC;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA;
			_fixObjectGuiElements.Add(fixObjectGuiElement);
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "InitializeFixObjectGUI", "Finish");
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "HasDefaultValue", "Finish");
			return false;
		}

		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "GetDescription", "Begin");
			// Uses the same resource as the GUI label, so the prompt and the description read the
			// same.
			String description = Remediation.Properties.Resources.PROVIDE_NAME_FOR_OC;
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "GetDescription", "Finish");
			return description;
		}
		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "SetFixParameters", "Begin");
			if (_fixParameters.ContainsKey(Remediation.Properties.Resources.PROVIDE_NAME_FOR_OC))
			{
				// The stored parameter is turned into text with ToString before use.
				_name = _fixParameters[Remediation.Properties.Resources.PROVIDE_NAME_FOR_OC].ToString();
			}
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "SetFixParameters", "Finish");
		}
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "Fix", "Begin");
			SetFixParameters();
			// A null or empty name returns false with no change made.
			if (String.IsNullOrEmpty(_name))
			{
				ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "Fix", "Finish");
				return false;
			}
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					// An element that is not an optional content configuration becomes null here
					// and is still passed to SetOCConfigName.
					IOptionalContentConfig elOCConfig = el as IOptionalContentConfig;
					bool retVal = RemediationServices.SetOCConfigName(elOCConfig, _name);
					ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationMissingNameFixObject", "Fix", "Finish");
			return false;
		}

	}
}
