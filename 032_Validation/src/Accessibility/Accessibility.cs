/*
 * Three accessibility checks over a document model, each marked with the Validator attribute and
 * set up in Initialize, which sets the id, the element getter stored in getMethod, the result
 * messages and one standard profile. The constructor leaves Initialized false, and Initialize has
 * to run before the model-level Validate, because that method calls getMethod. Form widget
 * annotations go through WidgetAnnotationsTooltipOrAlt, which combines the per-widget results into
 * one outcome. Non-interactive Form tags are checked for role, checked state and description, and
 * every figure yields a user verification entry. Entries are appended to the caller's resList, and
 * the returned value summarizes them.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using Logger = LoggerLibrary.ActionLogger;
using Validation.Properties;
using System.Linq;

namespace Validation.Accessibility
{
    /// <summary>
    /// Verifies that each interactive form widget annotation defines a Tooltip entry or annotation's parent tag has an Alt text entry
    /// </summary>
    /// <seealso cref="IAccessibilityValidator" />
    [Validator]
    class WidgetAnnotationsTooltipOrAlt : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Only annotation elements are reported as handled by this validator, through
        /// GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annotation };
        /// <summary>
        /// Leaves Initialized false so that the first Initialize call performs the setup.
        /// </summary>
        public WidgetAnnotationsTooltipOrAlt()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "WidgetAnnotationsTooltipOrAlt", Constants.LOG_BEGIN);
            Initialized = false;
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "WidgetAnnotationsTooltipOrAlt", Constants.LOG_FINISH);
        }

        /// <summary>
        /// Runs the setup once and registers the S508 profile under Standards.S508. Later calls
        /// skip the block and still return true.
        /// </summary>
        public override bool Initialize()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Initialize", Constants.LOG_BEGIN);
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_4";
                // The model-level Validate calls this delegate. Until Initialize has run it is
                // unset, and calling it there would throw.
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");
                StandardProfile accessibilityProfile = new StandardProfile();
                accessibilityProfile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                accessibilityProfile.StandardName = Resources.S508;
                accessibilityProfile.CheckpointName = Resources.S508_N;
                accessibilityProfile.TestName = Resources.S508_N_TOOLTIP;
                accessibilityProfile.Description = Resources.S508_N_TOOLTIP_DESC;
                _standardProfiles.Add(Standards.S508, accessibilityProfile);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Initialize", Constants.LOG_FINISH);
            return true;
        }

        /// <summary>
        /// Whether the parent tag's Alt text stands in for a missing tooltip.
        /// </summary>
        protected virtual bool AcceptsParentAlt { get { return true; } }

        /// <summary>
        /// Returns the same array instance stored in _supportedElements on every call.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "GetElementSpecificName", Constants.LOG_BEGIN);
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "GetElementSpecificName", Constants.LOG_FINISH);
            return _supportedElements;
        }

        /// <summary>
        /// Reports on a tag's Alt text. A non-empty Alt adds one user verification entry quoting
        /// the value and returns USER_VERIFICATION. A null or empty Alt adds one entry and returns
        /// its result: a failure, or a warning when bWarningOnly is true. Validate calls it only
        /// for a parent whose Alt is non-empty and passes false, so from there it always yields
        /// USER_VERIFICATION.
        /// </summary>
        protected ValidationResult ValidateParentTag(ITag tag, ref List<ValidationResultObject> resList, bool bWarningOnly)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "ValidateParentTag", Constants.LOG_BEGIN);
            ValidationResult validationResult = ValidationResult.PASSED;
            if ((string.IsNullOrEmpty(tag.GetAltText())))
            {
                ValidationResultObject resultObject = null;
                if (false == bWarningOnly)
                {
                    validationResult = ValidationResult.FAILED;
                    // Both branches use the same missing-Alt message text. Only the entry kind and
                    // the returned result differ.
                    resultObject = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.FAILED_NO_ATTRIBUTE, "Form tag", "Alt"), tag);
                }
                else
                {
                    validationResult = ValidationResult.WARNING;
                    resultObject = ValidationUtilities.CreateWarningEntry(sID, String.Format(Resources.FAILED_NO_ATTRIBUTE, "Form tag", "Alt"), tag);
                }

                resList.Add(resultObject);
            }
            else
            {
                //User Verify
                validationResult = ValidationResult.USER_VERIFICATION;
                // The message carries the actual Alt text so the user can judge whether it
                // describes the field.
                ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "Alt", tag.GetAltText()), tag);
                resList.Add(resultObject);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "ValidateParentTag", Constants.LOG_FINISH);
            return validationResult;
        }

        /// <summary>
        /// Per-widget check: a non-empty tooltip (TU) or parent tag Alt text gives a user
        /// verification entry, otherwise a failure. This method never returns PASSED.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_BEGIN);
            ValidationResult validationResult = ValidationResult.PASSED;
            // The cast throws InvalidCastException for any element that is not an IAnnotation, so
            // this overload expects annotation elements.
            IAnnotation anno = (IAnnotation)tag;
            // Starts empty so that annotations without widget extended attributes take the
            // missing-tooltip path.
            string formTooltip = "";
            // Only widget extended attributes carry a tooltip. Any other kind of extended
            // attributes leaves formTooltip empty.
            if (anno.GetExtendedAttributes() is IWidgetAnnotationExtendedAttributes)
            {
                //examine the extended attributes of  the annotation, TU can be under widget annotation
                formTooltip = ((IWidgetAnnotationExtendedAttributes)anno.GetExtendedAttributes()).GetTooltip();
            }
            // A missing tooltip falls back to the parent tag's Alt text through ValidateParentTag,
            // and fails only when that is missing too.
            if (string.IsNullOrEmpty(formTooltip))
            {
                // parentTag stays null when the parent is not an ITag, which rules out the Alt
                // fallback below.
                ITag parentTag = null;
                string parentFormId = null;
                if (tag.GetParent() is ITag)
                {
                    parentTag = tag.GetParent() as ITag;
                    // The form id is collected only for a parent of type Form. For other parents
                    // it stays null, and the failure entry then carries null AdditionalInfo.
                    if (parentTag.GetElementType() == ElementType.Form)
                    {
                        parentFormId = ValidationUtilities.GetLogicalText(parentTag, "");
                    }
                }
                // The fallback needs all three conditions. A subclass can switch it off through
                // AcceptsParentAlt, and a null parent or empty Alt goes on to the failure.
                // Example: a widget with no tooltip whose parent Form tag has Alt "Name field"
                // gets one user verification entry from ValidateParentTag and no failure.
                if (AcceptsParentAlt && parentTag != null && !string.IsNullOrEmpty(parentTag.GetAltText()))
                {
                    // The finish entry is logged here because this branch returns early.
                    Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_FINISH);
                    return ValidateParentTag(parentTag, ref resList, false);
                }
                validationResult = ValidationResult.FAILED;
                // The failure names the missing TU attribute on the annotation itself, not on its
                // parent.
                ValidationResultObject resultObject = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.FAILED_NO_ATTRIBUTE, "Form Annotation", "TU"), tag, Constants.ERROR_CODE_28_005);
                // Attaches a fix identifier and the parent form's logical text, or null, to the
                // failure entry.
                resultObject.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                resultObject.AdditionalInfo = parentFormId;
                resList.Add(resultObject);
            }
            else
            {
                //User Verify
                ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "TU", formTooltip), tag);
                // A non-empty tooltip is never judged automatically; its text is quoted for the
                // user to verify.
                validationResult = ValidationResult.USER_VERIFICATION;
                resList.Add(resultObject);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_FINISH);
            return validationResult;
        }

        /// <summary>
        /// Returns SKIPPED with no entries when disabled. Returns NOT_APPLICABLE with one entry
        /// when no element has an ITag parent. Otherwise it validates every element and folds the
        /// per-element results into one.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_BEGIN);
            ValidationResult validationResult = ValidationResult.PASSED;
            if (Enabled == false)
            {
                Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_FINISH);
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> elements = getMethod(model);
            // The applicability test counts only elements with an ITag parent, but once one exists
            // the loop visits all elements. Example: three widgets, one of them under a tag, run
            // Validate on all three.
            if (elements == null || elements.Count(e => { return e.GetParent() is ITag; }) == 0)
            {
                ValidationResultObject resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_FINISH);
                return ValidationResult.NOT_APPLICABLE;
            }
            // Per-element entries accumulate in the same resList across iterations.
            foreach (IModelElement tag in elements)
            {
                ValidationResult result = Validate(tag, ref resList);
                // Once FAILED is set, later results cannot replace it. Otherwise the latest
                // USER_VERIFICATION or WARNING wins: USER_VERIFICATION then WARNING gives WARNING,
                // while WARNING then USER_VERIFICATION gives USER_VERIFICATION. A PASSED result
                // changes nothing.
                if (result == ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.FAILED;
                }
                else if (result == ValidationResult.USER_VERIFICATION && validationResult != ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.USER_VERIFICATION;
                }
                else
                {
                    if (result == ValidationResult.WARNING && validationResult != ValidationResult.FAILED)
                    {
                        validationResult = ValidationResult.WARNING;
                    }
                }
            }
            // The passed entry is added only when no element returned FAILED, USER_VERIFICATION or
            // WARNING. A run that does not pass therefore leaves only the per-element entries.
            if (validationResult == ValidationResult.PASSED)
            {
                ValidationResultObject resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "WidgetAnnotationsTooltipOrAlt", "Validate", Constants.LOG_FINISH);
            return validationResult;
        }
    }

    /// <summary>
    ///  Verifies that non-interactive form widget are prohibited the use for form data entry.
    /// </summary>
    /// <seealso cref="IAccessibilityValidator" />
    /// <seealso cref="ITagValidator" />
    [Validator]
    class NonInteractiveFormsAccessibility : AccessibilityValidatorImpl, ITagValidator
    {
        /// <summary>
        /// Form tags are the element type this validator handles.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Form };
        /// <summary>
        /// Roles are matched with exact, case-sensitive string equality against these four values.
        /// </summary>
        protected string[] _supportedRoles = { ValidationUtilities.RadioButton, ValidationUtilities.Checkbox, ValidationUtilities.PushButton, ValidationUtilities.TextValueField };
        /// <summary>
        /// The allowed Checked values for checkbox and radio button roles. Any other non-empty
        /// value fails.
        /// </summary>
        protected string[] _checkedValues = { ValidationUtilities.On, ValidationUtilities.Off, ValidationUtilities.Neutral };

        public NonInteractiveFormsAccessibility()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "NonInteractiveFormsAccessibility", Constants.LOG_BEGIN);
            Initialized = false;
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "NonInteractiveFormsAccessibility", Constants.LOG_FINISH);
        }

        /// <summary>
        /// One-time setup that registers the PDF_UA_1 profile under Standards.PDF_UA_1, with
        /// ValidationUtilities.GetForms as the element source. Repeated calls skip the block and
        /// return true.
        /// </summary>
        public override bool Initialize()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Initialize", Constants.LOG_BEGIN);
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_62";
                getMethod = ValidationUtilities.GetForms;
                PassedMessage = Resources.NONINTERACTIVE_FORMS_PASSED;
                NotApplicableMessage = Resources.NONINTERACTIVE_FORMS_NOT_APPLICABLE;
                StandardProfile accessibilityProfile = new StandardProfile() 
                { 
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY, 
                    StandardName = Resources.PDF_UA_1, 
                    CheckpointName = Resources.PDF_UA_7_14_NONINTERACTIVE_FORMS, 
                    TestName = Resources.PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD, 
                    Description = Resources.PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD_DESC 
                };

                _standardProfiles.Add(Standards.PDF_UA_1, accessibilityProfile);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Initialize", Constants.LOG_FINISH);
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "GetElementSpecificName", Constants.LOG_BEGIN);
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "GetElementSpecificName", Constants.LOG_FINISH);
            return _supportedElements;
        }

        /// <summary>
        /// Casts to ITag, which throws InvalidCastException for other elements, and delegates to
        /// the ITag overload. The finish entry is logged before that overload runs.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Validate", Constants.LOG_BEGIN);

            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Validate", Constants.LOG_FINISH);
            return Validate((ITag)tag, ref resList);
        }

        /// <summary>
        /// Checks one Form tag in order: applicability, role, the checked state for checkbox and
        /// radio roles, then description. Role and description are judged independently, so one
        /// form can add two entries.
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Validate", Constants.LOG_BEGIN);
            ValidationResult validationResult = ValidationResult.PASSED;

            //308: If Form contains at least one Annot -> Not Applicable
            bool notApplicable = tag.Cast<IModelElement>().Where(element => element.GetElementType() == ElementType.Annotation && (element as IAnnotation).GetSubtype() == "Widget").ToList().FirstOrDefault() != null;
            // A Form holding at least one Widget annotation among its children returns
            // NOT_APPLICABLE at once and adds no entry to resList.
            if (notApplicable)
            {
                Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Validate", Constants.LOG_FINISH);
                return ValidationResult.NOT_APPLICABLE;
            }

            IFormTagExtendedAttributes formExtended = tag.GetExtendedAttributes() as IFormTagExtendedAttributes;
            // Missing extended attributes, or extended attributes of a non-form kind, are treated
            // the same as an empty role.
            string role = formExtended != null ? formExtended.GetRole() : string.Empty;

            // Null and empty roles both fail, and the failure carries the role-and-checked fix id.
            if (string.IsNullOrEmpty(role))
            {
                //302: If Form does not have a Role or is not specified -> Fail
                ValidationResultObject failResult =
                  ValidationUtilities.CreateFailedEntry(sID, Resources.NONINTERACTIVE_FORMS_NO_ROLE_FAILED, tag, Constants.ERROR_CODE_24_001);
                resList.Add(failResult);
                failResult.FixObjectId = FixObjectIds.PRINTFIELD_ROLE_CHECKED;
                validationResult = ValidationResult.FAILED;
            }
            else if (!_supportedRoles.Contains(role))
            {
                //303: If Role is not PushButton, Checkbox, RadioButton, TextValueField -> Fail
                ValidationResultObject failResult =
                  ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.NONINTERACTIVE_FORMS_INVALID_ROLE_FAILED, role), tag, Constants.ERROR_CODE_24_001);
                failResult.FixObjectId = FixObjectIds.PRINTFIELD_ROLE_CHECKED;
                resList.Add(failResult);
                validationResult = ValidationResult.FAILED;
            }
            else
            {
                //308.1: Checked vs Value
                string checkedValue = formExtended.GetChecked();
                // formExtended is non-null here, because a non-empty role can only have come from
                // it.
                ValidationResultObject result = null;

                // PushButton and TextValueField need no Checked value, so those roles add no entry
                // at this stage.
                if (role == ValidationUtilities.Checkbox || role == ValidationUtilities.RadioButton)
                {
                    if (string.IsNullOrEmpty(checkedValue))
                    {
                        // 308.1: Checkbox no Checked -> Fail
                        result = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.NONINTERACTIVE_FORMS_RADIO_CHECK_NO_CHECKED_FAILED, role), tag, Constants.ERROR_CODE_24_001);
                        result.FixObjectId = FixObjectIds.PRINTFIELD_ROLE_CHECKED;
                        resList.Add(result);
                        validationResult = ValidationResult.FAILED;
                    }
                    else if (!_checkedValues.Contains(checkedValue))
                    {
                        //309: If Role == Checkbox || Role == RadioButton -> Fail if Checked value invalid
                        result = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.NONINTERACTIVE_FORMS_RADIO_CHECK_INVALID_CHECKED_FAILED, role, checkedValue), tag, Constants.ERROR_CODE_24_001);
                        result.FixObjectId = FixObjectIds.PRINTFIELD_ROLE_CHECKED;
                        resList.Add(result);
                        validationResult = ValidationResult.FAILED;
                    }
                }
            }

            //304: If no Description -> Fail
            //305: If Description != null -> User Verification
            string description = formExtended != null ? formExtended.GetDescription() : string.Empty;
            // Runs even when the role checks failed. Example: a form with no role and no
            // description adds two failed entries and returns FAILED.
            if (string.IsNullOrEmpty(description))
            {
                ValidationResultObject failResult =
                 ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.NONINTERACTIVE_FORMS_NO_DESCRIPTION), tag, Constants.ERROR_CODE_24_001);
                // The description failure uses its own fix id, separate from the one for role and
                // checked failures.
                failResult.FixObjectId = FixObjectIds.PRINTFIELD_DESCRIPTION;
                resList.Add(failResult);
                validationResult = ValidationResult.FAILED;
            }
            else
            {
                ValidationResultObject result = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(Resources.NONINTERACTIVE_FORMS_DESCRIPTION_USER_VERIFY, description), tag, Constants.ERROR_CODE_24_001);
                resList.Add(result);
                // A present description adds a user verification entry, but it never downgrades a
                // FAILED set by the role checks.
                if (validationResult != ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.USER_VERIFICATION;
                }
            }

            Logger.GetInstance.Log(Constants.APP_NAME, "NonInteractiveFormsAccessibility", "Validate", Constants.LOG_FINISH);
            return validationResult;
        }
    }

    /// <seealso cref="IAccessibilityValidator" />
    [Validator]
    class PDFUAGraphicsMostAccessibleRepresentation : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Figures are the element type this validator handles.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Figure};

        public PDFUAGraphicsMostAccessibleRepresentation()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "PDFUAGraphicsMostAccessibleRepresentation", Constants.LOG_BEGIN);
            Initialized = false;
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "PDFUAGraphicsMostAccessibleRepresentation", Constants.LOG_FINISH);
        }

        /// <summary>
        /// Decides nothing on its own: every figure gets one user verification entry and
        /// USER_VERIFICATION, whatever its content.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "Validate", Constants.LOG_BEGIN);
            ValidationResult validationResult = ValidationResult.USER_VERIFICATION; 

            ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.USER_VERIFY_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION, tag, "13-007");
            resList.Add(resultObject);

            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "Validate", Constants.LOG_FINISH);
            return validationResult;
        }

        public ElementType[] GetElementSpecificName()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "GetElementSpecificName", Constants.LOG_BEGIN);
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "GetElementSpecificName", Constants.LOG_FINISH);
            return _supportedElements;
        }

        /// <summary>
        /// Reports this validator as an accessibility check.
        /// </summary>
        public override ValidatorType Type { get { return ValidatorType.ACCESSIBILITY; } }

        /// <summary>
        /// One-time setup with id ACCESS_104, figures from ValidationUtilities.GetFigures, and the
        /// PDF_UA_1 graphics profile. Repeated calls skip the block and return true.
        /// </summary>
        public override bool Initialize()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "Initialize", Constants.LOG_BEGIN);
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_104";
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_PASSED;
                NotApplicableMessage = Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_NOT_APPLICABLE;
                StandardProfile accessibilityProfile = new StandardProfile() { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_3_GRAPHICS, TestName = Resources.PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION, Description = Resources.PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_DESC };

                _standardProfiles.Add(Standards.PDF_UA_1, accessibilityProfile);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "PDFUAGraphicsMostAccessibleRepresentation", "Initialize", Constants.LOG_FINISH);
            return true;
        }
    }

}
