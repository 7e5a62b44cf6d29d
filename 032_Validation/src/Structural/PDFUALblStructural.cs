using System.Windows;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// A validator for the ElementType.Label structural element.  This validator asserts that the Label element's parent element is an ElementType.LI element
    /// </summary>
    internal class PDFUALblStructural : LblStructural
    {

        /// <summary>
        /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUALblStructural", "Initialize", "Begin");

            // The base Initialize is not called, so the guard has to appear here too. A second
            // call only logs and returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_30";
                getMethod = ValidationUtilities.GetLabels;
                PassedMessage = Resources.LABEL_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LABEL_STRUCTURAL_NOT_APPLICABLE;
                // The parent rule comes from the inherited allowedParents. Going by this class's
                // summary, a Lbl passes only under a list item.
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_6_LISTS,
                    TestName = Resources.PDF_UA_7_6_LIST_STRUCTURE_LBL,
                    Description = Resources.PDF_UA_7_6_LIST_STRUCTURE_LBL_DESC
                };
                // The profile is keyed by PDF_UA_1. A single validator instance can hold at most
                // one profile per standard key.
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUALblStructural", "Initialize", "Finish");
            return true;
        }
    }
}
