using System.Text;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// This class represent an accessible tagged PDF text drawing structure element.
    /// </summary>
    public class Text: ModelElementContainer, IText
    {
        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Text);

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public Text(Common.IInternalModel model): base(ModelElementTypeName, model) 
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetElementType", "Finish");

            return ElementType.Text;
        }

        /// <summary>
        /// Returns the unicode text for this structure element.
        /// May be empty.
        /// </summary>
        /// <returns>The unicode text for this structure element. May be empty.</returns>
        public string GetText()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetText", "Begin");

            // With no children the early return skips building a StringBuilder and yields an empty
            // string, never null.
            int childCount = children.Count;
            if (childCount == 0)
            {
                // log event
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetText", "Finish");

                return string.Empty;
            }

            // faster than string concatenation
            StringBuilder str = new StringBuilder();
            // Runs are joined in child order with no separator. For example, runs "Hel" and "lo"
            // give "Hello".
            for (int i=0; i < childCount; ++i)
            {
                // Every child is expected to be an ITextRun. Any other child type makes this cast
                // throw InvalidCastException.
                ITextRun textRun = (ITextRun) children[i];
                // A run whose text is null adds nothing, since StringBuilder.Append ignores a null
                // string.
                str.Append(textRun.GetText());
            }

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetText", "Finish");

            // return complete text
            return str.ToString();
        }
    }
}
