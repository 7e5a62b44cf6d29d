/*
 * Checks that each list nested inside another list sits under a label or list body rather than
 * directly under a list item or outside any list part. Validate(IModel) gathers lists with
 * getMethod and passes each to Validate(ITag). That method finds L elements inside the list and
 * sends each one to ValidateNestedList, which walks up through its ancestors. Results are merged
 * with FAILED over WARNING over USER_VERIFICATION over PASSED, and all entries go into the shared
 * resList. Initialize must run first, since it sets getMethod and the TreatNotFoundElementsAs
 * default.
 */
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using CyviDor;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIANestedLists : AccessibilityValidatorImpl
    {        
        /// <summary>
        /// Decides the outcome for a list that contains no nested L elements. It is kept through
        /// GetProperty and SetProperty under TREAT_LISTS_WITH_NO_NESTED_LISTS_AS and is
        /// USER_VERIFICATION after Initialize. Only USER_VERIFICATION, FAILED, WARNING and PASSED
        /// have a branch in Validate(ITag).
        /// </summary>
        public ValidationResult TreatNotFoundElementsAs
        {
          get { return (ValidationResult)GetProperty("TREAT_LISTS_WITH_NO_NESTED_LISTS_AS"); }
          set { SetProperty("TREAT_LISTS_WITH_NO_NESTED_LISTS_AS", value); }
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_187";
                // GetLists supplies the top-level candidates; a model without any yields a single
                // NOT_APPLICABLE entry in Validate.
                getMethod = ValidationUtilities.GetLists;
                NotApplicableMessage = Resources.OBNERIA_LISTS_NOT_APPLICABLE;
                PassedMessage = Resources.OBNERIA_NESTED_LISTS_PASSED;
                TreatNotFoundElementsAs = ValidationResult.USER_VERIFICATION;

                StandardProfile profileWCAG22 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_F,
                    TestName = Resources.OBNERIA_CHECKPOINT_F3,
                    Description = Resources.OBNERIA_CHECKPOINT_F3_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG22);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Initialize", "Finish");
            return true;            
        }

        /// <summary>
        /// Only L elements count as nested lists when searching inside a candidate list.
        /// </summary>
        private ElementType[] _supportedElements = { ElementType.L }; 
        
        /// <summary>
        /// Walks upward from a nested list and stops at the first deciding ancestor: an LI means
        /// failure, and an Lbl or LBody means pass. For example, L &gt; LI &gt; LBody &gt; L passes
        /// because LBody is met first, while L &gt; LI &gt; L fails at LI.
        /// </summary>
        public ValidationResult ValidateNestedList(ITag list, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "ValidateNestedList", "Begin");
            // Walk up the parents of the nested list
            IModelElement parent;
            // The walk ends without a decision on reaching the list itself, a null parent or the
            // Document element.
            for (parent = list.GetParent(); parent != list && parent != null && parent.GetElementType() != ElementType.Document; parent = parent.GetParent())
            {
                if (parent.GetElementType() == ElementType.LI)
                {
                    var failedResult = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_NESTED_LISTS_FAILED, list);
                    resList.Add(failedResult);

                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "ValidateNestedList", "Finish");
                    return ValidationResult.FAILED;
                }
                if (parent.GetElementType() == ElementType.Lbl || parent.GetElementType() == ElementType.LBody)
                {
                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "ValidateNestedList", "Finish");
                    return ValidationResult.PASSED;
                }
            }

            // No Lbl, LBody or LI ancestor was found, so the nested list counts as misplaced and
            // gets a failed entry.
            var failedResult2 = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_NESTED_LISTS_FAILED, list);
            resList.Add(failedResult2);

            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "ValidateNestedList", "Finish");
            return ValidationResult.FAILED;
        }

        /// <summary>
        /// Checks every L found inside one list and returns FAILED if any of them fails, otherwise
        /// PASSED. It does not stop at the first failure, so each misplaced nested list gets its
        /// own entry.
        /// </summary>
        public ValidationResult Validate(ITag list, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Begin");
            var validationResult = ValidationResult.PASSED;            

            // Find elements of supported type
            List<IModelElement> nestedLists = ValidationUtilities.GetElementsOfType(list, _supportedElements);
            // Any TreatNotFoundElementsAs value other than the four handled below matches no
            // branch. Control then falls through to the loop over the empty list, and PASSED is
            // returned with nothing added.
            if (nestedLists.Any() == false)
            {
                // Report generic result. It could be user verification or warning depending on what value of TreatNotFoundElementsAs is configured to use.
                if (TreatNotFoundElementsAs == ValidationResult.USER_VERIFICATION)
                {
                    ValidationResultObject item = ValidationUtilities.CreateUserVerifyEntry(sID,
                 Resources.OBNERIA_NESTED_LISTS_USER_VERIFICATION, list);
                    resList.Add(item);

                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                    return ValidationResult.USER_VERIFICATION;
                }
                if (TreatNotFoundElementsAs == ValidationResult.FAILED)
                {
                    // The FAILED and WARNING cases reuse the user-verification message text; only
                    // the kind of entry differs.
                    ValidationResultObject item = ValidationUtilities.CreateFailedEntry(sID,
                 Resources.OBNERIA_NESTED_LISTS_USER_VERIFICATION, list);
                    resList.Add(item);

                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                    return ValidationResult.FAILED;
                }
                if (TreatNotFoundElementsAs == ValidationResult.WARNING)
                {
                    ValidationResultObject item = ValidationUtilities.CreateWarningEntry(sID,
                 Resources.OBNERIA_NESTED_LISTS_USER_VERIFICATION, list);
                    resList.Add(item);

                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                    return ValidationResult.WARNING;
                }
                if (TreatNotFoundElementsAs == ValidationResult.PASSED)
                {
                    ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                    return ValidationResult.PASSED;
                }
            }
            
            foreach (var nestedList in nestedLists)
            {
                // Each element is cast to ITag, and its check adds its own failed entry to
                // resList.
                if (ValidateNestedList((ITag) nestedList, ref resList) == ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.FAILED;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
            return validationResult;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Begin");
            var validationResult = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Call getMethod to obtain the model elements that need to be checked in the model
            List<IModelElement> lists = getMethod(model); 
            // An empty result from getMethod gives a NOT_APPLICABLE entry and return, and no
            // passed entry is added.
            if (lists.Any() == false)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));

                ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (var alist in lists)
            {
                ValidationResult result = Validate((ITag) alist, ref resList);
                // Merges results by priority: FAILED always wins, WARNING replaces anything but
                // FAILED, and USER_VERIFICATION only replaces PASSED. For example, results
                // USER_VERIFICATION, WARNING, PASSED give WARNING, and any FAILED makes it FAILED.
                switch (result)
                {
                    case ValidationResult.FAILED:
                        validationResult = ValidationResult.FAILED;
                        break;
                    case ValidationResult.WARNING:
                        if (validationResult != ValidationResult.FAILED)
                        {
                            validationResult = ValidationResult.WARNING;
                        }
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        switch (validationResult)
                        {
                            case ValidationResult.FAILED:
                                break;
                            case ValidationResult.WARNING:
                                break;
                            default:
                                validationResult = ValidationResult.USER_VERIFICATION;
                                break;
                        }
                        break;
                    // PASSED and any other value leave the running result unchanged.
                    default:
                        break;
                }
            } // End of foreach            

            // Once we are sure that we do not have USER_VERIFICATION or Warning results, we will then say test passed.
            if (validationResult == ValidationResult.PASSED)
            {
                // The single passed entry is added only when every list passed, so it never sits
                // beside failed, warning or user-verification entries from this check.
                var item = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(item);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIANestedLists", "Validate", "Finish");
            return validationResult;
        }
    }
}
