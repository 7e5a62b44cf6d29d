/*
 * Checks each annotation returned by ValidationUtilities.GetUnKnownAnnotations against where it
 * sits in the structure tree, and adds one result entry for each problem found. Initialize sets
 * the collector, messages, id, Matterhorn index and a PDF/UA-1 profile, and Validate reads them,
 * so Initialize is expected to run first. Validate returns SKIPPED when disabled, NOT_APPLICABLE
 * with one entry when nothing is found, FAILED with one entry per misplaced annotation, or PASSED
 * with a single passed entry.
 */
using CyviDor.Model;
using System.Collections.Generic;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks that all unknown annotations are correctly tagged.
    /// </summary>
    internal class PDFUAUnKnownAnnotations : StructuralValidatorImpl, IStructuralValidator, IValidator
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(PDFUAUnKnownAnnotations),
                nameof(Initialize),
                "Begin");

            // The Initialized guard stops repeated calls from reassigning the settings or adding
            // the PDF_UA_1 profile a second time. The method returns true in both cases.
            if (!Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetUnKnownAnnotations;
                PassedMessage = Resources.UNKNOWN_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.UNKNOWN_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _id = "Struct_70";
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.PDF_UA_1;
                prof.CheckpointName = Resources.PDF_UA_7_18_2;
                prof.TestName = Resources.PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS;
                prof.Description = Resources.PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, prof);
                // Failure entries created in Validate carry this index. The passed and
                // not-applicable entries are created without it.
                MatterhornIndex = "28-006"; 

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
               nameof(PDFUAUnKnownAnnotations),
               nameof(Initialize),
               "Finish");

            return true;
        }

        public override ValidatorType Type
        {
            get
            {
                return ValidatorType.SHARED;
            }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="resList"></param>
        /// <returns></returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(PDFUAUnKnownAnnotations),
                nameof(Validate),
                "Begin");

            ValidationResult retval = ValidationResult.PASSED;
            // A disabled validator returns SKIPPED before collecting anything and adds nothing to
            // resList.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   nameof(PDFUAUnKnownAnnotations),
                   nameof(Validate),
                   "Finish");

                return ValidationResult.SKIPPED;
            }
            List<IModelElement> tags = getMethod(model);
            // An empty collection is reported as one not-applicable entry, not as a pass.
            if (tags.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObj);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   nameof(PDFUAUnKnownAnnotations),
                   nameof(Validate),
                   "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            // Check if all unknown annotations are correctly tagged.
            foreach (IModelElement tag in tags)
            {
                // An annotation whose parent is the Annotations element has no structure tag of
                // its own, so it counts as untagged. Any other parent means it is placed in the
                // structure tree.
                bool notTagged = (tag.GetParent() as IModelElement).GetElementType() == ElementType.Annotations;
                // Untagged annotations are checked only when visible, but tagged ones are checked
                // whatever their visibility. For example, a hidden untagged annotation is skipped
                // and a visible untagged one fails as untagged. One under an Annot tag adds
                // nothing, and one under any other tag fails as not in Annot.
                if (ValidationUtilities.IsAnnotationVisible(tag as IAnnotation) || !notTagged)
                {
                    if (notTagged)
                    {
                        ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_STRUCTURAL_UNKNOWN_ANNOTATIONS_UNTAGGED, (tag as IAnnotation).GetSubtype()), tag, MatterhornIndex);
                        // The fix id tells the untagged case apart from the wrong-parent case in
                        // the other branch.
                        resObj.FixObjectId = FixObjectIds.OTHER_ANNOTATION_UNTAGGED;

                        resList.Add(resObj);
                        // retval only ever moves from PASSED to FAILED. Every later bad annotation
                        // still adds its own entry.
                        retval = ValidationResult.FAILED;
                    }
                    else if ((tag.GetParent() as IModelElement).GetElementType() != ElementType.Annot)
                    {
                        // This is reached only for a tagged annotation whose parent is not an
                        // Annot tag. The annotation subtype is placed into the message.
                        ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_STRUCTURAL_UNKNOWN_ANNOTATIONS_NOT_IN_ANNOT, (tag as IAnnotation).GetSubtype()), tag, MatterhornIndex);
                        resObj.FixObjectId = FixObjectIds.OTHER_ANNOTATION_NOT_IN_ANNOT_TAG;

                        resList.Add(resObj);
                        retval = ValidationResult.FAILED;
                    }
                }
            }

            // The passed entry is added only when no annotation failed, so a single call never
            // reports both a pass and failures.
            if (retval == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
               nameof(PDFUAUnKnownAnnotations),
               nameof(Validate),
               "Finish");

            return retval;
        }
    }
}
