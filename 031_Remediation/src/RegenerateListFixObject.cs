/*
 * Rebuilds a list structure from the first element named in a validation result, through the
 * services' GenerateListFromTag. No GUI elements or fix parameters are involved, so the fix needs
 * no user input. Fix returns false when the result holds no element list or its first element is
 * null, and otherwise returns the service's answer.
 */
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;
using Validation;
using LoggerLibrary;
using Remediation.Properties;

namespace Remediation
{
	internal class RegenerateListFixObject : FixObjImpl
	{
		public RegenerateListFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RegenerateListFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RegenerateListFixObject",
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

			string description = Properties.Resources.REGENERATE_LIST;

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
			return false;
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

			// Only the first entry is used; any further elements with issues are left alone.
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

			if (elements != null)
			{
				// FirstOrDefault gives null for an empty list, and the check below turns that case
				// into a false result.
				IModelElement modelObj = elements.FirstOrDefault();

				if (modelObj != null)
				{
					// The as cast hands the service null when the element is not an ITag.
					bool result = RemediationServices.GenerateListFromTag(modelObj as ITag);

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

			// Reached for a null list, an empty list or a null first element. Unlike the language
			// fixes, a skipped fix counts as failure here.
			return false;
		}
	}
}
