/*
 * Checks where a TOCI element sits in the structure tree by testing both its parent and its
 * children against fixed lists of allowed element types. Initialize must run first: it fills the
 * base fields that the shared checks use, such as the allowed-type lists, the getMethod that
 * collects TOCI elements and the validator id. Validate then runs both checks, stamps this
 * validator's result entries with index 09-006 and merges the two outcomes into one result.
 */
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    class TOCIStructural : StructuralParentValidator, IStructuralValidator, IValidator
    {
        protected ElementType[] _supportedElements = { ElementType.TOCI };
        protected ElementType[] allowedParents = { ElementType.TOC, ElementType.TOCI };
        protected ElementType[] allowedChildren = { ElementType.Lbl, ElementType.Title, ElementType.Reference, ElementType.Link, ElementType.TOCI, ElementType.Reference, ElementType.Link };

        #region IStructuralValidator, IValidator

        /// <summary>
        /// Setup runs only once, because the Initialized guard keeps later calls from adding a
        /// second STRUCTURAL profile. It returns true on every call, repeats included.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetTOCIs;
                this.PassedMessage = Properties.Resources.TOCI_STRUCTURAL_PASSED;
                this.NotApplicableMessage = Properties.Resources.TOCI_STRUCTURAL_NOT_APPLICABLE;
                this._id = "Struct_12";
                this._allowedParents = allowedParents;
                this._allowedChildren = allowedChildren;
                this.GenerateDetailedLog = true;

                StandardProfile standard = new StandardProfile();
                standard.StandardCategory = Properties.Resources.STRUCTURAL_CATEGORY;
                standard.StandardName = Properties.Resources.STRUCTURAL_STANDARD;
                standard.CheckpointName = Properties.Resources.STRUCTURAL_CHECKPOINT_TOCI;
                standard.TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TOCI_TEST;
                standard.Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TOCI_DESC;

                this._standardProfiles.Add(Standards.STRUCTURAL, standard);
            }

            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Returns the field array itself, not a copy, so a caller that writes into it changes what
        /// this validator reports as supported.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "Validate", "Begin");

            // Both checks run before the results are combined, so the children check still adds
            // its entries when the parent check has already failed.
            ValidationResult parentResult = ValidateParent(tag, ref resList);
            ValidationResult childResult = ValidateChildren(tag, ref resList);

            // The filter matches on the validator id alone, so entries this validator added for
            // earlier tags in the same list are stamped again too.
            foreach (ValidationResultObject resultObject in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
            {
                resultObject.MatterhornIndex = "09-006";
            }

            // A failure in either check fails the whole element. Otherwise the parent result is
            // returned and the children result is dropped, whatever non-failed value it had.
            if (parentResult == ValidationResult.FAILED || childResult == ValidationResult.FAILED)
            {
                ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "Validate", "Finish");
                return ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "TOCIStructural", "Validate", "Finish");
            return parentResult;
        }

        #endregion IStructuralValidator, IValidator
    }
}
