/*
 * Checks the structure of every table of contents in the model. Each TOC must have children, and
 * each child must be a tag whose type is in _tocValidChildren. TOC children are checked
 * recursively, and TOCI children are checked by ValidateTOCI against _tociValidChildren. Each
 * violation adds its own failed entry, and a single passed entry is added only when nothing
 * failed. When the model has no TOC, the TreatMissingTOCAs property decides which entry is added
 * and which result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// TOC element must contain a TOCI element
    /// </summary>
    class HHSTOCTOCI : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {

        /// <summary>
        /// Stored in the shared property bag, so a value set on the validator changes what Validate
        /// does when the model has no TOC.
        /// </summary>
        public ValidationResult TreatMissingTOCAs
        {
            get { return (ValidationResult)GetProperty("PROP_OBNERIA_TREAT_MISSING_TOC"); }
            set { SetProperty("PROP_OBNERIA_TREAT_MISSING_TOC", value); }
        }

        protected ElementType[] _supportedElements;
        /// <summary>
        /// ValidateTOC and ValidateTOCI call Contains on these arrays, so they must hold the
        /// allowed child types before Validate runs.
        /// </summary>
        protected ElementType[] _tocValidChildren;
        protected ElementType[] _tociValidChildren;


        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_219";

            PassedMessage = Resources.OBNERIA_TOC_TOCI_PASSED;
            // An empty not-applicable message. The no-TOC path uses the OBNERIA_TOC_NOT_APPLICABLE
            // resource instead.
            NotApplicableMessage = "";

            // Default for documents without a TOC: they are sent to user verification rather than
            // passed or failed.
            TreatMissingTOCAs = ValidationResult.USER_VERIFICATION;

            StandardProfile sprof = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_I, TestName = Resources.OBNERIA_CHECKPOINT_I4, Description = Resources.OBNERIA_CHECKPOINT_I4_DESC };
            _standardProfiles.Add(Standards.OBNERIA_2018, sprof);

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Returns FAILED if this TOC or any nested TOC or TOCI fails. Entries are added to resList
        /// as problems are found.
        /// </summary>
        public ValidationResult ValidateTOC(ITag toc, ref List<ValidationResultObject> resList)
        {

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOC", "Begin");

            var res = ValidationResult.PASSED;

            // An empty TOC fails at once without looping; the "TOC" argument fills the
            // element-kind slot of the message.
            if (((IEnumerableModelElement)toc).GetChildrenCount() == 0)
            {
                resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_TOC_TOCI_HAS_NO_CHILDREN, "TOC"), toc));
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOC", "Finish");
                return ValidationResult.FAILED;
            }

            // The loop does not stop at the first bad child. For example, children [TOCI, Span]
            // with Span not allowed give a failed entry for Span, the TOCI is still validated, and
            // the result is FAILED.
            foreach (IModelElement element in toc)
            {
                var type = element.GetElementType();

                // Untagged content and tags outside the allowed list both fail, and the entry
                // points at the offending child, not at the TOC.
                if (!(element is ITag) || !_tocValidChildren.Contains(type))
                {
                    resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_TOC_TOCI_INVALID_CHILD, element.GetElementType(), "TOC"), element));
                    res = ValidationResult.FAILED;
                }
                else if (type == ElementType.TOC)
                {
                    // A TOC nested inside a TOC is validated by recursion, so its failures
                    // propagate up to the parent's result.
                    if (ValidateTOC(element as ITag, ref resList) == ValidationResult.FAILED)
                        res = ValidationResult.FAILED;
                }
                else if (type == ElementType.TOCI)
                {
                    if (ValidateTOCI(element as ITag, ref resList) == ValidationResult.FAILED)
                        res = ValidationResult.FAILED;
                }
            }



            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOC", "Finish");

            return res;

        }

        /// <summary>
        /// Checks one TOCI: it must have children, and each child must be a tag of an allowed type.
        /// Unlike ValidateTOC, it does not descend into those children.
        /// </summary>
        public ValidationResult ValidateTOCI(ITag toci, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOCI", "Begin");

            var res = ValidationResult.PASSED;

            if (((IEnumerableModelElement)toci).GetChildrenCount() == 0)
            {
                resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_TOC_TOCI_HAS_NO_CHILDREN, "TOCI"), toci));
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOCI", "Finish");
                return ValidationResult.FAILED;
            }

            // Each invalid child adds its own entry, so one TOCI can report several failures.
            foreach (IModelElement element in toci)
            {
                var type = element.GetElementType();

                if (!(element is ITag) || !_tociValidChildren.Contains(type))
                {
                    resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_TOC_TOCI_INVALID_CHILD, element.GetElementType(), "TOCI"), element));
                    res = ValidationResult.FAILED;
                }


            }

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "ValidateTOCI", "Finish");

            return res;

        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Begin");

            var resValueToReturn = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Collects every TOC element in the model. Each one is passed to ValidateTOC in the
            // loop below.
            var results = ValidationUtilities.GetElementsOfType(model, ElementType.TOC);

            if (!results.Any())
            {
                ValidationResultObject LinkObj = null;

                // Every branch reuses the not-applicable message text; only the kind of entry
                // changes with the configured result.
                switch (TreatMissingTOCAs)
                {
                    // SKIPPED and NOT_TESTED return without adding any entry to resList.
                    case ValidationResult.SKIPPED:
                        ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Finish");
                        return ValidationResult.SKIPPED;
                    case ValidationResult.NOT_TESTED:
                        ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Finish");
                        return ValidationResult.NOT_TESTED;
                    case ValidationResult.NOT_APPLICABLE:
                        LinkObj = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                        break;
                    case ValidationResult.FAILED:
                        LinkObj = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                        break;
                    case ValidationResult.PASSED:
                        LinkObj = ValidationUtilities.CreatePassedEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                        break;
                    case ValidationResult.WARNING:
                        LinkObj = ValidationUtilities.CreateWarningEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        LinkObj = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                        break;

                }

                resList.Add(LinkObj);
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Finish");
                // The configured value itself becomes the result, so a TOC-less document can be
                // reported as PASSED or FAILED.
                return TreatMissingTOCAs;
            }

            resValueToReturn = ValidationResult.PASSED;

            foreach (ITag element in results)
            {
                // ValidateTOC is the left operand, so it runs for every TOC even after an earlier
                // one failed, and all violations are reported.
                if (ValidateTOC(element, ref resList) == ValidationResult.FAILED || resValueToReturn == ValidationResult.FAILED)
                {
                    resValueToReturn = ValidationResult.FAILED;
                }
            }

            // Failures have already added their own entries, so the passed entry is added only
            // when every TOC was clean.
            if (resValueToReturn == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCTOCI), "Validate", "Finish");

            return resValueToReturn;
        }
    }
}
