using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// Model element that carries text. This implementation allows the flexibility of dynamically
    /// creating model elements that carry text. This implementation supports the case when a commonlookpdf 
    /// program defines a new structural element name and assigns the role C, the Text Accessibility Chore, 
    /// to such a new structural element. 
    /// </summary>
    public class TextModelElement : ModelElement, Common.ITextModelElement
    {
        /// <summary>
        /// Element type for this model element. This type can be
        /// any element type that has the role C, the Text Accessibility Chore.
        /// </summary>
        private readonly ElementType elementType;

        /// <summary>
        /// Text carried by this model element.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="localName">The local name for this model element.</param>
        /// <param name="elementType">The element type for this model element.</param>
        /// <param name="model">The internal model that created this element.</param>
        public TextModelElement(string localName, ElementType elementType, Common.IInternalModel model) : base(localName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "TextModelElement", "Begin");

            // The type is fixed at construction, so one class can stand for any element name
            // mapped to the role C.
            this.elementType = elementType;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "TextModelElement", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetElementType", "Finish");

            // This returns the type given to the constructor rather than a constant, unlike the
            // other element classes.
            return elementType;
        }

        /// <summary>
        /// Returns the unicode text for this structure element. 
        /// </summary>
        /// <returns>The unicode text for this structure element. May be empty, but not null.</returns>
        public string GetText()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetText", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetText", "Finish");

            // Until SetText is called this is the empty string it starts with.
            return text;
        }

        /// <summary>
        /// Sets the unicode text for this structure element.
        /// </summary>
        /// <param name="text">The unicode text for this structure element.</param>
        public void SetText(string text)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "SetText", "Begin");

            // The value is stored exactly as passed, with no null check or copy.
            this.text = text;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "SetText", "Finish");
        }
    }
}
