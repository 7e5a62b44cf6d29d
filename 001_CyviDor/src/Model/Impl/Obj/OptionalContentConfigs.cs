/*
 * Holds optional content configurations as children of an enumerable model element whose type name
 * comes from ElementType.OCConfigs. Appending goes through the inherited
 * InternalAppendChildElement.
 */
namespace CyviDor.Model.Impl.Obj
{
  public sealed class OptionalContentConfigs : EnumerableModelElement, Model.Impl.Common.IInternalOptionalContentConfigs
  {
    #region OptionalContentConfigs

    //element type name
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.OCConfigs);

    public OptionalContentConfigs(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "OptionalContentConfigs", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "OptionalContentConfigs", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "GetElementType", "Finish");
      return ElementType.OCConfigs;
    }

    public IOptionalContentConfig AppendOptionalContentConfig(IOptionalContentConfig optionalContentConfig)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "AppendOptionalContentConfig", "Begin");
      // The result of InternalAppendChildElement is cast back with an explicit cast. A null result
      // passes through as null, and a non-null result that is not an IOptionalContentConfig throws
      // InvalidCastException. Callers get back this returned reference, not their argument.
      IOptionalContentConfig appended = (IOptionalContentConfig)InternalAppendChildElement(optionalContentConfig);
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfigs", "AppendOptionalContentConfig", "Finish");
      return appended;
    }

    #endregion
  }
}
