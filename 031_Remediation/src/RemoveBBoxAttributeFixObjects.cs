using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
	/// <summary>
	/// The fix object that has the definition of logic to remove bounding box for a tag
	/// </summary>
	internal class RemoveBBoxAttributeFixObjects : FixObjImpl
	{
		/// <summary>
		/// Sets up the fix that removes the bounding box from the first reported tag; no GUI
		/// element is added.
		/// </summary>
		public RemoveBBoxAttributeFixObjects(IRemediationServices remediationServices, ValidationResultObject vObj)
		{ 
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RemoveBBoxAttributeFixObjects",
								   		 LoggerMessages.Begin);
			RemediationServices = remediationServices;
			ValidationResu = vObj;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "RemoveBBoxAttributeFixObjects",
								   		 LoggerMessages.Finish);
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

			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

			if (elements != null)
			{
				// Only the first reported element loses its bounding box.
				IModelElement modelObj = elements.FirstOrDefault();

				if (modelObj != null)
				{
					bool result = RemediationServices.RemoveBoundingBoxForTag(modelObj as ITag);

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
			// Returns failure when nothing was reported, unlike the alternate-representation
			// removal, which returns success.
			return false;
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
		/// Returns localized description for FixObject
		/// </summary>
		/// <returns>Description provided by FixObject</returns>
		public override string GetDescription()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Begin);

			string description = Properties.Resources.REMOVE_BBOX;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Finish);
			return description;
		}
	}
}
