/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_74, ValidationUtilities.GetListBodies as the collector, the messages, and the
 * allowed parent types taken from the inherited allowedParents member. It also registers a
 * StandardProfile under Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;
using System.Collections.Generic;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the LBody type is contained within a List element.
    /// </summary>
    internal class WCAG2LBodyStructural : WCAGLBodyStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LBodyStructural),
                nameof(Initialize),
                "Begin");

            // The Initialized flag makes setup run once, so repeated calls do not add a second
            // WCAG2_1 profile.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_74";
                getMethod = ValidationUtilities.GetListBodies;
                PassedMessage = Resources.LBODY_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;
                // The parent rules are inherited rather than defined here, so changing which
                // parents are allowed means changing the base member.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_LBODY;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_LBODY_DESC;
                // Checkpoint WCAG_2_1_3 is shared by every WCAG 2 subclass in this folder; only
                // the test name and description differ.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LBodyStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
