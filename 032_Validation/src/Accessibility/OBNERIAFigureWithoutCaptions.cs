/*
 * Supplies the id, figure source, messages and OBNERIA profile for the inherited
 * figures-without-caption check, all set once behind the Initialized guard.
 */
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Registers the inherited figures-without-caption check under OBNERIA image requirement 4.5.
    /// </summary>
    internal class OBNERIAFigureWithoutCaptions : PDFUAFiguresWithoutCaption
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAFigureWithoutCaptions", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_147";
                // The inherited check reads its figures from getMethod, so swapping it changes
                // which elements are judged.
                getMethod = ValidationUtilities.GetFiguresWithoutCaption;
                PassedMessage = Resources.FIGURE_WITHOUT_CAPTION_PASSED;
                NotApplicableMessage = Resources.FIGURE_WITHOUT_CAPTION_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_4_IMAGES_REQUIREMENTS,
                    TestName = Resources.OBNERIA_4_5_FIGURE_CAPTIONS,
                    Description = Resources.OBNERIA_4_5_FIGURE_CAPTIONS_DESC
                };

                // Only the OBNERIA key is added, so this check appears under that profile alone.
                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAFigureWithoutCaptions", "Initialize", "Finish");
            return true;
        }
    }
}
