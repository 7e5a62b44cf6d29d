using System;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation;
namespace Remediation
{
	/// <summary>
	/// Remediation fix object for tags that lack the id attribute (required for tagAnnot)
	/// </summary>

	class MissingIDFixObject : FixObjImpl
	{
		/// <summary>
		/// Needs no user input and builds no GUI elements; the ID is generated in Fix.
		/// </summary>
		public MissingIDFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
			: base()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "MissingIDFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "MissingIDFixObject", "Finish");
		}

		/// <summary>
		/// Returns the description
		/// </summary>
		/// <returns>Description</returns>
		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.PROVIDE_ID_FOR_TAG;
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "GetDescription", "Finish");
			return description;
		}

		/// <summary>
		/// Flags if this FixObject should be provided with a defal tvalue or not
		/// </summary>
		/// <returns>true/false</returns>
		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "HasDefaultValue", "Finish");
			return false;
		}
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "Fix", "Begin");
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{
					//need to be compliant with PDF/UA
					//Must EXACTLY match the regular expr "^[A-Z|a-z|0-9|\-|_].*" 
					//so we will use a base64 encoded string with non-alpha chars converted
					Guid g = Guid.NewGuid();
					// A 16-byte GUID encodes to 24 Base64 characters ending in "=="; keeping the
					// first 22 drops the padding.
					string newID = Convert.ToBase64String(g.ToByteArray()).Substring(0, 22);
					// Base64 '/' and '+' become '_' and '-', so every character is a letter,
					// digit, '-' or '_'. Example: "a+b/..." becomes "a-b_...".
					newID = newID.Replace("/", "_").Replace("+", "-");
					bool retVal = RemediationServices.SetTagID(el as ITag, newID);
					ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "MissingIDFixObject", "Fix", "Finish");
			return false;
		}
	}
}
