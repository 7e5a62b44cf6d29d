/*
 * Checks that link annotations carry descriptive text for accessibility under the PDF/UA-1 link
 * checkpoint. Initialize must run first: it sets the identifier, the messages, the standard
 * profile and the getMethod delegate that the model-level Validate uses to collect link
 * annotations. The model-level Validate passes each annotation to the element-level Validate. That
 * method inspects the annotation's Contents and, through ValidateParentTag, the Alt or ActualText
 * of its enclosing tag, appending entries to the shared resList. The per-annotation results are
 * then rolled up into one document result.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    internal class LinkAnnotationsContentsOrAltText : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Element types this validator handles, returned unchanged by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annotation };

        public LinkAnnotationsContentsOrAltText()
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "LinkAnnotationsContentsOrAltText", "Begin");

            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "LinkAnnotationsContentsOrAltText", "Finish");
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Initialize", "Begin");

            // The guard makes repeat calls do nothing, so the PDF/UA-1 profile is added to
            // _standardProfiles only once; every call still returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_3";

                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile pdfUa1Info = new StandardProfile();
                pdfUa1Info.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                pdfUa1Info.StandardName = Resources.PDF_UA_1;
                pdfUa1Info.CheckpointName = ValidationUtilities.ResManager.GetString("PDF_UA_7_18_5_LINKS");
                pdfUa1Info.TestName = ValidationUtilities.ResManager.GetString("PDF_UA_7_18_5_LINKS_ALT");
                pdfUa1Info.Description = ValidationUtilities.ResManager.GetString("PDF_UA_7_18_5_LINKS_ALT_DESC");

                _standardProfiles.Add(Standards.PDF_UA_1, pdfUa1Info);
            }

            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Initialize", "Finish");

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Reports a problem only when the tag has neither Alt nor ActualText, and bWarningOnly
        /// decides whether that becomes a FAILED or a WARNING entry. Otherwise it adds a
        /// user-verify entry showing the Alt value and returns USER_VERIFICATION, so this method
        /// never returns PASSED.
        /// </summary>
        protected ValidationResult ValidateParentTag(ITag tag, ref List<ValidationResultObject> resList, bool bWarningOnly)
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "ValidateParentTag", "Begin");
            ValidationResult vr = ValidationResult.PASSED;

            if (String.IsNullOrEmpty(tag.GetAltText()) && String.IsNullOrEmpty(tag.GetActualText()))
            {
                ValidationResultObject vro;
                string lText = null;
                // For Span and Link tags the logical text is attached as AdditionalInfo on the
                // entry; for any other element type AdditionalInfo stays null.
                if (tag.GetElementType() == ElementType.Span || tag.GetElementType() == ElementType.Link)
                    lText = ValidationUtilities.GetLogicalText(tag, "");

                if (!bWarningOnly)
                {
                    vr = ValidationResult.FAILED;
                    vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FAILED_ANNOTATION_LINK_NO_ALT), tag);
                }
                else
                {
                    vr = ValidationResult.WARNING;
                    vro = ValidationUtilities.CreateWarningEntry(sID, string.Format(Validation.Properties.Resources.FAILED_ANNOTATION_LINK_NO_ALT), tag);
                }
                vro.FixObjectId = FixObjectIds.TAG_ALT_TEXT;
                vro.AdditionalInfo = lText;
                resList.Add(vro);
            }
            else
            {
                vr = ValidationResult.USER_VERIFICATION;
                ValidationResultObject vroVerify = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "Alt", tag.GetAltText()), tag);
                resList.Add(vroVerify);
            }

            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "ValidateParentTag", "Finish");
            return vr;
        }

        // This is the main routine called to validate a LINK (its Annotations on a page - "tag" is really the LINK's annotation object)
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Begin");
            ValidationResult vr = ValidationResult.PASSED;

            // The direct cast throws if the element is not an IAnnotation. When the parent is not
            // an ITag, none of the checks below run and PASSED is returned with no entries added.
            IAnnotation annotation = (IAnnotation)tag;
            ITag parentTag = null;

            string lText = null;

            if (tag.GetParent() is ITag)
            {
                parentTag = tag.GetParent() as ITag;

                if (parentTag.GetElementType() == ElementType.Span || parentTag.GetElementType() == ElementType.Link)
                    lText = ValidationUtilities.GetLogicalText(parentTag, "");
              
                // With empty Contents the outcome depends on the parent tag. Example: if the
                // parent has no Alt and no ActualText, the result is a FAILED parent entry plus a
                // FAILED 28-012 entry here. If the parent has Alt, the result is a user-verify
                // parent entry plus a WARNING 28-012 entry.
                if (String.IsNullOrEmpty(annotation.GetContents()))
                {
                    // Get the URI value:
                    if (String.IsNullOrEmpty(lText))       // if contents was not set as link text (via Acrobat), set it...
                    {
                        ILinkAnnotationExtendedAttributes ltAttr = ((IExtensibleModelElement)(tag as IAnnotation)).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes;
                        lText = ltAttr != null && ltAttr.GetTarget() != null ? ltAttr.GetTarget().ToString() : string.Empty;
                    }

                    if (parentTag == null || ValidateParentTag(parentTag, ref resList, false) == ValidationResult.FAILED)
                    {
                        vr = ValidationResult.FAILED;
                        ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FAILED_ANNOTATION_LINK_NO_CONTENTS), tag, "28-012");
                        vro.FixObjectId = FixObjectIds.LINK_NO_CONTENTS;
                        vro.AdditionalInfo = lText;
                        resList.Add(vro);
                    }
                    else
                    {
                        vr = ValidationResult.WARNING;
                        ValidationResultObject vro = ValidationUtilities.CreateWarningEntry(sID, string.Format(Validation.Properties.Resources.FAILED_ANNOTATION_LINK_NO_CONTENTS), tag, "28-012");
                        vro.FixObjectId = FixObjectIds.LINK_NO_CONTENTS;
                        vro.AdditionalInfo = lText;
                        resList.Add(vro);
                    }
                }
                else
                {
                    // With non-empty Contents the parent is still checked, but in warning-only
                    // mode and with its result discarded. A parent without Alt therefore adds a
                    // WARNING entry, yet this annotation's own result stays USER_VERIFICATION.
                    if (parentTag != null)
                    {
                        ValidateParentTag(parentTag, ref resList, true); //need this for the 2-PDF tests since this validation routine can be called first and set it back to fail since parent does not have alt...
                    }
                    ValidationResultObject vroVerify = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "Contents", annotation.GetContents()), tag);
                    vr = ValidationResult.USER_VERIFICATION;
                    resList.Add(vroVerify);
                }
            }

            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Finish");
            return vr;
        }

        //this is the main routine called to validate a LINK tag
        //in PDF the LINK route and annotations are connected and need to both have appropriate ALT text and Contents
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Begin");
            ValidationResult vr = ValidationResult.PASSED;

            // A disabled validator returns SKIPPED without adding any entries to resList.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //This returns all the annotation units!!!
            List<IModelElement> annot = getMethod(model);       //calls GetLinkAnnotations

            // getMethod was set to GetLinkAnnotations in Initialize. A null or empty list produces
            // a single not-applicable entry and the NOT_APPLICABLE result.
            if (annot == null || annot.Count == 0)
            {
                ValidationResultObject vro = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(vro);
                ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Roll-up: once FAILED is seen it wins. USER_VERIFICATION and WARNING overwrite each
            // other, so whichever comes later counts. Example: WARNING followed by
            // USER_VERIFICATION ends as USER_VERIFICATION, and the reverse order ends as WARNING.
            // PASSED results leave vr unchanged.
            foreach (IModelElement tag in annot)
            {
                ValidationResult vrRet = Validate(tag, ref resList);
                
                // The idea was to find the one failed condition and roll it up, but still allow failed fixes to occur
                if (vrRet == ValidationResult.FAILED)
                {
                    vr = ValidationResult.FAILED;
                }
                else if ((vrRet == ValidationResult.USER_VERIFICATION) && (vr != ValidationResult.FAILED))
                {
                    vr = ValidationResult.USER_VERIFICATION;
                }
                else if ((vrRet == ValidationResult.WARNING) && (vr != ValidationResult.FAILED))
                {
                    vr = ValidationResult.WARNING;
                }
            }

            // The passed entry is added only when every annotation returned PASSED, which happens
            // only when none of them has an ITag parent.
            if (vr == ValidationResult.PASSED)
            {
                ValidationResultObject vro = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(vro);
            }

            ActionLogger.GetInstance.Log("Validation", "LinkAnnotationsContentsOrAltText", "Validate", "Finish");
            return vr;
        }
    }
}
