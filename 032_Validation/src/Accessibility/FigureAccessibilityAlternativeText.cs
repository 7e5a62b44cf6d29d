/*
 * Checks that each Figure tag offers a text alternative. Initialize sets the checkpoint id, the
 * figure source and the messages, and registers the Section 508 profile. The element overload of
 * Validate casts to ITag and hands over to the tag overload. That overload fails a figure that has
 * neither Alt nor ActualText, and otherwise records the text it has for the user to confirm.
 * GetElementSpecificName reports the element types the check handles.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Base of the figure alternative-text checks: a figure with neither alternative nor actual
    /// text fails; otherwise the user verifies the text it has.
    /// </summary>
    internal class FigureAccessibilityAlternativeText : AccessibilityValidatorImpl, ITagValidator
    {
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Figure };

        public override bool Initialize()
        {
            // The Initialized flag makes later calls return true without resetting the fields or
            // adding the Section 508 profile a second time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_8";
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Resources.FIGURES_ALT_NOT_APPLICABLE;
                _standardProfiles.Add(Standards.S508, new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.S508,
                    CheckpointName = Resources.S508_A,
                    TestName = Resources.S508_A_FIGURE,
                    Description = Resources.S508_A_FIGURE_DESC
                });
            }
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            return _supportedElements;
        }

        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            // Callers must pass only ITag elements, because this direct cast throws
            // InvalidCastException for any other element.
            return Validate((ITag)element, ref resList);
        }

        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            // Failure needs both texts to be missing; either one alone is enough to reach user
            // verification.
            if (!tag.HasAltText() && !tag.HasActualText())
            {
                ValidationResultObject failed = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_FIGURE_NO_ALT, tag.GetTagTypeName()), tag, "13-004");
                failed.FixObjectId = FixObjectIds.ELEMENT_NO_ALTERNATIVE_TEXT;
                resList.Add(failed);
                return ValidationResult.FAILED;
            }
            // Alt text wins when both exist: a figure with Alt "Chart" and some ActualText shows
            // "Chart", labelled "Alt".
            string text = tag.HasAltText() ? tag.GetAltText() : tag.GetActualText();
            resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, tag.HasAltText() ? "Alt" : "Actual Text", text), tag));
            // This overload never returns PASSED, because whether the text suits the figure is not
            // checked here.
            return ValidationResult.USER_VERIFICATION;
        }
    }
}
