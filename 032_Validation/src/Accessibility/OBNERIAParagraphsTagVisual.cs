/*
 * Reports paragraph (P) elements for manual checking rather than testing them itself. Any P
 * element gives USER_VERIFICATION, and a document with none gives WARNING. Initialize must run
 * first, as it sets the GenerateDetailedLog property that Validate reads to choose between one
 * report entry and one per paragraph.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{    
    internal class OBNERIAParagraphsTagVisual : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Read and written through GetProperty and SetProperty under GENERATE_DETAILED_LOG.
        /// Initialize sets it to false, which gives a single summary entry.
        /// </summary>
        public bool GenerateDetailedLog
        {
            get { return (bool)GetProperty("GENERATE_DETAILED_LOG"); }
            set { SetProperty("GENERATE_DETAILED_LOG", value); }
        }        

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAParagraphsTagVisual", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_179";
                GenerateDetailedLog = false;

                StandardProfile profileWCAG211 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A12,
                    Description = Resources.OBNERIA_CHECKPOINT_A12_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG211);                
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAParagraphsTagVisual", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAParagraphsTagVisual", "Validate", "Begin");
            var validationResult = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAParagraphsTagVisual", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // All P elements in the model are collected; only their count and, in detailed mode,
            // each element itself are used.
            List<IModelElement> listParagraphs = ValidationUtilities.GetElementsOfType(model, ElementType.P);
            if (listParagraphs.Count > 0)
            {
                // This check has no PASSED outcome when enabled: paragraphs always lead to
                // USER_VERIFICATION.
                validationResult = ValidationResult.USER_VERIFICATION;
                // For example, with three paragraphs detailed mode adds three entries, each tied
                // to its paragraph, while the default adds one entry tied to no element.
                if (GenerateDetailedLog)
                {
                    //  Generate detailed log                
                    foreach (var item in listParagraphs)
                    {
                        var item2 = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_CHECKPOINT_A12_DESC, item);
                        resList.Add(item2);
                    }
                }
                else
                {
                    //  Log one entry in report
                    var item = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_CHECKPOINT_A12_DESC, null);
                    resList.Add(item);
                }
            }
            else
            {
                // A document without any P element is reported as a warning with no element
                // attached.
                var item = ValidationUtilities.CreateWarningEntry(sID, Resources.OBNERIA_NO_PARAGRAPHS_IN_DOC, null);
                resList.Add(item);
                validationResult = ValidationResult.WARNING;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAParagraphsTagVisual", "Validate", "Finish");
            return validationResult;
        }
    }
}
