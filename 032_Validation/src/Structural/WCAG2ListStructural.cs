/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_78, the messages, ValidationUtilities.GetLists as the collector, the inherited
 * allowed child types, and GenerateDetailedLog. It also registers a StandardProfile under
 * Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the 'List' tag contains only allowed children.
    /// </summary>
    internal class WCAG2ListStructural : WCAGListStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2ListStructural),
                nameof(Initialize),
                "Begin");

            // The guard ensures the WCAG2_1 profile is added only on the first call. true is
            // returned either way.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_78";

                PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetLists;
                // This subclass constrains children rather than parents, using the inherited
                // allowedChildren member.
                _allowedChildren = allowedChildren;
                // This flag is set only by the child-list validators in this folder: List, Ruby
                // and Warichu.
                GenerateDetailedLog = true;

                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_LIST;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_LIST_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2ListStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
