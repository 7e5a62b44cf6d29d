/*
 * Reports multimedia annotations as possible sources of flicker. Validate passes any element that
 * is not an annotation and any annotation whose subtype is not in MultimediaSubtypes. For the rest
 * it adds one entry, and the TreatFoundElementsAs property chooses whether that entry is a
 * failure, a warning or a request for user verification.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Base of the flicker checks: every multimedia annotation may flicker, and is reported with
    /// the status TreatFoundElementsAs; any other element passes.
    /// </summary>
    internal class FlickerAccessibility : AccessibilityValidatorImpl
    {
        /// <summary>
        /// LINQ Contains compares strings exactly and with case, so a subtype of "movie" is not
        /// matched and passes.
        /// </summary>
        protected static readonly string[] MultimediaSubtypes = { "Screen", "Movie", "Sound", "RichMedia", "3D" };

        public ValidationResult TreatFoundElementsAs
        {
            get { return (ValidationResult)GetProperty("TREAT_FLICKER_FOUND_ELEMENTS_AS"); }
            set { SetProperty("TREAT_FLICKER_FOUND_ELEMENTS_AS", value); }
        }

        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            IAnnotation annot = element as IAnnotation;
            if (annot == null || !MultimediaSubtypes.Contains(annot.GetSubtype()))
            {
                return ValidationResult.PASSED;
            }
            string message = string.Format(Resources.FLICKER_MSG, annot.GetSubtype());
            // Only FAILED and WARNING get their own entries. Every other setting, PASSED included,
            // falls to default and is reported as user verification.
            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED:
                    resList.Add(ValidationUtilities.CreateFailedEntry(sID, message, annot, MatterhornIndex));
                    break;
                case ValidationResult.WARNING:
                    resList.Add(ValidationUtilities.CreateWarningEntry(sID, message, annot, MatterhornIndex));
                    break;
                default:
                    resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, message, annot, MatterhornIndex));
                    return ValidationResult.USER_VERIFICATION;
            }
            // This line is reached only for FAILED or WARNING, so returning the property matches
            // the entry just added.
            return TreatFoundElementsAs;
        }
    }
}
