/*
 * Checks link annotations that jump within the document, meaning go-to destinations and named
 * actions, under PDF/UA-1. Each must sit directly in a Link tag and have a Reference tag somewhere
 * above it in the structure tree. The model-level Validate fetches links through the delegate set
 * in Initialize, filters them by target type, runs the per-link Validate on each and folds the
 * results. A passed entry is added only when every link passes, and a single link can yield two
 * failed entries, one per rule.
 */
using System.Linq;
using System.Collections.Generic;

using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    using IModel = CyviDor.Model.IModel;

    #region ReferenceTags class
    internal class ReferenceTagsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Fields
        /// <summary>
        /// Element types this check handles, returned as-is by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annot };
        #endregion

        #region Constructor
        public ReferenceTagsAccessibility()
        {
                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "ReferenceTagsAccessibility", "Begin");

                Initialized = false;

                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "ReferenceTagsAccessibility", "Finish");
        }
        #endregion

        #region Implementation of IValidator
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;

                this._id = "ACCESS_96";
                base.getMethod         = ValidationUtilities.GetLinkAnnotations;
                this.PassedMessage     = Resources.REFERENCES_PASSED;
                this.NotApplicableMessage = Resources.REFERENCES_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_9_NOTES_REFERENCES,
                    TestName = Resources.PDF_UA_7_9_REFERENCES_TEST,
                    Description = Resources.PDF_UA_7_9_REFERENCES_TEST_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Initialize", "Finish");

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "GetElementSpecificName", "Finish");

            return this._supportedElements;
        }
        #endregion

        #region misc methods
        /// <summary>
        /// Checks two rules in turn, each adding its own failed entry with a fix identifier. A link
        /// under Link under Reference passes with no entry. A link under Link, P and Document fails
        /// the second rule with MISSING_REFERENCE. A link directly under the root Tags passes the
        /// first rule but fails the second with LINK_ANNOTATION_UNTAGGED.
        /// </summary>
        public override ValidationResult Validate(IModelElement link, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Begin");

            ValidationResult vr = ValidationResult.PASSED;

            // the link annotation must sit directly in a Link tag
            IModelElement tag = link.GetParent();
            // A parent of type Tags, the structure root, is accepted here, so untagged links are
            // reported only by the ancestor walk below. A missing parent fails this rule.
            if (tag == null || (tag.GetElementType() != ElementType.Link && tag.GetElementType() != ElementType.Tags))
            {
                vr = ValidationResult.FAILED;
                ValidationResultObject tempResObj = ValidationUtilities.CreateFailedEntry(this.sID, string.Format(Resources.LINK_ANNOTATION_NOT_IN_LINK_TAG), link);
                tempResObj.FixObjectId = FixObjectIds.LINK_ANNOTATION_NOT_IN_LINK_TAG;
                resList.Add(tempResObj);
            }

            // loop until we've reached a Reference, the Document or the root
            while (tag != null && tag.GetElementType() != ElementType.Reference && tag.GetElementType() != ElementType.Document && tag.GetElementType() != ElementType.Tags)
            {
                // The walk starts at the direct parent and stops at Reference, Document or the
                // root Tags, or at null when the chain ends without reaching any of them.
                tag = tag.GetParent();
            }

            // On reaching a Reference, the method returns the first rule's result, which may
            // already be FAILED with its entry added.
            if (tag != null && tag.GetElementType() == ElementType.Reference) // we've reached Reference
            {
                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

                return vr;
            }

            // The second rule's failed entry carries the code "19-002".
            ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(this.sID, Resources.REFERENCES_FAILED, link, "19-002");
            // The fix identifier depends on where the walk stopped. Document gives
            // MISSING_REFERENCE, the root Tags gives LINK_ANNOTATION_UNTAGGED, and a null end
            // leaves no fix identifier set.
            if (tag != null && tag.GetElementType() != ElementType.Tags)
            {
                resObj.FixObjectId = FixObjectIds.MISSING_REFERENCE;
            }
            else if (tag != null) // Root
            {
                resObj.FixObjectId = FixObjectIds.LINK_ANNOTATION_UNTAGGED;
            }
            resList.Add(resObj);

            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

            return ValidationResult.FAILED;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Begin");

            ValidationResult vr = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

                return ValidationResult.SKIPPED;
            }

            // Initialize must have run so that this delegate fetches link annotations.
            List<IModelElement> links = base.getMethod(model);

            // A null list and an empty list both give one not-applicable entry.
            if (links == null || links.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(this.sID, NotApplicableMessage);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            // Passed by reference to GetTargetType for every link; this method does not read it
            // afterwards.
            int pageNo = 0;
            // Each link's target is turned into a string through its link extended attributes.
            // Links without those attributes or without a target are passed an empty string
            // instead. Only links whose type comes back as GotoDestination or NamedAction are
            // kept.
            var linksInPDF = links.Cast<IModelElement>().Select(link => new { link, linkType = ValidationUtilities.GetTargetType((((link as IAnnotation).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes) != null && (((link as IAnnotation).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes).GetTarget() != null) ? ((((link as IAnnotation).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes).GetTarget()).ToString()) : string.Empty), ref pageNo) }).Where(a => a.linkType == "GotoDestination" || a.linkType == "NamedAction").Select(a => a.link).ToList();

            // When links exist but none has one of the two kept types, the result is also not
            // applicable rather than passed.
            if (linksInPDF.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(this.sID, NotApplicableMessage);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement link in linksInPDF)
            {
                ValidationResult tempVr = Validate(link, ref resList);
                // FAILED is sticky, so a later link that does not fail cannot lower it.
                if (tempVr == ValidationResult.FAILED)
                {
                    vr = ValidationResult.FAILED;
                }
                else if (tempVr == ValidationResult.USER_VERIFICATION && vr != ValidationResult.FAILED)
                {
                    vr = ValidationResult.USER_VERIFICATION;
                }
                else if (tempVr == ValidationResult.WARNING && vr != ValidationResult.FAILED)
                {
                    vr = ValidationResult.WARNING;
                }
            }

            // The passed entry is added only when no link failed either rule.
            if (vr == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }

            ActionLogger.GetInstance.Log("Validation", "ReferenceTagsAccessibility", "Validate", "Finish");

            return vr;
        }
        #endregion
    }
    #endregion
}
