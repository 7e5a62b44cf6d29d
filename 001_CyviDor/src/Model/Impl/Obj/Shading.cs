namespace CyviDor.Model.Impl.Obj
{

  /// A shading element.
  /// <para>
  /// A shading element is equivalent to what might be termed a "fully-shaded area" of content in the content
  /// stream of a PDF page. As such, only the <i>sh</i> operator is supported as a shading element.
  /// </para>
  public class Shading : PageContentElement, IShading
	{
		#region IShading

		//element type name
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Shading);

		/// <summary>
		/// A shading element typed as ElementType.Shading.
		/// </summary>
		public Shading(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Shading", "Shading", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Shading", "Shading", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Finish");
      return ElementType.Shading;
    }

    #endregion

  }
}
