/*
 * Stores an optional content configuration's name and two flags on a model element whose type name
 * comes from ElementType.OCConfig. Each accessor only reads or writes one private field, and logs
 * Begin and Finish through the action logger. Nothing links the stored name to the has-name flag.
 */
namespace CyviDor.Model.Impl.Obj
{
  public class OptionalContentConfig : ModelElement, IOptionalContentConfig
  {
    #region OptionalContentConfig

    //attribute names
    public static readonly string NameAttributeName = "name";
    public static readonly string HasNameAttributeName = "hasName";
    public static readonly string HasAutoStateAttributeName = "hasAS";

    //element type name
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.OCConfig);

    public OptionalContentConfig(Common.IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "OptionalContentConfig", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "OptionalContentConfig", "Finish");
    }

    /// <summary>
    /// Returns OCConfig, the same value used to build ModelElementTypeName, so the reported element
    /// type and the type name given to the base agree.
    /// </summary>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "GetElementType", "Finish");
      return ElementType.OCConfig;
    }

    public bool HasAutoState()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "HasAutoState", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "HasAutoState", "Finish");
      return hasAutoState;
    }

    public bool HasName()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "HasName", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "HasName", "Finish");
      return hasName;
    }

    public string GetName()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "GetName", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "GetName", "Finish");
      return name;
    }

    /// <summary>
    /// Stores name as given, null included, and leaves hasName unchanged. A caller that sets a name
    /// and wants HasName to report true must also call SetHasName(true).
    /// </summary>
    public void SetName(string name)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetName", "Begin");
      this.name = name;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetName", "Finish");
    }

    /// <summary>
    /// Like the other setters this does no validation, so the last value passed is the one
    /// returned.
    /// </summary>
    public void SetHasAutoState(bool hasAutoState)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetHasAutoState", "Begin");
      this.hasAutoState = hasAutoState;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetHasAutoState", "Finish");
    }

    /// <summary>
    /// Changes only the flag. SetHasName(false) does not clear a stored name, and GetName keeps
    /// returning it.
    /// </summary>
    public void SetHasName(bool hasName)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetHasName", "Begin");
      this.hasName = hasName;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentConfig", "SetHasName", "Finish");
    }

    /// <summary>
    /// A new instance reports HasAutoState false, HasName false and GetName null until the matching
    /// setters run.
    /// </summary>
    bool hasAutoState = false;
    bool hasName = false;
    string name = null;

    #endregion

  }
}
