/*
 * Represents an optional-content configuration as a model element with three string attributes: a
 * name, a has-name flag and an auto-state flag. Init runs the base setup and then creates all
 * three as empty strings, which the getters and setters below rely on when they index Attributes
 * by name. The flags are written as "1" or "0" and read as true only for "1", so a freshly
 * initialized config reports false for both. The name and its flag are independent: SetName does
 * not touch hasName, so a caller that wants HasName to report true must also call SetHasName.
 */
using System;
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class OptionalContentConfig : ModelElement, IOptionalContentConfig
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.OCConfig);

    #region ATTRIBUTES
    public static readonly string NameAttributeName = "name";
    public static readonly string HasNameAttributeName = "hasName";
    /// <summary>
    /// The auto-state flag is stored under the short XML name "hasAS"; code that reads the XML
    /// directly must use that name, not the constant's.
    /// </summary>
    public static readonly string HasAutoStateAttributeName = "hasAS";
    #endregion
    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public OptionalContentConfig(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "OptionalContentConfig",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "OptionalContentConfig",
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
          "OptionalContentConfig",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "GetElementType",
          "Finish");
      return ElementType.OCConfig;
    }
    #endregion

    #region Public methods

    #region Init and relocated methods from ModelElement
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "Init",
          "Begin");
      base.Init(model);

      // Optional Attributes
      SetAttribute(NameAttributeName, String.Empty);
      SetAttribute(HasNameAttributeName, String.Empty);
      SetAttribute(HasAutoStateAttributeName, String.Empty);
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "Init",
          "Finish");
    }
    #endregion

    #region IOptionalContentConfig
    public bool HasAutoState()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "HasAutoState",
          "Begin");
      // Exact match on "1"; empty text, "0" or any other text gives false.
      bool ret = Attributes[HasAutoStateAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "HasAutoState",
          "Finish");
      return ret;
    }

    public bool HasName()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "HasName",
          "Begin");
      // Reports only the stored flag and does not check whether the name attribute is empty.
      bool ret = Attributes[HasNameAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "HasName",
          "Finish");
      return ret;
    }

    public string GetName()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "GetName",
          "Begin");
      // Returns the raw name text, which is the empty string until SetName is called.
      string ret = Attributes[NameAttributeName].Value;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "GetName",
          "Finish");
      return ret;
    }

    public void SetName(string name)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetName",
          "Begin");
      // Writes the name as given and leaves the has-name flag as it was.
      Attributes[NameAttributeName].Value = name;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetName",
          "Finish");
    }

    public void SetHasAutoState(bool hasAutoState)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetHasAutoState",
          "Begin");
      // Stores "1" for true and "0" for false, matching what HasAutoState reads.
      Attributes[HasAutoStateAttributeName].Value = hasAutoState ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetHasAutoState",
          "Finish");
    }

    public void SetHasName(bool hasName)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetHasName",
          "Begin");
      // Uses the same "1"/"0" encoding as the auto-state flag; passing false does not clear the
      // name attribute itself.
      Attributes[HasNameAttributeName].Value = hasName ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentConfig",
          "SetHasName",
          "Finish");
    }
    #endregion

    #endregion
  }

}
