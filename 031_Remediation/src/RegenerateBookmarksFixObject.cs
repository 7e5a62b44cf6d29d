/*
 * Asks the remediation services to regenerate the document's bookmarks. The fix needs no user
 * input: it builds no GUI elements, reads no fix parameters, and in Fix does not look at the
 * validation result's elements. Fix simply returns whatever RegenerateBookmarks reports.
 */
using CyviDor.Model;
using Validation;
using LoggerLibrary;
using Remediation.Properties;

namespace Remediation
{
	internal class RegenerateBookmarksFixObject : FixObjImpl
	{
		/// <summary>
		/// Only stores its two arguments. With no GUI set-up there is nothing for a user to fill
		/// in.
		/// </summary>
		public RegenerateBookmarksFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RegenerateBookmarksFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RegenerateBookmarksFixObject",
								   		 LoggerMessages.Finish);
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
			// Reports false like the other parameterless fixes here, even though Fix takes no
			// input.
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

			// No precondition is checked first, so the call runs even when the validation result
			// lists no elements. Its outcome is returned as it is.
			bool result = RemediationServices.RegenerateBookmarks();

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);
			return result;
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

			// The description text comes from the localized resources under this key.
			string description = Properties.Resources.REGENERATE_BOOKMARS;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Finish);

			return description;
		}
	}
}
