/*
 * Treats every figure as a possible complex image and asks the user to verify it. Initialize sets
 * ValidationUtilities.GetFigures as the element getter and files the check under OBNERIA 2018
 * Section D checkpoint 4. GetElementSpecificName gives Figure as the handled element type. The
 * IModelElement overload of Validate, which overrides the base, forwards each element to the ITag
 * overload. That overload never inspects the figure: it always adds one user-verification entry
 * pointing at it and returns USER_VERIFICATION.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA Complex Images - Section D - Checkpoint 4
    /// </summary>
    class OBNERIAComplexImages : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator, ITagValidator
    {
        #region Inner types
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Figure };
        #endregion

        public OBNERIAComplexImages()
            : base()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "OBNERIAComplexImages", "Begin");
            // Cleared after the base constructor so that the first Initialize call always performs
            // this class's setup.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "OBNERIAComplexImages", "Finish");
        }
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_183";
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Properties.Resources.OBNERIA_COMPLEX_IMAGES_PASSED;
                NotApplicableMessage = Properties.Resources.OBNERIA_COMPLEX_IMAGES_NOT_APPLICABLE;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_D,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_D4,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_D4_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);

            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so a caller that changes the array changes
        /// the element types this validator reports as handled.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Validate", "Begin");
            // The argument's static type ITag selects the ITag overload below, so this call does
            // not recurse into this override.
            ValidationResult result = Validate(tag as ITag, ref resList);
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// OBNERIA recommends that “every graphic in a document be considered a complex image until proven otherwise. In this 
        /// context, complex images include graphs, charts, maps, diagrams, or other data visualization techniques that display 
        /// data sets in a graphical form
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Validate", "Begin");
            var result = ValidationResult.USER_VERIFICATION;
            // The prompt is the checkpoint description and the entry is tied to the figure, so
            // each figure yields exactly one entry.
            var resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.OBNERIA_CHECKPOINT_D4_DESC, tag);
            resList.Add(resultObject);
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexImages", "Validate", "Finish");
            return result;
        }
    }
}
