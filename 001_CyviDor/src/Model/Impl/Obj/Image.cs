using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// Image element in content stream.
  /// </summary>
  public class Image : PageContentElement, IImage
  {
    /// <summary>
    /// The name of this model element</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Image);

    /// <summary>
    /// Initializes a new instance of the <see cref="Image"/> class.
    /// </summary>
    /// <param name="model">The model.</param>
    public Image(IInternalModel model)
        : base(ModelElementTypeName, model)
    {
      // An image has no state of its own beyond what PageContentElement holds; only the log pair
      // runs here.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Image", "Image", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Image", "Image", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Image", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Image", "GetElementType", "Finish");
      // The log pair is written even though the method only returns a constant.
      return ElementType.Image;
    }
  }
}
