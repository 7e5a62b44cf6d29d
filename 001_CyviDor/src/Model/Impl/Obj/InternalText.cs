using System.Text;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// The implementation of InternalText.
  /// </summary>
  public class InternalText : PageContentElementContainer, IInternalText
  {
    /// <summary>
    /// The name of this model element</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.InternalText);

    /// <summary>
    /// Initializes a new instance of the <see cref="InternalText"/> class.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    public InternalText(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "InternalText", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "InternalText", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetElementType", "Finish");
      return ElementType.InternalText;
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <returns>
    /// The text.
    /// </returns>
    public string GetText()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetText", "Begin");
        // The count is read once, so the loop assumes the children list does not change while the
        // text is being built.
        var childCount = children.Count;
        // Returning early gives an empty string, never null, for an element with no children, and
        // skips the StringBuilder allocation.
        if (childCount == 0)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetText", "Finish");
            return string.Empty;
        }

        StringBuilder textBuilder = new StringBuilder();
        for (int i = 0; i < childCount; i++)
        {
            // Every child is assumed to be an ITextRun; any other child type throws
            // InvalidCastException here, and Finish is then not logged.
            var textRun = (ITextRun)children[i];
            // Runs are joined in child order with no separator. For example, runs "Hel" and "lo"
            // give "Hello".
            textBuilder.Append(textRun.GetText());
        }
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetText", "Finish");
      return textBuilder.ToString();
    }
  }
}
