/*
 * Sets the PrintField role on a non-interactive form field tag and, for radio buttons and check
 * boxes, its checked state. The constructor builds two drop-downs, ROLE and CHECKED, with no
 * defaults. Fix reads both values from _fixParameters under those same keys. It rejects a missing
 * role and, for RadioButton or Checkbox roles, a missing checked state. It then passes the first
 * flagged element, cast to ITag, with both values to RemediationServices.SetPrintFieldAttributes.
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
	/// Remediation fix object for providing PrintField for non-interactive form
	/// </summary>

	class NonInteractiveFormRoleFixObject : FixObjImpl
	{
		/// <summary>
		/// Both fields start empty and change only when SetFixParameters finds their keys, so a
		/// value survives later calls that lack its key.
		/// </summary>
		String _role = String.Empty;
		String _checked = String.Empty;

		public NonInteractiveFormRoleFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "NonInteractiveFormRoleFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			InitializeFixObjectGUI();
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "NonInteractiveFormRoleFixObject", "Finish");
		}

		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "InitializeFixObjectGUI", "Begin");
			// Each element's label doubles as the key SetFixParameters reads back for it.
			FixObjectGUIElement fixObjectGuiElement = new FixObjectGUIElement();
			fixObjectGuiElement.Label = Remediation.Properties.Resources.ROLE;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN;
			fixObjectGuiElement.GuiDropDownType = DropDownType.ROLE;
			_fixObjectGuiElements.Add(fixObjectGuiElement);

			// The variable is reassigned to a fresh element; the first one is already in the list,
			// so it is not overwritten.
			fixObjectGuiElement = new FixObjectGUIElement();
			fixObjectGuiElement.Label =Remediation.Properties.Resources.CHECKED ;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN;
			fixObjectGuiElement.GuiDropDownType = DropDownType.CHECKED;
			_fixObjectGuiElements.Add(fixObjectGuiElement);

			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "InitializeFixObjectGUI", "Finish");
		}

		
		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.PROVIDE_PRINTFIELD;
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "GetDescription", "Finish");
			return description;
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "HasDefaultValue", "Finish");
			return false;
		}

		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "SetFixParameters", "Begin");
			if(_fixParameters.ContainsKey(Remediation.Properties.Resources.ROLE))
			{
				_role = _fixParameters[Remediation.Properties.Resources.ROLE].ToString();
			}
			if(_fixParameters.ContainsKey(Remediation.Properties.Resources.CHECKED))
			{
				_checked = _fixParameters[Remediation.Properties.Resources.CHECKED].ToString();
			}
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "SetFixParameters", "Finish");
		}

		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "Fix", "Begin");
			SetFixParameters();
			// Without a role, nothing is changed and false is returned.
			if(String.IsNullOrEmpty(_role))
			{
				ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "Fix", "Finish");
				return false;
			}
			// The checked state is required only for these two roles. For example, role
			// RadioButton with an empty checked value returns false, while any other non-empty
			// role goes on and passes an empty _checked to the service.
			if(_role == ValidationUtilities.RadioButton || _role == ValidationUtilities.Checkbox)
			{
				if(String.IsNullOrEmpty(_checked))
				{					
					ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "Fix", "Finish");
					return false;
				}
			}				
				
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					// The as cast gives null for a non-tag element, which is still passed to the
					// service.
					ITag elTag = el as ITag;
					bool retVal = RemediationServices.SetPrintFieldAttributes(elTag, _role, _checked);
					ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "NonInteractiveFormRoleFixObject", "Fix", "Finish");
			return false;
		}
	}
}
