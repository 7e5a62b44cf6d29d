/*
 * Adds four Type 3 font attributes to SimpleFont: charProcs, fontBBox, fontMatrix and Resources,
 * each held as plain text. Init runs the SimpleFont setup first and then creates the four as empty
 * strings. The getters return the stored text, and the setters write through SetAttribute. Unlike
 * the TrueType and Type 1 fonts, the element name is computed inline in the constructor rather
 * than kept in a ModelElementTypeName field.
 */
using System;
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class Type3Font : SimpleFont, IType3Font
  {
    #region Constant and Static Data Fields

    #region ATTRIBUTES
    public static readonly string CharProcsAttributeName = "charProcs";
    public static readonly string FontBBoxAttributeName = "fontBBox";
    public static readonly string FontMatrixAttributeName = "fontMatrix";
    /// <summary>
    /// Unlike the other attribute names, this one starts with an upper-case letter, and XML names
    /// are case-sensitive.
    /// </summary>
    public static readonly string ResourcesAttributeName = "Resources";
    #endregion
    #endregion

    #region Class construction
    public Type3Font(IInternalModel model) : base(ModelUtil.GetElementTypeName(ElementType.Type3Font), model) { }
    #endregion

    #region Public methods

    #region Init and relocated methods from ModelElement
    protected override void Init(IInternalModel model)
    {
      base.Init(model);

      // Optional Attributes
      SetAttribute(CharProcsAttributeName, String.Empty);
      SetAttribute(FontBBoxAttributeName, String.Empty);
      SetAttribute(FontMatrixAttributeName, String.Empty);
      SetAttribute(ResourcesAttributeName, String.Empty);
    }
    #endregion

    #region IType3Font

    public string GetCharProcs()
    {
      return Attributes[CharProcsAttributeName].Value;
    }

    public string GetFontBBox()
    {
      return Attributes[FontBBoxAttributeName].Value;
    }

    public string GetFontMatrix()
    {
      return Attributes[FontMatrixAttributeName].Value;
    }

    public string GetResources()
    {
      return Attributes[ResourcesAttributeName].Value;
    }

    public void SetCharProcs(string charProcs)
    {
      // Stores the text through SetAttribute rather than through Attributes[...].Value, and makes
      // no format check on it.
      SetAttribute(CharProcsAttributeName, charProcs);
    }

    public void SetFontBBox(string fontBBox)
    {
      SetAttribute(FontBBoxAttributeName, fontBBox);
    }

    public void SetFontMatrix(string fontMatrix)
    {
      SetAttribute(FontMatrixAttributeName, fontMatrix);
    }

    public void SetResources(string resources)
    {
      SetAttribute(ResourcesAttributeName, resources);
    }

    #endregion

    #endregion
  }
}
