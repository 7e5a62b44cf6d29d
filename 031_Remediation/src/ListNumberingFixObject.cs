/*
 * Sets the list numbering of a tag flagged by validation and offers the value through a drop-down.
 * A non-null AdditionalInfo becomes the drop-down default and a stored fix parameter, and it marks
 * a default as available. Fix reads the chosen value back from _fixParameters and falls back to
 * "None" when nothing usable is set. It passes that value, with the first flagged element cast to
 * ITag, to RemediationServices.SetListNumbering. GetActionAfterFix reports that the fix objects
 * for this rule are to be removed.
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
	/// Remediation fix object for setting ListNumbering for List
	/// </summary>

	class ListNumberingFixObject : FixObjImpl
	{
		/// <summary>
		/// True whenever AdditionalInfo is non-null, even when it is not a string.
		/// </summary>
		bool _defaultValueProvided = false;
		/// <summary>
		/// Starts as the default from AdditionalInfo, which is null if that is not a string, and is
		/// overwritten by SetFixParameters when the LISTNUMBERING key is present.
		/// </summary>
		string _listNumbering = String.Empty;
		public ListNumberingFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "ListNumberingFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			if (vObj.AdditionalInfo != null)
			{
				_listNumbering = vObj.AdditionalInfo as String;
				// Uses the LISTNUMBERING key that the parameterless SetFixParameters later reads
				// back.
				SetFixParameters(Remediation.Properties.Resources.LISTNUMBERING, _listNumbering);
				_defaultValueProvided = true;
			}

			// Called after the default is set so the drop-down's DefaultValue receives it.
			InitializeFixObjectGUI();
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "ListNumberingFixObject", "Finish");
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "HasDefaultValue", "Finish");
			return _defaultValueProvided;
		}
		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "InitializeFixObjectGUI", "Begin");
			FixObjectGUIElement fixObjectGuiElement = new FixObjectGUIElement();
			fixObjectGuiElement.Label = Remediation.Properties.Resources.LISTNUMBERING;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN;
			// The LISTNUMBERING label is also the key SetFixParameters looks up, so the two must
			// stay the same resource.
			fixObjectGuiElement.GuiDropDownType = DropDownType.LISTNUMBERING;
			fixObjectGuiElement.DefaultValue = _listNumbering;
			_fixObjectGuiElements.Add(fixObjectGuiElement);
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "InitializeFixObjectGUI", "Finish");
		}

		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.PROVIDE_LISTNUMBERING;
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "GetDescription", "Finish");
			return description;
		}

		public override ActionAfterFix GetActionAfterFix()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "GetActionAfterFix", "Begin");
			// Returned regardless of the fix outcome or of any parameter.
			ActionAfterFix actionAfterFix = ActionAfterFix.REMOVE_FIX_OBJECTS_FOR_THIS_RULE;
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "GetActionAfterFix", "Finish");
			return actionAfterFix;
		}

		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "SetFixParameters", "Begin");
			if(_fixParameters.ContainsKey(Remediation.Properties.Resources.LISTNUMBERING))
			{
				// A missing key leaves the earlier value, such as the constructor default, in
				// place.
				_listNumbering = _fixParameters[Remediation.Properties.Resources.LISTNUMBERING].ToString();
			}
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "SetFixParameters", "Finish");
		}
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "Fix", "Begin");
			SetFixParameters();
			// An empty choice does not stop the fix. For example, with no default and no
			// selection, the call below becomes SetListNumbering(tag, "None").
			if (String.IsNullOrEmpty(_listNumbering))
			{
				_listNumbering = "None";
			}
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					// A non-tag element becomes null here and is still passed to the service.
					ITag elTag = el as ITag;
					bool retVal = RemediationServices.SetListNumbering(elTag, _listNumbering);
					ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "Fix", "Finish");
					return retVal;
				}				
			}
			ActionLogger.GetInstance.Log("Remediation", "ListNumberingFixObject", "Fix", "Finish");
			return false;
		}
	}
}
