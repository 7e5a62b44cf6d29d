/*
 * Holds optional-content configurations as children of an enumerable model element.
 * AppendOptionalContentConfig accepts the interface type but appends the concrete
 * OptionalContentConfig node. It returns what AppendChild returns, cast back to the interface, and
 * writes Begin and Finish log entries around the append.
 */
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public sealed class OptionalContentConfigs : EnumerableModelElement, IInternalOptionalContentConfigs
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.OCConfigs);

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public OptionalContentConfigs(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "OptionalContentConfigs",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "OptionalContentConfigs",
          "Finish");
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Gets the type of this element. See <see cref="ElementType"/>
    /// </summary>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "GetElementType",
          "Finish");
      return ElementType.OCConfigs;
    }
    #endregion

    #region IOptionalContentConfigs
    public IOptionalContentConfig AppendOptionalContentConfig(
        IOptionalContentConfig optionalContentConfig)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "AppendOptionalContentConfig",
          "Begin");
      // The argument must actually be an OptionalContentConfig; any other IOptionalContentConfig
      // implementation makes the cast throw InvalidCastException before anything is appended. If
      // the cast or AppendChild throws, the Finish log entry below is never written.
      IOptionalContentConfig res = (IOptionalContentConfig)this.
          AppendChild((OptionalContentConfig)optionalContentConfig);
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfigs",
          "AppendOptionalContentConfig",
          "Finish");
      // Returns the appended node as AppendChild reported it, typed as the interface.
      return res;
    }
    #endregion
  }
}
