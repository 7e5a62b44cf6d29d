/*
 * Represents one run of text on a page as an XML element whose properties live in string
 * attributes. Init creates six attributes with empty values. Each getter parses its attribute, and
 * each setter writes it back as text. Because the number and enum getters cannot parse an empty
 * value, their setters must run first. Booleans are stored as "1" or "0".
 */
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Xml
{
  using System.Xml;

  public class TextRun : PageContentElement, ITextRun
  {
    /// <summary>
    /// Element name computed once from ElementType.TextRun and passed to the base constructor.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.TextRun);
    /// <summary>
    /// These attribute names are shared by Init, the getters and the setters, so renaming one
    /// changes the XML that is both read and written.
    /// </summary>
    public static readonly string FontIDAttributeName = "fontId";
    public static readonly string RenderModeAttributeName = "renderMode";
    public static readonly string SplittableAttributeName = "splittable";
    public static readonly string UnicodeEncodingIssuesAttributeName = "unicodeEncodingIssues";
    public static readonly string NumCharsAttributeName = "numChars";
    public static readonly string OrientationAttributeName = "orientation";

    public TextRun(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "TextRun", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "TextRun", "Finish");
    }
    
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetElementType", "Finish");
      return ElementType.TextRun;
        }

    /// <summary>
    /// Calls the base Init first, then registers every attribute with an empty string. This gives
    /// the Attributes lookups in the accessors below a node to read or write.
    /// </summary>
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "Init", "Begin");
      base.Init(model);
      SetAttribute(FontIDAttributeName, string.Empty);
      SetAttribute(RenderModeAttributeName, string.Empty);
      SetAttribute(SplittableAttributeName, string.Empty);
      SetAttribute(UnicodeEncodingIssuesAttributeName, string.Empty);
      SetAttribute(NumCharsAttributeName, string.Empty);
      SetAttribute(OrientationAttributeName, string.Empty);
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "Init", "Finish");
    }

    public String GetText()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetText", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetText", "Finish");
      return this.InnerText;
    }

    public void SetText(String newText)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetText", "Begin");
      // Replaces the whole text content of the run. The numChars attribute is kept separately and
      // is not updated here.
      this.InnerText = newText;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetText", "Finish");
    }

    public int GetFontID()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetFontID", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetFontID", "Finish");
      // XmlConvert parses with XML rules and throws FormatException on the empty value Init
      // stores, so SetFontID must have run first. For example, after SetFontID(12) the attribute
      // holds "12" and this returns 12.
      return XmlConvert.ToInt32(Attributes[FontIDAttributeName].Value);
    }

    public void SetFontID(int newFontId)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetFontID", "Begin");
      Attributes[FontIDAttributeName].Value = newFontId.ToString();
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetFontID", "Finish");
    }

    public int GetRenderMode()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetRenderMode", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "GetRenderMode", "Finish");
      // Parses the same way as GetFontID, so an unset render mode throws rather than returning 0.
      return XmlConvert.ToInt32(Attributes[RenderModeAttributeName].Value);
    }

    public void SetRenderMode(int renderMode)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetRenderMode", "Begin");
      Attributes[RenderModeAttributeName].Value = renderMode.ToString();
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetRenderMode", "Finish");
    }

    public bool IsSplittable()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "IsSplittable", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "IsSplittable", "Finish");
      // Only the exact string "1" counts as true. "0", the empty initial value and any other text
      // all read as false.
      return Attributes[SplittableAttributeName].Value == "1";
    }

    public void SetSplittable(bool splittable)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetSplittable", "Begin");
      // Writes the same "1"/"0" pair that IsSplittable tests. SetSplittable(true) followed by
      // IsSplittable() therefore yields true.
      Attributes[SplittableAttributeName].Value = splittable ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetSplittable", "Finish");
    }

    public bool HasUnicodeEncodingIssues()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "HasUnicodeEncodingIssues", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "HasUnicodeEncodingIssues", "Finish");
      // Uses the same "1" test as IsSplittable, so a run whose flag was never set reports no
      // encoding issues.
      return Attributes[UnicodeEncodingIssuesAttributeName].Value == "1";
    }

    public void SetHasUnicodeEncodingIssues(bool hasUnicodeEncodingIssues)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetHasUnicodeEncodingIssues", "Begin");
      Attributes[UnicodeEncodingIssuesAttributeName].Value = hasUnicodeEncodingIssues ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TextRun", "SetHasUnicodeEncodingIssues", "Finish");
    }

    public int GetNumOfChars()
    {
      // Reads the stored count, not the length of InnerText. After SetText the two can differ
      // until SetNumOfChars is called.
      return XmlConvert.ToInt32(Attributes[NumCharsAttributeName].Value);
    }

    public void SetNumOfChars(int numChars)
    {
      Attributes[NumCharsAttributeName].Value = numChars.ToString();
    }

    public TextOrientation GetTextOrientation()
    {
      // Enum.Parse accepts the member name that SetTextOrientation writes. The empty value left by
      // Init, or an unknown name, makes it throw ArgumentException.
      return (TextOrientation)Enum.Parse(typeof(TextOrientation), Attributes[OrientationAttributeName].Value);
    }

    public void SetTextOrientation(TextOrientation textOrientation)
    {
      // Stores the enum member's name rather than its number, which is the form GetTextOrientation
      // parses back.
      Attributes[OrientationAttributeName].Value = textOrientation.ToString();
    }
  }
}
