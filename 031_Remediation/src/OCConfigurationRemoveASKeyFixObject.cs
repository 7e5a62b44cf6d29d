/*
 * Removes the AS key from an optional content configuration flagged by validation. No GUI elements
 * or parameters are involved. Fix takes the first flagged element, casts it to
 * IOptionalContentConfig, passes it to RemediationServices.RemoveASKeyFromOCConfig and returns
 * that call's result. With no flagged element Fix returns false, and HasDefaultValue is always
 * false.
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
	/// Remediation fix object for removing the AS key from OC Configuration
	/// </summary>

	class OCConfigurationRemoveASKeyFixObject : FixObjImpl
	{		

		public OCConfigurationRemoveASKeyFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "OCConfigurationRemoveASKeyFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;			
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "OCConfigurationRemoveASKeyFixObject", "Finish");
		}
		
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "Fix", "Begin");		
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			// A null list and an empty one (FirstOrDefault gives null) both end in false.
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					// An element of another kind becomes null here and is passed on as it is.
					IOptionalContentConfig elOCConfig = el as IOptionalContentConfig;
					bool retVal = RemediationServices.RemoveASKeyFromOCConfig(elOCConfig);
					ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "Fix", "Finish");
			return false;
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "HasDefaultValue", "Finish");
			return false;
		}

		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "GetDescription", "Begin");
			// The description comes from a fixed resource, since this fix takes no user input.
			String description = Remediation.Properties.Resources.REMOVE_ASKEY_FROM_OCCONFIG;
			ActionLogger.GetInstance.Log("Remediation", "OCConfigurationRemoveASKeyFixObject", "GetDescription", "Finish");
			return description;
		}		

	}
}
