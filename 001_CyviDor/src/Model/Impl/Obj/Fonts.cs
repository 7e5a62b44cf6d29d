using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// Fonts which contains font entries.
  /// </summary>
  public sealed class Fonts : EnumerableModelElement, IInternalFonts
  {
    /// <summary>
    /// Name of the model element of Fonts</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Fonts);

    /// <summary>
    /// Initializes a new instance of the <see cref="Fonts"/> class.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    public Fonts(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      // The children list is set up by the base class; this constructor only writes its log pair.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "Fonts", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "Fonts", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "GetElementType", "Finish");
      return ElementType.Fonts;
    }

    /// <summary>
    /// Append Font to children vector.
    /// </summary>
    /// <param name="font">Font to be appended</param>
    /// <returns>appended Font</returns>
    public IFont AppendFont(IFont font)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "AppendFont", "Begin");
      // The cast assumes InternalAppendChildElement returns the element it was given, or another
      // IFont. Anything else throws InvalidCastException after the child has already been
      // appended.
      IFont appendedNode = (IFont)InternalAppendChildElement(font);
      // Finish is not written if the append or the cast throws, so a Begin entry with no matching
      // Finish marks a failed append.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Fonts", "AppendFont", "Finish");
      return appendedNode;
    }
  }
}
