/*
 * Subclass of AppropriateAltTextFixObject that reverses the question and the conversion call. The
 * base constructor builds the Yes/No drop-down from GetDescription. Because that method is virtual
 * and overridden here, both the drop-down label and the key SetFixParameters looks up use this
 * class's wording. Fix reads the user's answer and, on "Yes", calls
 * ReplaceAltWithActualTextForElement through the overridden ReplaceRepresentaionText; on "No" it
 * records actual text as the better choice. A successful outcome marks both the validation result
 * and the first element with issues as VERIFIED_PASS.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    /// <summary>
    /// Mirror of the alternate text fix: the prompt asks whether alt text is the better choice,
    /// and "Yes" turns the actual text into alt text.
    /// </summary>
    internal class AppropriateActualTextFixObject : AppropriateAltTextFixObject
    {
        /// <summary>
        /// Create Actual Textor Remove it from the element
        /// </summary>
        /// <param name="remediationServices"></param>
        /// <param name="vObj"></param>
        public AppropriateActualTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
            : base(remediationServices, vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "AppropriateActualTextFixObject", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "AppropriateActualTextFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "GetDescription", "Begin");
            // The argument order is swapped from the base class, so the question asks about alt text.
            string strReturn = string.Format(Resources.ACTUAL_OR_ALTERNATE_TEXT_MORE_APPROPERIATE, Resources.ACTUAL_TEXT, Resources.ALT_TEXT);
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "GetDescription", "Finish");
            return strReturn;
        }
        

        /// <summary>
        /// Called only from Fix on the "Yes" path. Its boolean result decides whether the issue is
        /// marked verified.
        /// </summary>
        protected override bool ReplaceRepresentaionText(ITag tag)
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "ReplaceRepresentaionText", "Begin");
            bool bReturn = RemediationServices.ReplaceAltWithActualTextForElement(tag);
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "ReplaceRepresentaionText", "Finish");
            return bReturn;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "Fix", "Begin");
            bool bReturn = false;
            string tagType = string.Empty;

            // Must run before the checks below. It sets _userResult from the drop-down value
            // stored under the description label, and leaves it as it was when that value is
            // missing or is neither "Yes" nor "No".
            SetFixParameters();

            // No answer means the fix fails and the validation result stays untouched.
            if (!_userResult.HasValue)
                bReturn = false;
            else
            {
                // A "No" answer keeps actual text and succeeds without calling any service.
                if (!_userResult.Value)
                {
                    bReturn = true;
                    _moreAppropriateRep = Resources.ACTUAL_TEXT;
                    // Only the tag type name of the first element with issues is read here, for
                    // use in the verification comment.
                    tagType = (ValidationResu.GetElementsWithIssues().FirstOrDefault() as ITag).GetTagTypeName();
                }
                else
                {
                    // Set before the replacement is attempted so the comment names alt text. If
                    // the element is missing or is not an ITag, bReturn stays false and no status
                    // is written.
                    _moreAppropriateRep = Resources.ALT_TEXT;
                    List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
                    if (elementsWithIssues != null)
                    {
                        IModelElement element = elementsWithIssues.FirstOrDefault();
                        if (element != null && element is ITag)
                        {
                            ITag itag = element as ITag;
                            tagType = itag.GetTagTypeName();
                            bReturn = ReplaceRepresentaionText(itag);
                        }
                    }
                }
            }
            if (bReturn)
            {
                ValidationResu.Result = ValidationResult.VERIFIED_PASS;
                ValidationResu.Description = ValidationUtilities.ResManager.GetString(ValidationResult.VERIFIED_PASS.ToString());
                // The arguments are the chosen representation, the tag type name, then the other
                // of the two representations. For "Yes" that is ALT_TEXT, the tag type, then
                // ACTUAL_TEXT.
                ValidationResu.Comment = string.Format(ValidationUtilities.ResManager.GetString("ALT_ACTUAL_USER_CONFIRMED"), 
                    _moreAppropriateRep, tagType, (_moreAppropriateRep == Resources.ALT_TEXT) ? Resources.ACTUAL_TEXT : Resources.ALT_TEXT);
                // The status string is stored on the first element with issues, keyed by the
                // validator id.
                ValidationResu.GetElementsWithIssues().FirstOrDefault().SetVerificationStatus(ValidationResu.ValidatorId, ValidationResu.Result.ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "AppropriateActualTextFixObject", "Fix", "Finish");
            return bReturn;
        }
    }
}
