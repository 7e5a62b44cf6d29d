/*
 * Document-wide manual review of tag order: Validate adds a single user-verify entry that covers
 * the document's whole tag tree, so the order can be checked against the visual reading order. The
 * base class registers under Standards.OBNERIA with id ACCESS_112. The subclass registers the same
 * check under Standards.OBNERIA_2018 with id ACCESS_210 and inherits Validate unchanged. Validate
 * returns USER_VERIFICATION whenever the validator is enabled, and SKIPPED otherwise.
 */
using LoggerLibrary;
using System.Collections.Generic;

using CyviDor.Model;

namespace Validation.Accessibility
{
	class OBNERIATagOrder : ReadingOrderAccessibility
	{
        /// <summary>
        /// Prompt text that Validate reads; the subclass does not change it, so both standards show
        /// the same text.
        /// </summary>
        protected string UserVerifyString = Validation.Properties.Resources.OBNERIA_3_2_TAG_ORDER_DESC;
        #region Constructor

        public OBNERIATagOrder()
		{
		}
		#endregion Constructor

		#region IValidator Implementation

		// In theory could be done over a collection of docs, but we don't currently
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrder", "Initialize", "Begin");
            if (!Initialized)
			{
				Initialized = true;

                // Id ACCESS_112 applies to this class only; the subclass sets its own id.
                _id = "ACCESS_112";
                StandardProfile aStandardProfile = new StandardProfile();
                aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
                aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING;
                aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_3_2_TAG_ORDER;
                aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_3_2_TAG_ORDER_DESC;
                
                //Add this to the collection of standard profiles. This is important.
                _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrder", "Initialize", "Finish");
            return true;
		}

		/// <summary>
		/// Nothing in the tags is inspected, so the outcome does not depend on document content.
		/// </summary>
		public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrder", "Validate", "Begin");
            // Default case
            ValidationResult vr = ValidationResult.USER_VERIFICATION;

            // When disabled, nothing is added to resList.
            if(!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // One entry covers the whole tag tree, not one entry per tag.
            ValidationResultObject vroTags = ValidationUtilities.CreateUserVerifyEntry(sID, UserVerifyString, model.GetDoc().GetTags());
            resList.Add(vroTags);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrder", "Validate", "Finish");
            return vr;
		}

		#endregion IValidator Implementation
    }

    /// <summary>
    /// Same document-wide manual review, registered under Standards.OBNERIA_2018 with its own id.
    /// </summary>
    class OBNERIATagOrderSection_A : OBNERIATagOrder
    {
        #region Constructor

        public OBNERIATagOrderSection_A()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrderSection_A", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                // The subclass replaces Initialize without calling the base, so it registers only
                // the OBNERIA_2018 profile and uses id ACCESS_210.
                _id = "ACCESS_210";
                StandardProfile aStandardProfile = new StandardProfile();
                aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA_2018;
                aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_SECTION_A;
                aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_CHECKPOINT_A_8;
                // Uses the same description resource as the OBNERIA profile, matching the shared
                // prompt text in UserVerifyString.
                aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_3_2_TAG_ORDER_DESC;

                //Add this to the collection of standard profiles. This is important.
                _standardProfiles.Add(Standards.OBNERIA_2018, aStandardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATagOrderSection_A", "Initialize", "Finish");
            return true;
        }

        #endregion IValidator Implementation
    }
}
