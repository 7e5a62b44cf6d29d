using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// Text run identified in a content stream via the use of the 'Tj', 'TJ', “'”, and '"' page content operators. 
    /// </summary>
    public class TextRun : PageContentElement, ITextRun
    {
        #region Optional Attribute Info
        /// <summary>
        /// Font ID attribute name.
        /// </summary>
        public static readonly string FontIDAttributeName = "fontId";

        /// <summary>
        /// Render mode attribute name.
        /// </summary>
        public static readonly string RenderModeAttributeName = "renderMode";

        /// <summary>
        /// CommonLookPDF splittable attribute name.
        /// </summary>
        public static readonly string SplittableAttributeName = "splittable";

        /// <summary>
        /// CommonLookPDF unicode encoding issues attribute name.
        /// </summary>
        public static readonly string UnicodeEncodingIssuesAttributeName = "unicodeEncodingIssues";

        /// <summary>
        /// Number of characters attribute name.
        /// </summary>
        public static readonly string NumCharsAttributeName = "numChars";

        /// <summary>
        /// Orientation attribute name.
        /// </summary>
        public static readonly string OrientationAttributeName = "orientation";
        #endregion

        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.TextRun);

        /// <summary>
        /// Text carried by this text run.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// ID value for the font used to draw the characters.
        /// </summary>
        private int fontID = -1;

        /// <summary>
        /// Render mode value used to draw the characters.
        /// </summary>
        private int renderMode = -1;

        /// <summary>
        /// This text run is splittable.
        /// </summary>
        private bool splittable = false;

        /// <summary>
        /// This text run has unicode encoding issues.
        /// </summary>
        private bool hasUnicodeEncodingIssues = false;

        /// <summary>
        /// The number of characters.
        /// </summary>
        private int numChars = -1; 

        /// <summary>
        /// The orientation.
        /// </summary>
        private TextOrientation textOrientation;

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public TextRun(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "TextRun", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "TextRun", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetElementType", "Finish");

            // This fixed type must agree with ModelElementTypeName, which is built from the same
            // ElementType.TextRun.
            return ElementType.TextRun;
        }

        /// <summary>
        /// Returns the text for this text run.
        /// May be empty, but not null.
        /// </summary>
        /// <returns>The text for this text run. May be empty, but not null.</returns>
        public string GetText()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetText", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetText", "Finish");

            // This is the empty string until SetText stores a value.
            return text;
        }

        /// <summary>
        /// Sets the text for this text run.
        /// </summary>
        /// <param name="text">The text for this text run.</param>
        public void SetText(string text)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetText", "Begin");

            // The value is stored as given. Text.GetText reads it back when it concatenates runs.
            this.text = text;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetText", "Finish");
        }

        /// <summary>
        /// Returns the font ID for this text run.
        /// </summary>
        /// <returns>The ID.</returns>
        public int GetFontID()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetFontID", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetFontID", "Finish");

            // A value of -1 is the initial value and means no font ID has been set.
            return fontID;
        }

        /// <summary>
        /// Sets the font ID for this text run.
        /// </summary>
        /// <param name="newFontId">The ID.</param>
        public void SetFontID(int newFontId)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetFontID", "Begin");

            // The ID is stored without checking that a matching font exists.
            fontID = newFontId;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetFontID", "Finish");
        }

        /// <summary>
        /// Returns the rendering mode for this text run.
        /// </summary>
        /// <returns>The rendering mode.</returns>
        public int GetRenderMode()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetRenderMode", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetRenderMode", "Finish");

            // A value of -1 is the initial value and means no render mode has been set.
            return renderMode;
        }

        /// <summary>
        /// Sets the render mode for this text run.
        /// </summary>
        /// <param name="renderMode">The rendering mode.</param>
        public void SetRenderMode(int renderMode)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetRenderMode", "Begin");

            // The value is stored without a range check, so -1 or any other int is kept.
            this.renderMode = renderMode;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetRenderMode", "Finish");
        }

        /// <summary>
        /// Determines if this text run can be safely split into multiple text runs.
        /// </summary>
        /// <returns>True if splittable, false if not.</returns>
        public bool IsSplittable()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "IsSplittable", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "IsSplittable", "Finish");

            // This is false unless SetSplittable(true) has been called.
            return splittable;
        }

        /// <summary>
        /// Sets if this text run can be safely split into multiple text runs.
        /// </summary>
        /// <param name="splittable">True if splittable, false if not.</param>
        public void SetSplittable(bool splittable)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetSplittable", "Begin");

            // This only records the flag. The run itself is not split here.
            this.splittable = splittable;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetSplittable", "Finish");
        }

        /// <summary>
        /// Determines if this text run has unicode encoding issues.
        /// </summary>
        /// <returns>True if has unicode encoding issues, false if not.</returns>
        public bool HasUnicodeEncodingIssues()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "HasUnicodeEncodingIssues", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "HasUnicodeEncodingIssues", "Finish");

            // This is false unless it is set explicitly.
            return hasUnicodeEncodingIssues;
        }

        /// <summary>
        /// Sets if this text run has unicode encoding issues.
        /// </summary>
        /// <param name="hasUnicodeEncodingIssues">True if has unicode encoding issues, false if not.</param>
        public void SetHasUnicodeEncodingIssues(bool hasUnicodeEncodingIssues)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetHasUnicodeEncodingIssues", "Begin");

            this.hasUnicodeEncodingIssues = hasUnicodeEncodingIssues;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetHasUnicodeEncodingIssues", "Finish");
        }

        /// <summary>
        /// Return the number of characters. A value of -1 indicates no value.
        /// </summary>
        /// <returns>The number of characters. A value of -1 indicates no value.</returns>
        public int GetNumOfChars()
        {
            // Unlike the other accessors, this one and the three below write no begin or finish
            // log events.
            return numChars;
        }

        /// <summary>
        /// Sets the number of characters if available.
        /// </summary>
        /// <param name="numChars">The number of characters. A value of -1 indicates no value.</param>
        public void SetNumOfChars(int numChars)
        {
            // The value is not checked against the length of the text, so it may differ from it.
            this.numChars = numChars;
        }

        /// <summary>
        /// Gets the orientation of the glyph in this structure element, as defined in ISO 14289-1 
        /// (7.1 Requirement 3 - Stable Content Item Identification).
        /// </summary>
        /// <returns>The orientation as defined in ISO 14289-1.</returns>
        public TextOrientation GetTextOrientation()
        {
            // This holds the enum's default value until SetTextOrientation is called.
            return textOrientation;
        }

        /// <summary>
        /// Sets the orientation of the glyph in this structure element, as defined in ISO 14289-1 
        /// (7.1 Requirement 3 - Stable Content Item Identification).
        /// </summary>
        /// <param name="textOrientation">The orientation as defined in ISO 14289-1.</param>
        public void SetTextOrientation(TextOrientation textOrientation)
        {
            // The value is stored as given, with no logging.
            this.textOrientation = textOrientation;
        }
    }
}
