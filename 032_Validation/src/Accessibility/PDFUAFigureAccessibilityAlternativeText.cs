/*
 * Registers the PDF/UA-1 graphics alt-text checkpoint on top of FigureAccessibilityAlternativeText
 * by overriding only Initialize. All checking behaviour is inherited from that base class.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUAFigureAccessibilityAlternativeText : FigureAccessibilityAlternativeText
    {
        #region IInitialize Interface Implementation
        /// <summary>
        /// The first call sets id ACCESS_63 and points getMethod at GetFigures, a different lookup
        /// from the one the ACCESS_98 rule uses. It then sets the messages and adds the PDF/UA-1
        /// alt-text profile once; repeat calls skip the setup and return true.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeText).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_63";

                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.PDF_UA_1,
                    CheckpointName = Properties.Resources.PDF_UA_7_3_GRAPHICS,
                    TestName = Properties.Resources.PDF_UA_7_3_GRAPHICS_ALT,
                    Description = Properties.Resources.PDF_UA_7_3_GRAPHICS_ALT_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeText).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }
        #endregion
    }
}
