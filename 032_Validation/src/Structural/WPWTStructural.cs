/*
 * Configures a parent check for WP and WT tags whose allowed-parent list holds only Warichu. The
 * constructor clears Initialized so that Initialize can then set the identifier, collector,
 * messages, parent list and a STRUCTURAL profile, once. Validate delegates the parent test to the
 * inherited ValidateParent and then stamps a fixed MatterhornIndex on this validator's result
 * entries. WCAGWPWTStructural overrides only Initialize, so it shares this Validate.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WPWTStructural : StructuralParentValidator, IStructuralValidator
    {
        /// <summary>
        /// Returned by GetElementSpecificName; holds the two element types this validator reports
        /// handling.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.WP, ElementType.WT };

        /// <summary>
        /// Copied into the inherited _allowedParents field by Initialize here and by
        /// WCAGWPWTStructural's override.
        /// </summary>
        protected ElementType[] allowedParents = { ElementType.Warichu };

        public WPWTStructural() : base()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "WPWTStructural", "Begin");
			// Starting from false lets the first Initialize call run its setup block; derived
			// classes get the same starting state through this constructor.
			Initialized = false;
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "WPWTStructural", "Finish");
        }

		public override bool Initialize()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "Initialize", "Begin");

			if (!Initialized)
			{
				Initialized = true;
                getMethod = ValidationUtilities.GetWTsWPs;
                NotApplicableMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_PASSED;
                _id = "Struct_24";
                _allowedParents = allowedParents;
                var profile = new StandardProfile() { StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                                                      StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                                                      CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_WP_WT,
                                                      TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_WP_WT_TEST,
                                                      Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_WP_WT_TEST_DESC
                };
                _standardProfiles.Add(Standards.STRUCTURAL, profile);
            }

			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "Initialize", "Finish");

			return true;
		}



        /// <summary>
        /// Returns the _supportedElements array itself, so a caller that writes into it changes
        /// what this validator reports afterwards.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// ValidateParent fills resList first. Then every entry whose ValidatorId equals sID gets
        /// MatterhornIndex "09-008", including matching entries left in the list by earlier calls.
        /// </summary>
        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "Validate", "Begin");

            var result = ValidateParent(tag, ref resList);
            foreach (ValidationResultObject res in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
            {
                res.MatterhornIndex = "09-008";
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WPWTStructural", "Validate", "Finish");

            return result;
        }

        /// <summary>
        /// Reports the validator as SHARED; WCAGWPWTStructural inherits this value unchanged.
        /// </summary>
        public override ValidatorType Type => ValidatorType.SHARED;
    }
}
