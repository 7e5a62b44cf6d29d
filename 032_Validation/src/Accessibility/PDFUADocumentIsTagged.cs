/*
 * Gives the tagged-document check its PDF/UA-1 identity. The class overrides only Initialize, so
 * all checking behaviour is inherited from OBNERIADocumentIsTagged.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUADocumentIsTagged : OBNERIADocumentIsTagged
    {
        #region IInitialize Interface Implementation
        /// <summary>
        /// On the first call, sets id ACCESS_262 and reuses the tagging passed message. It then
        /// registers the PDF/UA-1 correct-tagging profile under the PDF_UA_1 key. Later calls skip
        /// the setup and still return true.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(FigureAndFormulaBoundingBox).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_262";
                

                // Only PassedMessage is set here; no lookup or not-applicable message is assigned
                // in this override.
                PassedMessage = Properties.Resources.OBNERIA_PASSED_TAGGING;
                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.PDF_UA_1,
                    CheckpointName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING,
                    TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT,
                    Description = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(FigureAndFormulaBoundingBox).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }
        #endregion
    }
}
