/*
 * Strips alternate descriptions, namely alt text, actual text and expansion text, from the first
 * element named in a validation result. It does this by calling three removal services in turn.
 * There is no GUI and there are no parameters, so the fix needs no user input. Fix combines the
 * three results, so it succeeds only when every removal succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
	internal class RemoveAlternateRepresentationFixObject : FixObjImpl
	{
		public RemoveAlternateRepresentationFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RemoveAlternateRepresentationFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RemoveAlternateRepresentationFixObject",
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

			string description = Properties.Resources.REMOVE_ALT_TEXT;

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

			// Starting at true means a result with no elements, or with a null first element,
			// reports success without changing anything.
			bool result = true;

			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

			if (elements != null)
			{
				IModelElement modelObj = elements.FirstOrDefault();

				if (modelObj != null)
				{
					// The &= operator on bool does not short-circuit, so all three removals run
					// even after one fails. For example, results of true, false and true give
					// false overall.
					result &= RemediationServices.RemoveAltTextFromTag(modelObj as ITag);
					result &= RemediationServices.RemoveActualTextFromTag(modelObj as ITag);
					// Each call receives the same element cast with as. A non-ITag element reaches
					// all three services as null.
					result &= RemediationServices.RemoveExpansionTextFromTag(modelObj as ITag);
				}
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);
			return result;
		}
	}
}
