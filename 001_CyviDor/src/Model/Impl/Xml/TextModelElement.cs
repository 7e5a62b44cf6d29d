/*
 * Model element whose value is one string, kept as its inner text. One class serves several
 * element types: the type is passed to the constructor, stored, and returned by GetElementType.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public class TextModelElement : ModelElement, ITextModelElement
    {
        /// <summary>
        /// Readonly and set once by the constructor, so an instance cannot change the type it
        /// reports.
        /// </summary>
        private readonly ElementType elementType;

        public TextModelElement(string localName, ElementType elementType, IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "TextModelElement", "Begin");
            this.elementType = elementType;
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "TextModelElement", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetElementType", "Finish");
            return elementType;
        }

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "Init", "Begin");
            base.Init(model);
            // Runs after base.Init, so a new element's GetText returns the empty string until
            // SetText runs.
            SetText(string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "Init", "Finish");
        }

        public string GetText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetText", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "GetText", "Finish");
            return InnerText;
        }

        public void SetText(string text)
        {
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "SetText", "Begin");
            // Replaces the whole inner text; there is no append. For example, SetText("a")
            // followed by SetText("b") leaves "b".
            InnerText = text;
            ActionLogger.GetInstance.Log("CyviDor", "TextModelElement", "SetText", "Finish");
        }
    }
}
