/*
 * Sealed model container for pages. It adds only a constructor that passes the type name built
 * from ElementType.Pages to ModelElementContainer, and a GetElementType that returns the matching
 * ElementType.Pages.
 */
namespace CyviDor.Model.Impl.Obj
{
  public sealed class Pages : ModelElementContainer, IPages
	{
		#region PagesModelElementContainer

		//element type name
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Pages);

		public Pages(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Pages", "Pages", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Pages", "Pages", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Pages", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Pages", "GetElementType", "Finish");
      return ElementType.Pages;
    }
    #endregion

  }
}
