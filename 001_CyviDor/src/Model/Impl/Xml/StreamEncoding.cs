/*
 * Stores a stream encoding's writing mode, stream text and CMap reference as three string
 * attributes on a model element. Init runs the base setup and then creates dictWMode, streamString
 * and useCMap as empty strings, which every getter and setter indexes by name afterwards. The
 * writing mode is the only typed value: it is written as integer text and parsed back, with -1
 * standing for a missing or unreadable value. The other two attributes pass through unchanged.
 * Each accessor writes a Begin log entry before its work and a Finish entry after it, so an
 * exception leaves only the Begin entry.
 */
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class StreamEncoding : ModelElement, IStreamEncoding
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.StreamEncoding);

    /// <summary>
    /// Attribut name.
    /// </summary>
    public static readonly string DictionaryWModeAttributeName = "dictWMode";
    /// <summary>
    /// Attribut name.
    /// </summary>
    public static readonly string StreamStringAttributeName = "streamString";
    /// <summary>
    /// Attribut name.
    /// </summary>
    public static readonly string UseCMapAttributeName = "useCMap";

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public StreamEncoding(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "StreamEncoding",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "StreamEncoding",
          "Finish");
    }
    #endregion

    #region Init and relocated methods from ModelElement
    /// <summary>
    /// Default Init-Implementation.
    /// </summary>
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "Init",
          "Begin");
      base.Init(model);

      // Attributes
      SetAttribute(DictionaryWModeAttributeName, string.Empty);
      SetAttribute(StreamStringAttributeName, string.Empty);
      SetAttribute(UseCMapAttributeName, string.Empty);

      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "Init",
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
          "StreamEncoding",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetElementType",
          "Finish");
      return ElementType.StreamEncoding;
    }
    #endregion

    #region IStreamEncoding

    public int GetDictionaryWMode()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetDictionaryWMode",
          "Begin");
      int res;
      // int.TryParse handles the fallback: "" from Init gives -1, "1" gives 1, and "abc" gives -1.
      // A stored "-1" also gives -1, so callers cannot tell it apart from a missing mode.
      int ret = int.TryParse(
          Attributes[DictionaryWModeAttributeName].Value,
          out res) ? res : -1;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetDictionaryWMode",
          "Finish");
      return ret;
    }

    public void SetDictionaryWMode(int wMode)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
                    "CyviDor",
                    "StreamEncoding",
                    "SetDictionaryWMode",
                    "Begin");
      // Any int is accepted and stored as its text, with no range check, so GetDictionaryWMode
      // returns the value written here.
      Attributes[DictionaryWModeAttributeName].Value = 
          wMode.ToString();
      LoggerLibrary.ActionLogger.GetInstance.Log(
                    "CyviDor",
                    "StreamEncoding",
                    "SetDictionaryWMode",
                    "Finish");
    }

    public string GetStreamString()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetStreamString",
          "Begin");
      // Returns the stored text as is; it is the empty string until SetStreamString is called.
      string ret = Attributes[StreamStringAttributeName].Value;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetStreamString",
          "Finish");
      return ret;
    }

    public void SetStreamString(string stream)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
                      "CyviDor",
                      "StreamEncoding",
                      "SetStreamString",
                      "Begin");
      // Replaces the whole attribute text with the given string.
      Attributes[StreamStringAttributeName].Value = stream;
      LoggerLibrary.ActionLogger.GetInstance.Log(
                      "CyviDor",
                      "StreamEncoding",
                      "SetStreamString",
                      "Finish");
    }


    public string GetUseCMap()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetUseCMap",
          "Begin");
      // Returns the raw CMap text; an empty string means nothing has been set since Init.
      string ret = Attributes[UseCMapAttributeName].Value;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "StreamEncoding",
          "GetUseCMap",
          "Finish");
      return ret;
    }

    public void SetUseCMap(string useCMap)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
                  "CyviDor",
                  "StreamEncoding",
                  "SetUseCMap",
                  "Begin");
      // Stores the text as given, with no check that it names anything.
      Attributes[UseCMapAttributeName].Value = useCMap;
      LoggerLibrary.ActionLogger.GetInstance.Log(
                  "CyviDor",
                  "StreamEncoding",
                  "SetUseCMap",
                  "Finish");
    }
    #endregion
  }
  }
