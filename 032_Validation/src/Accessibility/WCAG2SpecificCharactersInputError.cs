using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Base of the input-error identification check: a form field must describe its expected
    /// input in its tooltip. A field without a tooltip fails; the user verifies the others.
    /// </summary>
    internal class WCAG2SpecificCharactersInputError : AccessibilityValidatorImpl
    {
        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            IAnnotation annot = element as IAnnotation;
            IWidgetAnnotationExtendedAttributes widget = annot?.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
            if (widget != null && widget.HasTooltip() && !string.IsNullOrWhiteSpace(widget.GetTooltip()))
            {
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.OBNERIA_TOOLTIP_FORMAT_REQ_USER_VERIFY, widget.GetTooltip()), element));
                return ValidationResult.USER_VERIFICATION;
            }
            ValidationResultObject failed = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_NO_ATTRIBUTE, "Form Annotation", "TU (Tooltip)"), element);
            failed.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
            resList.Add(failed);
            return ValidationResult.FAILED;
        }
    }
}
