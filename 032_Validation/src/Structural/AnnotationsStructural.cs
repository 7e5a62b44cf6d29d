/*
 * Checks that annotations sit inside the right structure tags: link annotations in Link, form
 * widgets in Form, and all other annotations in Annot. Each subclass constructor sets three
 * things: the allowed parent types, the fix id for failures, and the method that lists its
 * annotations. Each subclass also passes its id and messages through InitializeStructural. The
 * shared Validate then walks that list, hands each parent test to ValidateParent, and adds a
 * not-applicable entry, failed entries or a single passed entry to resList.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// Base of the annotation nesting checks: each annotation that getMethod returns must sit in
    /// one of the allowed parent tags. Annotations are not tags, so they are checked here one
    /// element at a time.
    /// </summary>
    internal class AnnotationsStructural : StructuralParentValidator
    {
        /// <summary>
        /// Fix id put on every failure entry this check reports; each subclass constructor sets it.
        /// </summary>
        protected FixObjectIds _fixObjectId;

        /// <summary>
        /// Shared, like ListStructural: the subclasses check annotations for the accessibility
        /// standards as well as for the structural one.
        /// </summary>
        public override ValidatorType Type { get { return ValidatorType.SHARED; } }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            if (!Enabled)
            {
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> annots = getMethod(model);
            // A null or empty list from getMethod adds one not-applicable entry, and no parent
            // check runs.
            if (annots == null || annots.Count == 0)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                return ValidationResult.NOT_APPLICABLE;
            }
            ValidationResult result = ValidationResult.PASSED;
            foreach (IModelElement annot in annots)
            {
                // Comparing the list length to this count shows whether ValidateParent already
                // wrote its own entry for this annotation.
                int before = resList.Count;
                // The null test short-circuits, so an annotation with no parent never reaches
                // ValidateParent. The count then stays the same, and the fallback entry below
                // reports its parent as None.
                if (annot.GetParent() == null || ValidateParent(annot, ref resList) == ValidationResult.FAILED)
                {
                    if (resList.Count == before)
                    {
                        resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.INVALID_PARENT, annot.GetElementType(), "None"), annot, MatterhornIndex));
                    }
                    // Puts this subclass's fix id on whichever entry is now last, which is the one
                    // that ValidateParent or the line above just added.
                    resList.Last().FixObjectId = _fixObjectId;
                    result = ValidationResult.FAILED;
                }
            }
            // One passed entry covers the whole list, and it is added only when no annotation
            // failed.
            if (result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            return result;
        }

        protected bool InitializeStructural(string id, string passed, string notApplicable, string checkpoint, string test, string description)
        {
            // After the first call, the flag turns later calls into no-ops that still return true,
            // so the id, messages and structural profile are set only once.
            if (!Initialized)
            {
                Initialized = true;
                _id = id;
                PassedMessage = passed;
                NotApplicableMessage = notApplicable;
                _standardProfiles.Add(Standards.STRUCTURAL, new StandardProfile
                {
                    StandardCategory = Resources.STRUCTURAL_CATEGORY,
                    StandardName = Resources.STRUCTURAL_STANDARD,
                    CheckpointName = checkpoint,
                    TestName = test,
                    Description = description
                });
            }
            return true;
        }
    }

    /// <summary>
    /// Link annotations must be nested in Link tags.
    /// </summary>
    internal class LinkAnnotationsStructural : AnnotationsStructural
    {
        protected ElementType[] allowedParents = new ElementType[] { ElementType.Link };

        public LinkAnnotationsStructural()
        {
            // Field initializers run before the constructor body, so allowedParents already holds
            // Link when it is copied into the base class's list of allowed parents.
            _allowedParents = allowedParents;
            _fixObjectId = FixObjectIds.LINK_ANNOTATION_NOT_IN_LINK_TAG;
            getMethod = ValidationUtilities.GetLinkAnnotations;
        }

        public override bool Initialize()
        {
            return InitializeStructural("Struct_7", Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED, Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE,
                Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT, Resources.STRUCTURAL_LINK_ANNOTATIONS_TEST, Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC);
        }
    }

    /// <summary>
    /// Form field widgets must be nested in Form tags.
    /// </summary>
    internal class FormAnnotationsStructural : AnnotationsStructural
    {
        protected ElementType[] allowedParents = new ElementType[] { ElementType.Form };

        public FormAnnotationsStructural()
        {
            // Form widgets come from GetFormWidgets and must have a Form parent; failures carry
            // the form fix id.
            _allowedParents = allowedParents;
            _fixObjectId = FixObjectIds.FORM_ANNOTATION_NOT_IN_FORM_TAG;
            getMethod = ValidationUtilities.GetFormWidgets;
        }

        public override bool Initialize()
        {
            return InitializeStructural("Struct_13", Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED, Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE,
                Resources.STRUCTURAL_FORM_ANNOTATIONS_CHECKPOINT, Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST, Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC);
        }
    }

    /// <summary>
    /// Other annotations must be nested in Annot tags.
    /// </summary>
    internal class OtherAnnotationsStructural : AnnotationsStructural
    {
        protected ElementType[] allowedParents = new ElementType[] { ElementType.Annot };

        public OtherAnnotationsStructural()
        {
            // Every annotation that GetOtherAnnotations returns must have an Annot parent.
            _allowedParents = allowedParents;
            _fixObjectId = FixObjectIds.OTHER_ANNOTATION_NOT_IN_ANNOT_TAG;
            getMethod = ValidationUtilities.GetOtherAnnotations;
        }

        public override bool Initialize()
        {
            return InitializeStructural("Struct_16", Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED, Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE,
                Resources.STRUCTURAL_OTHER_ANNOTATIONS_CHECKPOINT, Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST, Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC);
        }
    }
}
