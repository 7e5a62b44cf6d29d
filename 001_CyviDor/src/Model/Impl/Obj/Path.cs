namespace CyviDor.Model.Impl.Obj
{

  /// A path element.
  /// <para>
  /// A path element is created from a path that is found inside the content of a PDF page. A path is made up of
  /// path construction operators and a path painting operator that describes how the path should be rendered to the device
  /// space. In short, the path construction portion defines a graphical shape and the path painting portion indicates how to
  /// draw the shape. Generally, a shape will be closed from a start and end point, but it does not have to be. A closed shape
  /// is one where the start and end points are equal.
  /// </para>
  public class Path : PageContentElement, IPath
  {
    #region IPath

    //element type name
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Path);

    /// <summary>
    /// A path element read from page content, typed as ElementType.Path.
    /// </summary>
    public Path(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Path", "Path", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Path", "Path", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Path", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Path", "GetElementType", "Finish");
      return ElementType.Path;
    }

    #endregion

  }
}
