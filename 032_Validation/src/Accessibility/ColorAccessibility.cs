using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Base of the colour checks. Whether colour alone carries meaning cannot be read from the
    /// model, so the user verifies it: one entry for the document, or one per page with detailed
    /// logs.
    /// </summary>
    internal class ColorAccessibility : AccessibilityValidatorImpl
    {
        public int ColorTolerance
        {
            get { return (int)GetProperty("COLOR_TOLERANCE"); }
            set { SetProperty("COLOR_TOLERANCE", value); }
        }

        public bool GenerateDetailedLog
        {
            get { return (bool)GetProperty("GENERATE_DETAILED_LOGS"); }
            set { SetProperty("GENERATE_DETAILED_LOGS", value); }
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            if (!Enabled)
            {
                return ValidationResult.SKIPPED;
            }
            if (model.GetNumberOfPages() == 0)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                return ValidationResult.NOT_APPLICABLE;
            }
            if (!GenerateDetailedLog)
            {
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, Resources.COLOR_USER_VERIFY_SINGLE_ENTRY, model));
                return ValidationResult.USER_VERIFICATION;
            }
            foreach (IModelElement page in ValidationUtilities.GetPages(model))
            {
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, Resources.COLOR_USER_VERIFY, page));
            }
            return ValidationResult.USER_VERIFICATION;
        }
    }
}
