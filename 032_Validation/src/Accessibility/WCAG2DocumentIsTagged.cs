/*
 * Registers the inherited document-tagged check under WCAG 2.0. On the first Initialize it sets
 * the identifier and messages and adds a profile keyed by Standards.WCAG2_0, and no element source
 * is assigned here.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG2DocumentIsTagged.
    /// </summary>
    internal class WCAG2DocumentIsTagged : OBNERIADocumentIsTagged
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "FigureAndFormulaBoundingBox", "Initialize", "Begin");

            // The guard limits setup to the first call, so the profile is not added twice.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_263";
                PassedMessage = Resources.OBNERIA_PASSED_TAGGING;
                NotApplicableMessage = "";
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_0,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT,
                    Description = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC
                };
                // Unlike the WCAG 2.2 classes beside it, both the standard name and the profile
                // key here are WCAG 2.0.
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                
            }

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "FigureAndFormulaBoundingBox", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods
    }
}
