/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_77, ValidationUtilities.GetListItems as the collector, the messages, and the
 * inherited allowed parent types. It also registers a StandardProfile under Standards.WCAG2_1.
 */
using CyviDor.Model;
using System.Collections.Generic;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the 'List Item' tag is contained within a 'List' tag.
    /// </summary>
    internal class WCAG2ListItemStructural : WCAGListItemStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2ListItemStructural),
                nameof(Initialize),
                "Begin");

            // The Initialized check makes setup idempotent, so the profile is not added twice. The
            // method returns true whether or not setup ran.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_77";
                getMethod = ValidationUtilities.GetListItems;
                NotApplicableMessage = Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.LIST_ITEM_STRUCTURAL_PASSED;
                // The parent rules come from the inherited allowedParents member instead of a list
                // in this class.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC;
                // The single profile is keyed by Standards.WCAG2_1 with checkpoint WCAG_2_1_3. No
                // Matterhorn index is set.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2ListItemStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
