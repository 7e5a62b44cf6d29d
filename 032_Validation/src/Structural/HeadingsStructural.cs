/*
 * Reports headings that contain other headings anywhere below them. Validate hands a heading to
 * ContainsNestedHeadings as both the reference heading and the starting tag. The recursion then
 * walks all descendant tags, adding a failed entry for each nested heading it meets. Every entry
 * points back to the outer heading through AdditionalInfo.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Validation.Structural
{
    class HeadingsStructural : StructuralValidatorImpl, IStructuralValidator, ITagValidator
    {
        /// <summary>
        /// The heading element types this validator is registered for: H and H1 to H6.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.H, ElementType.H1, ElementType.H2, ElementType.H3, ElementType.H4, ElementType.H5, ElementType.H6 };

        /// <summary>
        /// Setup runs once. Later calls only log and return true, which keeps the STRUCTURAL
        /// profile from being added twice.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;

                this._id = "Struct_14";
                this.PassedMessage = Validation.Properties.Resources.PASSED_HEADINGS_STRUCTURAL;
                this.NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADINGS_STRUCTURAL;
                // Stored for the model-level pass that collects the headings to check.
                getMethod = ValidationUtilities.GetHeadings;

                StandardProfile profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                    StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                    CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC
                };
                this._standardProfiles.Add(Standards.STRUCTURAL, profile);

            }

            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "Initialize", "Finish");

            return true;
        }

        /// <summary>
        /// Returns true if any heading lies below tag at any depth. parentHeading stays fixed
        /// through the recursion so that each entry names the outer heading.
        /// </summary>
        protected bool ContainsNestedHeadings(ITag parentHeading, ITag tag, ref List<ValidationResultObject> resList)
        {            
            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "ContainsNestedHeadings", "Begin");
            bool result = false;

            // Enumerating the tag yields its children, and only those that are tags are kept.
            // Other elements cannot hold headings here, so they are neither reported nor searched.
            var lChildren  = tag.Cast<IModelElement>().Where(child => child is ITag).Select(child => child as ITag).ToList();

            // Each direct child heading gets a failed entry before the recursion goes deeper.
            foreach (ITag nestedHeading in lChildren.Where(child => child.GetModel().IsHeadingTag(child.GetTagTypeName(), true)).ToList())
            {
                ValidationResultObject r = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.FAILED_STRUCTURAL_HEADINGS_NESTED, nestedHeading);
                r.FixObjectId = FixObjectIds.HEADING_CONTAINS_HEADING;
                r.AdditionalInfo = parentHeading;
                resList.Add(r);
                result = true;
            }
            
            // The search also descends into headings it has just reported. For H1 > P > H2 > H3,
            // H2 is found under P and H3 under H2, and both entries point to H1.
            foreach (ITag child in lChildren)
            {
                if (ContainsNestedHeadings(parentHeading, child, ref resList))
                {
                    result = true;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "ContainsNestedHeadings", "Finish");
            
            return result;
        }        

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }

        /// <summary>
        /// Any nested heading fails the tag. The entries themselves were already added to resList
        /// during the search.
        /// </summary>
        public override ValidationResult Validate(CyviDor.Model.ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "Validate", "Begin");

            if (ContainsNestedHeadings(tag, tag, ref resList))
            {
                ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "Validate", "Finish");
                return ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "Validate", "Finish");
            return ValidationResult.PASSED;
        }


        /// <summary>
        /// Returns the heading types listed in _supportedElements.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "HeadingsStructural", "GetElementSpecificName", "Finish");
            return this._supportedElements;
        }
    }
}
