/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_75, ValidationUtilities.GetLinkAnnotations as the collector, the messages, and the
 * inherited allowed parent types. It also registers a StandardProfile under Standards.WCAG2_1 and
 * sets the Matterhorn index 28-011.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if any Link Annotations are tagged with a link annotation (Look in PDFUALinkAnnotationsStructural
    /// for PDF/UA tests for link annotations).
    /// </summary>
    internal class WCAG2LinkAnnotationsStructural : WCAGLinkAnnotationsStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LinkAnnotationsStructural),
                nameof(Initialize),
                "Begin");

            // Setup runs only while Initialized is false, which keeps the profile from being
            // registered twice. The method always returns true.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_75";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // The permitted parent types come from the inherited allowedParents member; this
                // class defines none of its own.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT;
                prof.Description = Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
                // Together with the form-annotation subclass, this is one of only two WCAG 2
                // subclasses here that set a Matterhorn index.
                MatterhornIndex = "28-011";
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LinkAnnotationsStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
