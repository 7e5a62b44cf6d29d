/*
 * Checks that a TOC element holds only TOCI children, using the child check inherited from the
 * base validator. The constructor clears Initialized. Initialize then fills the base fields once:
 * the allowed children, the getMethod that collects TOC elements, the messages and the STRUCTURAL
 * profile. Validate runs the child check and stamps this validator's entries with index 09-006.
 */
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    class TOCStructural : StructuralChildrenValidator, IStructuralValidator, IValidator
    {
        protected ElementType[] _supportedElements = { ElementType.TOC };
        protected ElementType[] allowedChildren = { ElementType.TOCI };

        /// <summary>
        /// Clearing Initialized here makes sure the first Initialize call performs the setup.
        /// </summary>
        public TOCStructural()
        {
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "TOCStructural", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "TOCStructural", "Finish");
        }

        #region IStructuralValidator, IValidator

        /// <summary>
        /// The Initialized guard keeps repeated calls from adding the STRUCTURAL profile twice. It
        /// returns true whether or not setup ran.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                this._id = "Struct_11";
                this._allowedChildren = allowedChildren;
                PassedMessage = Resources.TOC_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.TOC_STRUCTURAL_NOT_APPLICABLE;

                getMethod = ValidationUtilities.GetTOCs;

                this.GenerateDetailedLog = true;

                StandardProfile standard = new StandardProfile();
                standard.StandardCategory = Properties.Resources.STRUCTURAL_CATEGORY;
                standard.StandardName = Properties.Resources.STRUCTURAL_STANDARD;
                standard.CheckpointName = Properties.Resources.STRUCTURAL_CHECKPOINT_TOC;
                standard.TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TOC_TEST;
                standard.Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TOC_DESC;

                this._standardProfiles.Add(Standards.STRUCTURAL,standard);
            }
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Hands back the field array itself, so writes by the caller change this validator's
        /// supported list.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "Validate", "Begin");
            // Unlike the TOCI validator, no parent check runs here, so a TOC is judged only by
            // what it contains.
            ValidationResult result = ValidateChildren(tag, ref resList);

            // Tags every entry this validator added with index 09-006. This must run after
            // ValidateChildren, because that call creates the entries.
            foreach (ValidationResultObject resultObject in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
            {
                resultObject.MatterhornIndex = "09-006";
            }

            ActionLogger.GetInstance.Log("Validation", "TOCStructural", "Validate", "Finish");
            // Stamping the entries leaves the result alone, so the child check's value is returned
            // as it came back.
            return result;
        }

        #endregion IStructuralValidator, IValidator
    }
}
