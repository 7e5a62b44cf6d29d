/*
 * Checks that image and form XObject elements sit under an allowed parent, and reports the outcome
 * against one standard profile. Initialize must run first: it sets getMethod, the messages, the id
 * and the allowed-parent array. Validate(IModel) then fetches the elements and passes each one to
 * the single-element overload, which hands it to the inherited ValidateParent. The per-element
 * results are folded into one status. In detailed mode every entry goes to the caller's list and
 * gets a fix id; otherwise failures are only counted and reported in one summary entry.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;
using Validation.Structural;

namespace Validation.Accessibility
{
    class ImagesAccessibilityFigureParent : StructuralValidatorImpl
    {
        /// <summary>
        /// Element types this check is associated with; GetElementSpecificName returns this array.
        /// </summary>
        protected ElementType[] _supportedElements =
        {
            ElementType.Image, 
            ElementType.FormXObject
        };

        /// <summary>
        /// Parent element types accepted for a checked element. Initialize assigns this same array
        /// to the base field _allowedParents, so both fields refer to one array and a change made
        /// through either one is visible through both.
        /// </summary>
        protected ElementType[] allowedParents =
        {
            ElementType.Document,
            ElementType.MarkedContainer,
            ElementType.Form,
            ElementType.Figure,
            ElementType.Artifact,
            ElementType.Formula, 
            ElementType.Annotation, 
        };

        /// <summary>
        /// The setup runs only once per instance. Once Initialized is true, later calls only log
        /// and return true, so the profile is added to _standardProfiles a single time.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Initialize", "Begin");

            // If validator has never been initialized
            if (!Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetImages;
                PassedMessage = Validation.Properties.Resources.IMAGES_ACCESSIBILITY_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;
                _id = "ACCESS_2";
                _allowedParents = allowedParents;
                // Detailed mode is the default, so each element's entries go straight into the
                // caller's list unless this flag is changed later.
                GenerateDetailedLog = true;

                StandardProfile sProfile = new StandardProfile();
                sProfile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                sProfile.StandardName = Resources.PDF_UA_1;
                sProfile.CheckpointName = Resources.PDF_UA_7_3_GRAPHICS;
                sProfile.TestName = Resources.PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES;
                sProfile.Description = Resources.PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, sProfile);

            }

            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Initialize", "Finish");

            return true;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }
        
        /// <summary>
        /// Checks one element by delegating to the inherited ValidateParent. Its entries are
        /// appended to whichever list is passed in; Validate(IModel) passes either the caller's
        /// list or a scratch list.
        /// </summary>
        public ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Begin");

            ValidationResult validationResult = ValidateParent(tag, ref resList);

            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Finish");

            return validationResult;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Begin");

            ValidationResult isValid = ValidationResult.PASSED;

            if (Enabled == false)
            {
                ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> list = getMethod(model);

            // A null list and an empty list are handled the same way: one not-applicable entry is
            // added, NOT_APPLICABLE is returned, and no passed entry is written.
            if (list == null || (list.Count == 0))
            {
                ValidationResultObject resObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObject);

                ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            // Scratch list used in non-detailed mode. Its entries never reach the caller; only the
            // failure count in listCount is kept from them.
            List<ValidationResultObject> failedResList = new List<ValidationResultObject>();

            long listCount = 0;

            foreach (IModelElement tag in list)
            {
                if(GenerateDetailedLog)
                {
                    // FAILED wins as soon as it appears. USER_VERIFICATION and WARNING each
                    // overwrite the status only while nothing has failed, so between those two the
                    // later one wins. For example, WARNING then USER_VERIFICATION gives
                    // USER_VERIFICATION, while FAILED then WARNING stays FAILED.
                    ValidationResult result = Validate(tag, ref resList);

                    if (result == ValidationResult.FAILED)
                    {
                        isValid = ValidationResult.FAILED;
                    }
                    else if (result == ValidationResult.USER_VERIFICATION && isValid != ValidationResult.FAILED) //only use userverify for overall if nothing failed
                    {
                        isValid = ValidationResult.USER_VERIFICATION;
                    }
                    else if (result == ValidationResult.WARNING && isValid != ValidationResult.FAILED) //only use warning for overall if nothing failed
                    {
                        isValid = ValidationResult.WARNING;
                    }
                }
                else
                {
                    // in non detailed mode we are only looking for failures. The rest can be passed 
                    // this is done for speed
                    ValidationResult result = Validate(tag, ref failedResList);

                    if (result == ValidationResult.FAILED)
                    {
                        listCount++;
                        isValid = ValidationResult.FAILED;
                    }
                }
            }

            // This pass runs before the passed entry is added, so the passed entry never gets a
            // fix id. Every entry already in resList with this sID gets one, including any that
            // were present before this call.
            if (GenerateDetailedLog)
            {
                // Add Fix Object IDs
                var entries = resList.Cast<ValidationResultObject>()
                    .Where(resObj => resObj.ValidatorId == sID).ToList();
                foreach (var entry in entries)
                {
                    entry.FixObjectId = FixObjectIds.IMAGE_NOT_IN_FIG_FORMULA_OR_ARTIFACTED;
                }
            }
            else
            {
                // In non-detailed mode, failures collapse into one failed entry that carries the
                // count and points at no element. For example, three failing images give a single
                // entry formatted with 3.
                if (listCount > 0 && isValid == ValidationResult.FAILED)
                {
                    ValidationResultObject resObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.INVALID_PARENT_NON_DETAILED,listCount), null, MatterhornIndex);
                    isValid = ValidationResult.FAILED;
                    resList.Add(resObject);
                }
            }

            // Add resObject when passed.
            if (isValid == ValidationResult.PASSED)
            {
                ValidationResultObject resObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObject);
            }

            ActionLogger.GetInstance.Log("Validation", "ImagesAccessibilityFigureParent", "Validate", "Finish");

            return isValid;
        }

        /// <summary>
        /// Returns the _supportedElements array itself rather than a copy, so a caller that edits
        /// it changes this instance's array.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            return _supportedElements;
        }
    }
}
