/*
 * Base fix for choosing between alt text and actual text on a tagged element;
 * AppropriateActualTextFixObject extends it. The constructor registers one Yes/No drop-down
 * labelled with GetDescription, and Fix later reads the chosen value from the fix parameters under
 * that same label, so the label must be identical at both calls. The decision is kept in the
 * protected _userResult and _moreAppropriateRep fields, which the subclass also uses.
 * ReplaceRepresentaionText is the virtual hook that performs the conversion.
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
    /// Fix action asking whether actual text suits an element better than its alt text. "Yes"
    /// turns the alt text into actual text; "No" keeps the element as it is. Both answers mark the
    /// issue as verified.
    /// </summary>
    internal class AppropriateAltTextFixObject : FixObjImpl
    {
        /// <summary>
        /// Null until SetFixParameters sees "Yes" (true) or "No" (false). Any other stored value,
        /// including the drop-down's "None" default, leaves it as it was.
        /// </summary>
        protected bool? _userResult;
        /// <summary>
        /// Name of the representation judged more appropriate. It becomes the first argument of the
        /// verification comment and selects the third argument.
        /// </summary>
        protected string _moreAppropriateRep = string.Empty;


        /// <summary>
        /// Assign a More Appropriate 
        /// </summary>
        /// <param name="remediationServices"></param>
        /// <param name="vObj"></param>
        public AppropriateAltTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "AppropriateAltTextFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "AppropriateAltTextFixObject", "Finish");
        }

        /// <summary>
        /// Called from the constructor. It adds the single drop-down whose label also serves as the
        /// key under which the user's choice comes back in _fixParameters.
        /// </summary>
        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "InitializeFixObjectGUI", "Begin");
            string strLabel = GetDescription();
            var labelElement = new FixObjectGUIElement()
            {
                Label = strLabel,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.YESNO,
                DefaultValue = "None"
            };
            _fixObjectGuiElements.Add(labelElement);
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "GetDescription", "Begin");
            // The argument order ALT_TEXT, ACTUAL_TEXT fills the question's placeholders; the
            // subclass swaps this order.
            string strReturn = string.Format(Resources.ACTUAL_OR_ALTERNATE_TEXT_MORE_APPROPERIATE, Resources.ALT_TEXT, Resources.ACTUAL_TEXT);
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "GetDescription", "Finish");
            return strReturn;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        /// <summary>
        /// Matching is exact and case-sensitive on the strings "Yes" and "No".
        /// </summary>
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "SetFixParameters", "Begin");
            string strLabel = GetDescription();
            if (_fixParameters.ContainsKey(strLabel))
            {
                if (_fixParameters[strLabel].ToString() == "Yes")
                    _userResult = true;
                else if (_fixParameters[strLabel].ToString() == "No")
                    _userResult = false;
            }
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "Fix", "Begin");
            bool bReturn = false;
            string tagType= string.Empty;
            
            SetFixParameters();

            // Without an answer the fix reports failure and the validation result is left
            // unchanged.
            if (!_userResult.HasValue)
                bReturn = false;
            else
            {
                // "No" keeps the current alt text and still counts as a successful,
                // user-confirmed outcome.
                if (!_userResult.Value)
                {
                    bReturn = true;
                    _moreAppropriateRep = Resources.ALT_TEXT;
                    // This branch calls no service; it only reads the first element's tag type
                    // name for the comment text.
                    tagType = (ValidationResu.GetElementsWithIssues().FirstOrDefault() as ITag).GetTagTypeName();
 
                }
                else
                {
                    _moreAppropriateRep = Resources.ACTUAL_TEXT;
                    // The conversion runs only when the first element with issues exists and is an
                    // ITag; otherwise bReturn stays false.
                    List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
                    if (elementsWithIssues != null)
                    {
                        IModelElement element = elementsWithIssues.FirstOrDefault();
                        if (element != null && element is ITag)
                        {
                            ITag itag = element as ITag;
                            tagType = itag.GetTagTypeName();
                            // Virtual dispatch: this class calls
                            // ReplaceActualWithAltTextForElement, while the subclass calls
                            // ReplaceAltWithActualTextForElement.
                            bReturn = ReplaceRepresentaionText(itag);
                        }
                    }
                }
            }
            // Only a successful outcome rewrites the result. The Description is the resource
            // string named after the enum value VERIFIED_PASS.
            if (bReturn)
            {
                ValidationResu.Result = ValidationResult.VERIFIED_PASS;
                ValidationResu.Description = ValidationUtilities.ResManager.GetString(ValidationResult.VERIFIED_PASS.ToString());
                ValidationResu.Comment = string.Format(ValidationUtilities.ResManager.GetString("ALT_ACTUAL_USER_CONFIRMED"), 
                    _moreAppropriateRep, tagType, (_moreAppropriateRep == Resources.ALT_TEXT) ? Resources.ACTUAL_TEXT : Resources.ALT_TEXT);
                ValidationResu.GetElementsWithIssues().FirstOrDefault().SetVerificationStatus(ValidationResu.ValidatorId, ValidationResu.Result.ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "Fix", "Finish");
            return bReturn;
        }
        

        /// <summary>
        /// Conversion hook for the "Yes" answer; the subclass overrides it to call the opposite
        /// service method.
        /// </summary>
        protected virtual bool ReplaceRepresentaionText(ITag tag)
        {
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "ReplaceRepresentaionText", "Begin");
            bool bReturn = RemediationServices.ReplaceActualWithAltTextForElement(tag);
            ActionLogger.GetInstance.Log("Remediation", "AppropriateAltTextFixObject", "ReplaceRepresentaionText", "Finish");
            return bReturn;
        }
    }
}
