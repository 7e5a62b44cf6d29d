using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Tab-order logic comes from PageAccessibilityTabOrder. This class runs it over annotations
    /// and reports under Standards.OBNERIA_2018.
    /// </summary>
    class OBNERIATabOrder : PageAccessibilityTabOrder
    {
        #region Constructor

        public OBNERIATabOrder()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATabOrder", "Initialize", "Begin");
            // The setup runs only once, so the OBNERIA_2018 profile is added a single time.
            if (!Initialized)
            {
                Initialized = true;
                // set this validator to check /Annot tags
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetAnnotations);

                PassedMessage = Validation.Properties.Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TAB_ORDER_NOT_APPLICABLE;

                _id = "ACCESS_192";

                //Standard Profile
                StandardProfile aStandardProfile = new StandardProfile();
                aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA_2018;
                aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_SECTION_H;
                aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_SECTION_H5;
                aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_SECTION_H5_DESC;

                //Add this to the collection of standard profiles. This is important.
                _standardProfiles.Add(Standards.OBNERIA_2018, aStandardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATabOrder", "Initialize", "Finish");
            return true;
        }

        #endregion IValidator Implementation
    }
}
