/*
 * Checks that each Figure and Formula tag carries a bounding box that is not blank. Initialize
 * sets the id, an element source built from _supportedElements, the messages and the PDF/UA-1
 * profile, and does this only once. Validate casts the element to ITag and reads the box from the
 * tag's extended attributes. A tag that passes adds nothing to resList; only a failure adds an
 * entry, which carries a fix id.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Figure and Formula tags must carry a BBox layout attribute, so that assistive technology
    /// can place them on the page.
    /// </summary>
    internal class FigureAndFormulaBoundingBox : AccessibilityValidatorImpl, ITagValidator
    {
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Figure, ElementType.Formula };

        public override bool Initialize()
        {
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_27";
                // The lambda reads _supportedElements each time it runs, so the element source and
                // GetElementSpecificName always use the same type list.
                getMethod = model => ValidationUtilities.GetElementsOfType(model, _supportedElements);
                PassedMessage = Resources.FIGURES_FORMULAS_BBOX_PASSED;
                NotApplicableMessage = Resources.FIGURES_FORMULAS_BBOX_NOT_APPLICABLE;
                MatterhornIndex = "";
                _standardProfiles.Add(Standards.PDF_UA_1, new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                    TestName = Resources.PDF_UA_7_1_FIGURE_FORMULA_BBOX,
                    Description = Resources.PDF_UA_7_1_FIGURE_FORMULA_BBOX_DESC
                });
            }
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            return _supportedElements;
        }

        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            return Validate((ITag)element, ref resList);
        }

        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            // The 'as' cast yields null when the tag's attributes are not the bounded kind, and
            // such a tag then fails like one with no box.
            IBoundedTagExtendedAttributes attributes = tag.GetExtendedAttributes() as IBoundedTagExtendedAttributes;
            // IsNullOrWhiteSpace treats a box of only spaces the same as a missing one.
            if (attributes != null && !string.IsNullOrWhiteSpace(attributes.GetBoundingBox()))
            {
                // No entry is added for a pass.
                return ValidationResult.PASSED;
            }
            ValidationResultObject failed = ValidationUtilities.CreateFailedEntry(sID, Resources.FIGURES_FORMULAS_BBOX_FAILED, tag);
            failed.FixObjectId = FixObjectIds.MISSING_BBOX_ATT;
            resList.Add(failed);
            return ValidationResult.FAILED;
        }
    }
}
