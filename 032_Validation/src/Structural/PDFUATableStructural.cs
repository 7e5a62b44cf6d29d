/*
 * Configures the PDF/UA 1 table check. It restricts the children of tags from GetTables and adds
 * one tag-count restriction each for THead, TBody and TFoot. Setup is guarded by Initialized, and
 * later calls return true immediately.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
    internal class PDFUATableStructural : TableStructural
    {
        #region Overrides

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUATableStructural", "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUATableStructural", "Initialize", "Finish");
                return true;
            }
            // Without this guard, a second call would append another THead, TBody and TFoot
            // restriction.
            Initialized = true;
            _id = "Struct_59";

            getMethod = ValidationUtilities.GetTables;

            PassedMessage = Resources.TABLE_STRUCTURAL_PASSED;
            NotApplicableMessage = Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;

            // Only the children of a table are restricted, and no allowed parents are set. The
            // counts of its section elements are handled separately by the tag restrictions added
            // below.
            _allowedChildren = allowedChildren;
            GenerateDetailedLog = true;

            var profile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.PDF_UA_1,
                CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE,
                Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC
            };
            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            // These use the one-count constructor, unlike the Ruby and Warichu checks that pass
            // two counts; THead and TFoot get the count 1, and TBody has no limit.
            _tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
            _tagRestrictions.Add(new TagCountRestriction(ElementType.TBody, int.MaxValue));
            _tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));

            ActionLogger.GetInstance.Log("Validation", "PDFUATableStructural", "Initialize", "Finish");
            return true;
        }

        #endregion
    }
}
