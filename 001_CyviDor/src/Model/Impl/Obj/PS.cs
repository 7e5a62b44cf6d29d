/*
 * Concrete page content element for the PS element type that adds no state. Its constructor and
 * GetElementType both use ElementType.PS, so the type name given to the base and the reported type
 * match.
 */
namespace CyviDor.Model.Impl.Obj
{
	public class PS : PageContentElement, IPS
	{
    #region IPS

    //element type name
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.PS);

    public PS(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PS", "PS", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PS", "PS", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PS", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PS", "GetElementType", "Finish");
      return ElementType.PS;
    }

    #endregion
  }
}
