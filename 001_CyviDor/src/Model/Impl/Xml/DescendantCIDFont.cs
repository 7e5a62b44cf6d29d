/*
 * Keeps a descendant CID font's mapping data as string attributes on a Font element: a has-map
 * flag, a map type, the map text itself and a serialized CID system info. Init first runs the Font
 * setup and then creates all four attributes as empty strings. Every getter and setter afterwards
 * indexes Attributes by these names, so they depend on Init having run. Booleans are stored as "1"
 * or "0", while the system info is kept as XML markup and rebuilt into a node of the owner
 * document when read. The logged methods write a Begin and a Finish entry, so an exception in
 * between leaves only the Begin entry.
 */
using System;
using System.Xml;
using CyviDor.Model.Impl.Common;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace CyviDor.Model.Impl.Xml
{
  internal class DescendantCIDFont : Font, IDescendantCIDFont
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.DescendantFont);

    #region ATTRIBUTES
    /// <summary>
    /// Holds the flag as "1" or "0"; see HasCIDToGIDMap for how other values are read.
    /// </summary>
    public static readonly string HasCIDToGIDMapAttributeName = "hasCIDToGIDMap";
    public static readonly string CIDToGIDMapTypeAttributeName = "cIDToGIDMapType";
    /// <summary>
    /// Attribute that holds the map itself, separate from the map type attribute.
    /// </summary>
    public static readonly string CIDToGIDMapAttributeName = "cIDToGIDMap";
    /// <summary>
    /// Holds the outer XML of a CID system info element as text; SetCIDSystemInfo writes it and
    /// GetCIDSystemInfo parses it.
    /// </summary>
    public static readonly string CIDSystemInfoAttributeName = "cidSystemInfo";
    #endregion
    #endregion

    #region Class construction
    public DescendantCIDFont(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "DescendantCIDFont",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "DescendantCIDFont",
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
          "DescendantCIDFont",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "GetElementType",
          "Finish");
      return ElementType.DescendantFont;
    }
    #endregion

    #region Public methods

    #region Init and relocated methods from ModelElement
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "Init",
          "Begin");
      base.Init(model);

      // Optional Attributes
      SetAttribute(HasCIDToGIDMapAttributeName, String.Empty);
      SetAttribute(CIDToGIDMapTypeAttributeName, String.Empty);
      // Resets the attribute that holds the map itself.
      SetAttribute(CIDToGIDMapAttributeName, String.Empty);
      SetAttribute(CIDSystemInfoAttributeName, String.Empty);
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "Init",
          "Finish");
    }
    #endregion

    #region IDescendantCIDFont
    public bool HasCIDToGIDMap()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "HasCIDToGIDMap",
          "Begin");
      // True only for the exact text "1". The empty string left by Init, "0", or any other text
      // such as "true" all read as false.
      bool ret = Attributes[HasCIDToGIDMapAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "HasCIDToGIDMap",
          "Finish");
      return ret;
    }

    public string GetCIDToGIDMapType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "GetCIDToGIDMapType",
          "Begin");
      string ret = Attributes[CIDToGIDMapTypeAttributeName].Value;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "GetCIDToGIDMapType",
          "Finish");
      return ret;
    }

    public string GetCIDToGIDMap()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "GetCIDToGIDMap",
          "Begin");
      // Returns the stored text unchanged; it is the empty string until SetCIDToGIDMap is called.
      string ret = Attributes[CIDToGIDMapAttributeName].Value;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "GetCIDToGIDMap",
          "Finish");
      return ret;
    }

    public void SetHasCIDToGIDMap(bool flag)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetHasCIDToGIDMap",
          "Begin");
      // Writes "1" for true and "0" for false, so HasCIDToGIDMap reads back the same value.
      Attributes[HasCIDToGIDMapAttributeName].Value = flag ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetHasCIDToGIDMap",
          "Finish");
    }

    public void SetCIDToGIDMapType(string type)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetCIDToGIDMapType",
          "Begin");
      // Stores the type text as given, with no check of its content.
      Attributes[CIDToGIDMapTypeAttributeName].Value = type;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetCIDToGIDMapType",
          "Finish");
    }

    public void SetCIDToGIDMap(string map)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetCIDToGIDMap",
          "Begin");
      Attributes[CIDToGIDMapAttributeName].Value = map;
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "DescendantCIDFont",
          "SetCIDToGIDMap",
          "Finish");
    }

    public void SetCIDSystemInfo(ICIDSystemInfo cidSystemInfo)
    {
      // The argument must be a ModelElement, or the cast throws InvalidCastException. Its
      // OuterXml, the element's own tag plus its content, becomes the attribute text.
      Attributes[CIDSystemInfoAttributeName].Value =
          ((ModelElement)cidSystemInfo).OuterXml;
    }

    public ICIDSystemInfo GetCIDSystemInfo()
    {
      // UTF8Encoding.ASCII is the static Encoding.ASCII inherited from Encoding, so the stored
      // markup is turned into ASCII bytes for the reader.
      byte[] bytes = UTF8Encoding.ASCII.GetBytes(
          Attributes[CIDSystemInfoAttributeName].Value);

      // The stream is disposed once ReadNode returns or throws.
      using (MemoryStream stream = new MemoryStream(bytes))
      {
        // ReadNode builds a node of the owner document from the parsed markup. The cast succeeds
        // only if that node implements ICIDSystemInfo; otherwise it throws InvalidCastException.
        return (ICIDSystemInfo)OwnerDocument.ReadNode(XmlReader.Create(stream));
      }
    }
    #endregion

    #endregion
  }
}
