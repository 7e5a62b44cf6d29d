/*
 * Checks OBNERIA checkpoint 2.3 on decorative images in two passes. The first pass runs the
 * inherited per-image check on every image from getMethod and gives the entries for this validator
 * the fix for images outside a figure or formula and not artifacted. The second pass fails every
 * Figure or Formula that has no alt, actual or expansion text. In detailed mode it writes one
 * failed entry per element; otherwise it summarizes counts per type at the end.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;
using ElementType = CyviDor.Model.ElementType;

namespace Validation.Accessibility
{
    internal class OBNERIADecorativeImages : ImagesAccessibilityFigureParent
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetImages;
                PassedMessage = Resources.IMAGES_ACCESSIBILITY_PASSED;
                NotApplicableMessage = Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;

                _id = "ACCESS_119";

                _allowedParents = allowedParents;

                // With detailed logging on, the second pass writes one failed entry per element
                // instead of per-type counts.
                GenerateDetailedLog = true;
                    
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_2_LAYOUT_FORMATTING,
                    TestName = Resources.OBNERIA_2_3_DECORATIVE_IMAGES,
                    Description = Resources.OBNERIA_2_3_DECORATIVE_IMAGES_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> images = getMethod(model);

            // A null or empty image list ends the check with a not-applicable entry, so figures
            // and formulas are not examined in that case.
            if (images == null || images.Count == 0)
            {
                ValidationResultObject resObjNA = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObjNA);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (var image in images)
            {
                // FAILED sticks once set. USER_VERIFICATION and WARNING overwrite each other, so
                // when nothing failed, the last of them seen wins.
                ValidationResult validationResult = Validate(image, ref resList);

                if (validationResult == ValidationResult.FAILED)
                {
                    result = ValidationResult.FAILED;
                }
                else if (validationResult == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
                else if (validationResult == ValidationResult.WARNING && result != ValidationResult.FAILED)
                {
                    result = ValidationResult.WARNING;
                }
            }

            // Every entry in resList with this validator's id gets this fix id, including the ones
            // the per-image pass just added. ToList collects the matches before they are changed.
            foreach (var obj in resList.Cast<ValidationResultObject>().Where(resObj => resObj.ValidatorId == sID).ToList())
            {
                obj.FixObjectId = FixObjectIds.IMAGE_NOT_IN_FIG_FORMULA_OR_ARTIFACTED;
            }

            // The image list is replaced by figures and formulas for the text-alternative pass,
            // with formulas appended after figures.
            images = ValidationUtilities.GetFigures(model);
            images.AddRange(ValidationUtilities.GetFormula(model));

            // An element is picked only when alt, actual and expansion text are all missing, so
            // any one of them keeps it out.
            List<ITag> figuresMissingCaptions =
                images.Cast<ITag>().Where(fig => fig.HasAltText() == false
                                                && fig.HasActualText() == false
                                                && fig.HasExpansionText() == false).ToList();

            long figureCounter = 0;
            long formulaCounter = 0;
            foreach (ITag famig in figuresMissingCaptions)
            {
                if (GenerateDetailedLog)
                {
                    ValidationResultObject resObject = ValidationUtilities.CreateFailedEntry(sID,
                        string.Format(Resources.OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE, famig.GetTagTypeName()), famig);
                    resObject.FixObjectId = FixObjectIds.ELEMENT_NO_ALTERNATIVE_TEXT;
                    resList.Add(resObject);
                    result = ValidationResult.FAILED;
                }
                else
                {
                    // Anything that is not a Figure is counted as a formula, since the list was
                    // built from figures and formulas.
                    if (famig.GetElementType() == ElementType.Figure)
                    {
                        figureCounter++;
                    }
                    else
                    {
                        formulaCounter++;
                    }
                    result = ValidationResult.FAILED;
                }
            }

            // Summary entries are written only in non-detailed mode, one per type with a nonzero
            // count. For example, 2 figures and 0 formulas give a single entry with count 2.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }
            else if (result == ValidationResult.FAILED && !GenerateDetailedLog)
            {
                if (figureCounter > 0)
                {
                    ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID,
                        string.Format(Resources.OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE_NON_DETAILED, figureCounter, "Figure"), null);
                    resList.Add(resObj);
                }
                if (formulaCounter > 0)
                {
                    ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID,
                        string.Format(Resources.OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE_NON_DETAILED, formulaCounter, "Formula"), null);
                    resList.Add(resObj);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImages", "Validate", "Finish");
            return result;
        }
    }
}
