/*
 * Supplies the Contents text for a link annotation flagged by validation. The constructor takes
 * any string in the validation result's AdditionalInfo as the default for a text-area GUI element,
 * and marks a default as available when that string is non-empty. Fix first refreshes _contents
 * from _fixParameters under the CONTENTS key and refuses to act on an empty value. Otherwise it
 * hands the first flagged element, cast to IAnnotation, and the text to RemediationServices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Validation;
using LoggerLibrary;
using CyviDor.Model;
namespace Remediation
{
	
	/// <summary>
	/// Remediation fix object for adding Contents to Link
	/// </summary>

	class LinkContentsFixObject : FixObjImpl
	{
		/// <summary>
		/// Set only in the constructor, when AdditionalInfo yields a non-empty string;
		/// HasDefaultValue reports it.
		/// </summary>
		bool _hasDefaultValue = false;
		/// <summary>
		/// Holds the default first and, once SetFixParameters finds the CONTENTS key, the entered
		/// value; null when AdditionalInfo is not a string.
		/// </summary>
		string _contents = String.Empty;

		public LinkContentsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)

			: base()
		{

			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "LinkContentsFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			// The as cast gives null for a non-string AdditionalInfo, so the emptiness check below
			// treats it like a missing value.
			_contents = ValidationResu.AdditionalInfo == null ? null : ValidationResu.AdditionalInfo as String;
			if (!String.IsNullOrEmpty(_contents))
			{
				_hasDefaultValue = true;
				// Stored under the same CONTENTS key that the parameterless SetFixParameters reads
				// back before Fix.
				SetFixParameters(Remediation.Properties.Resources.CONTENTS, _contents);

			}

			// Runs after _contents is set so the text area's DefaultValue picks up the default.
			InitializeFixObjectGUI();
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "LinkContentsFixObject", "Finish");
		}

		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "InitializeFixObjectGUI", "Begin");
			FixObjectGUIElement fixObjectGuiElement = new FixObjectGUIElement();
			fixObjectGuiElement.Label = Remediation.Properties.Resources.CONTENTS;
			fixObjectGuiElement.GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA;
			fixObjectGuiElement.DefaultValue = _contents;
			_fixObjectGuiElements.Add(fixObjectGuiElement);
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "InitializeFixObjectGUI", "Finish");
		}
		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.PROVIDE_CONTENTS;
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "GetDescription", "Finish");
			return description;
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "HasDefaultValue", "Finish");
			return _hasDefaultValue;
		}
		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "SetFixParameters", "Begin");
			// When the key is absent, _contents keeps its earlier value, such as the constructor
			// default.
			if(_fixParameters.ContainsKey(Remediation.Properties.Resources.CONTENTS))
			{
				_contents = _fixParameters[Remediation.Properties.Resources.CONTENTS].ToString();
			}
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "SetFixParameters", "Finish");
		}
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "Fix", "Begin");
			SetFixParameters();
			// A null or empty value ends the fix with false before any element is touched.
			if(String.IsNullOrEmpty(_contents))
			{
				return false;
			}
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				// Only the first flagged element is changed; the as cast below gives null if it is
				// not an IAnnotation.
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					bool retVal = RemediationServices.SetContentsAttributeForLinkAnnotation(el as IAnnotation, _contents);
					ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "LinkContentsFixObject", "Fix", "Finish");
			return false;
		}
	}
}
