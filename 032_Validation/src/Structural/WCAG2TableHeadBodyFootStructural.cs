using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    ///  This validator checks if THead, TBody, and TFoot contain TR children, and are direct siblings of one another.
    ///  It also checks if at most one or more TBody is in the table element.
    /// </summary>
    internal class WCAG2TableHeadBodyFootStructural : WCAGTableHeadBodyFootStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2TableHeadBodyFootStructural),
                nameof(Initialize),
                "Begin");

            // Setup runs only once; a repeat call would add the same profile key again.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_83";
                NotApplicableMessage = Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
                PassedMessage = Resources.THEAD_FOOT_BODY_PASSED;
                // THead, TBody and TFoot are gathered together and checked as one group.
                getMethod = ValidationUtilities.GetTableHeadFootBody;
                // Both lists are set: the parent of each section is checked, and so are its
                // children.
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;

                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2TableHeadBodyFootStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
