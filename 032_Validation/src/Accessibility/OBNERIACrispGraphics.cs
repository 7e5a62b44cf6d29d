/*
 * Flags every Figure and Formula element in the model for manual checking of graphic crispness
 * under OBNERIA layout checkpoint 2.7, because the check cannot be decided automatically.
 * Initialize sets the id, not-applicable message and OBNERIA profile once. Validate then collects
 * the supported elements and adds one user-verify entry per element, or a single not-applicable
 * entry when there are none.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;
using Validation.Structural;
using ValidationUtilities = Validation.ValidationUtilities;

namespace Validation.Accessibility
{
    internal class OBNERIACrispGraphics : StructuralValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Resetting Initialized here makes the first Initialize call set the id and profile, and
        /// later calls leave them as they are.
        /// </summary>
        public OBNERIACrispGraphics()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "OBNERIACrispGraphics", "Begin");
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "OBNERIACrispGraphics", "Finish");
        }

        /// <summary>
        /// One array drives both the element lookup in Validate and the types reported by
        /// GetElementSpecificName, so adding a type here widens both.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Figure, ElementType.Formula };
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CRISP_GRAPHICS;

                _id = "ACCESS_113";

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.OBNERIA,
                    CheckpointName = Validation.Properties.Resources.OBNERIA_2_LAYOUT_FORMATTING,
                    TestName = Validation.Properties.Resources.OBNERIA_2_7_CRISP_GRAPHICS,
                    Description = Validation.Properties.Resources.OBNERIA_2_7_CRISP_GRAPHICS_DESC
                };

                // This runs only inside the Initialized guard, so the OBNERIA key is added once
                // per instance.
                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Initialize", "Finish");
            return true;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "GetElementSpecificName", "Finish");
            // The same array instance is returned, not a copy.
            return _supportedElements;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Validate", "Begin");
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The list holds Formula elements as well as figures.
            List<IModelElement> figures = ValidationUtilities.GetAllElementsOfTypes(model, _supportedElements);

            if (!figures.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Nothing can pass or fail here. Each element gets its own user-verify entry, so three
            // figures and one formula give four entries and the result USER_VERIFICATION.
            foreach (var modelElement in figures)
            {
                ValidationResultObject vro = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.USER_VERIFY_CRISP_GRAPHICS, modelElement);
                resList.Add(vro);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACrispGraphics", "Validate", "Finish");
            return ValidationResult.USER_VERIFICATION;
        }
    }
}
