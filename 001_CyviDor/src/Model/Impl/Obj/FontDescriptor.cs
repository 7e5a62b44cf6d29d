using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Obj;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// The font descriptor.
  /// </summary>
  public class FontDescriptor : ModelElement, IFontDescriptor
  {
    /// <summary>
    /// The name of the font descriptor element</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.FontDescriptor);

    /// <summary>
    /// The name of character set attribute</summary>
    public static readonly string CharSetAttributeName = "charSet";
    /// <summary>
    /// The name of type attribute</summary>
    public static readonly string TypeAttributeName = "type";
    /// <summary>
    /// The name of font name attribute</summary>
    public static readonly string FontNameAttributeName = "fontName";
    /// <summary>
    /// The name of font family attribute</summary>
    public static readonly string FontFamilyAttributeName = "fontFamily";
    /// <summary>
    /// The name of font stretch attribute</summary>
    public static readonly string FontStretchAttributeName = "fontStretch";
    /// <summary>
    /// The name of font weight attribute</summary>
    public static readonly string FontWeightAttributeName = "fontWeight";
    /// <summary>
    /// The name of the flags attribute</summary>
    public static readonly string FlagsAttributeName = "flags";
    /// <summary>
    /// The name of the font bounding box attribute</summary>
    public static readonly string FontBBoxAttributeName = "fontBBox";
    /// <summary>
    /// The name of the italic angle attribute</summary>
    public static readonly string ItalicAngleAttributeName = "italicAngle";
    /// <summary>
    /// The name of the ascent attribute</summary>
    public static readonly string AscentAttributeName = "ascent";
    /// <summary>
    /// The name of the descent attribute</summary>
    public static readonly string DescentAttributeName = "descent";
    /// <summary>
    /// The name of the leading attribute</summary>
    public static readonly string LeadingAttributeName = "leading";
    /// <summary>
    /// The name of the cap height attribute</summary>
    public static readonly string CapHeightAttributeName = "capHeight";
    /// <summary>
    /// The name of the x height attribute</summary>
    public static readonly string XHeightAttributeName = "xHeight";
    /// <summary>
    /// The name of the stem v attribute</summary>
    public static readonly string StemVAttributeName = "stemV";
    /// <summary>
    /// The name of the stem h attribute</summary>
    public static readonly string StemHAttributeName = "stemH";
    /// <summary>
    /// The name of the avg width attribute</summary>
    public static readonly string AvgWidthAttributeName = "avgWidth";
    /// <summary>
    /// The name of the max width attribute</summary>
    public static readonly string MaxWidthAttributeName = "maxWidth";
    /// <summary>
    /// The name of the missing width attribute</summary>
    public static readonly string MissingWidthAttributeName = "missingWidth";
    /// <summary>
    /// The name of the font file attribute</summary>
    public static readonly string FontFileAttributeName = "fontFile";
    /// <summary>
    /// The name of the font file 2 attribute</summary>
    public static readonly string FontFile2AttributeName = "fontFile2";
    /// <summary>
    /// The name of the font file 3 attribute</summary>
    public static readonly string FontFile3AttributeName = "fontFile3";

    /// <summary>
    /// The character set.
    /// </summary>
    private string _charSet = string.Empty;

    /// <summary>
    /// The type.
    /// </summary>
    private string _type = string.Empty;

    /// <summary>
    /// Font name
    /// </summary>
    private string _fontName = string.Empty;

    /// <summary>
    /// Font family
    /// </summary>
    private string _fontFamily = string.Empty;

    /// <summary>
    /// Font stretch
    /// </summary>
    private string _fontStretch = string.Empty;

    /// <summary>
    /// Font weight
    /// </summary>
    private int? _fontWeight = null;

    /// <summary>
    /// The flags
    /// </summary>
    private int? _flags = null;

    /// <summary>
    /// The font bounding box
    /// </summary>
    private string _fontBBox = null;

    /// <summary>
    /// The italic angle
    /// </summary>
    private double? _italicAngle = null;

    /// <summary>
    /// The ascent
    /// </summary>
    private double? _ascent = null;

    /// <summary>
    /// The descent
    /// </summary>
    private double? _descent = null;

    /// <summary>
    /// The leading
    /// </summary>
    private double? _leading = null;

    /// <summary>
    /// The cap height
    /// </summary>
    private double? _capHeight = null;

    /// <summary>
    /// The x height
    /// </summary>
    private double? _xHeight = null;

    /// <summary>
    /// The stem v
    /// </summary>
    private double? _stemV = null;

    /// <summary>
    /// The stem h
    /// </summary>
    private double? _stemH = null;

    /// <summary>
    /// The average width
    /// </summary>
    private double? _avgWidth = null;
    
    /// <summary>
    /// The max width
    /// </summary>
    private double? _maxWidth = null;

    /// <summary>
    /// The missing width
    /// </summary>
    private double? _missingWidth = null;

    /// <summary>
    /// The font file
    /// </summary>
    private string _fontFile = null;

    /// <summary>
    /// The font file 2
    /// </summary>
    private string _fontFile2 = null;

    /// <summary>
    /// The font file 3
    /// </summary>
    private string _fontFile3 = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="FontDescriptor"/> class.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    public FontDescriptor(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      // Both log entries are written back to back because the base constructor has already done
      // the setup; every field starts as an empty string or null until a setter runs.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "FontDescriptor", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "FontDescriptor", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      // The Finish entry is written before the return, so the log shows Begin and Finish even
      // though the method only returns a constant.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetElementType", "Finish");
      return ElementType.FontDescriptor;
    }

    /// <summary>
    /// Gets the character set.
    /// </summary>
    /// <returns>The character set.</returns>
    public string GetCharSet()
    {
      // The initial value is string.Empty rather than null, so callers that never set a character
      // set get an empty string back.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetCharSet", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetCharSet", "Finish");
      return _charSet;
    }

    /// <summary>
    /// Sets the character set.
    /// </summary>
    /// <param name="charSet">
    /// The character set.
    /// </param>
    public void SetCharSet(string charSet)
    {
      // The Begin entry comes before the assignment and Finish after it, so a Finish entry in the
      // log means the new value has been stored.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "SetCharSet", "Begin");
      // Any value is accepted as it is, including null and the empty string; nothing checks or
      // normalizes it.
      _charSet = charSet;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "SetCharSet", "Finish");
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>The type.</returns>
    /// <remarks>
    /// This call originates from an interface, don't convert into an auto-implemented
    /// property without scrutinizing this declaration</remarks>
    string IFontDescriptor.GetType()
    {
      // This is an explicit interface implementation, so it is reachable only through an
      // IFontDescriptor reference. On a FontDescriptor variable, GetType() resolves to
      // object.GetType() and returns the runtime type instead of this string.
      return _type;
    }

    /// <summary>
    /// Sets the type.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    public void SetType(string type)
    {
      // Accepts null, which replaces the string.Empty starting value; the getter will then return
      // null.
      _type = type;
    }

    /// <summary>
    /// Gets the font name.
    /// </summary>
    /// <returns>The font name.</returns>
    public string GetFontName()
    {
      // Starts as string.Empty, not null, so an unset font name reads as empty.
      return _fontName;
    }

    /// <summary>
    /// Sets the font name.
    /// </summary>
    /// <param name="fontName">
    /// The font name.
    /// </param>
    public void SetFontName(string fontName)
    {
      // Accepts null and the empty string unchanged.
      _fontName = fontName;
    }

    /// <summary>
    /// Gets the font family.
    /// </summary>
    /// <returns>The font family.</returns>
    public string GetFontFamily()
    {
      // Starts as string.Empty when never set.
      return _fontFamily;
    }

    /// <summary>
    /// Sets the font family.
    /// </summary>
    /// <param name="fontFamily">
    /// The font family.
    /// </param>
    public void SetFontFamily(string fontFamily)
    {
      _fontFamily = fontFamily;
    }

    /// <summary>
    /// Gets the font stretch.
    /// </summary>
    /// <returns>The font stretch.</returns>
    public string GetFontStretch()
    {
      // Starts as string.Empty when never set.
      return _fontStretch;
    }

    /// <summary>
    /// Sets the font stretch.
    /// </summary>
    /// <param name="fontStretch">
    /// The font stretch.
    /// </param>
    public void SetFontStretch(string fontStretch)
    {
      _fontStretch = fontStretch;
    }

    /// <summary>
    /// Gets the font weight.
    /// </summary>
    /// <returns>The font weight.</returns>
    public int? GetFontWeight()
    {
      // Null means no weight has been given; zero is a real value and is kept apart from null.
      return _fontWeight;
    }

    /// <summary>
    /// Sets the font weight.
    /// </summary>
    /// <param name="fontWeight">
    /// The font weight.
    /// </param>
    public void SetFontWeight(int? fontWeight)
    {
      // Passing null clears a weight that was set earlier.
      _fontWeight = fontWeight;
    }

    /// <summary>
    /// Gets the flags.
    /// </summary>
    /// <returns>The flags.</returns>
    public int? GetFlags()
    {
      // Null until SetFlags is first called.
      return _flags;
    }

    /// <summary>
    /// Sets the flags.
    /// </summary>
    /// <param name="flags">
    /// The flags.
    /// </param>
    public void SetFlags(int flags)
    {
      // The setter takes a plain int, so once flags are set they cannot go back to null through
      // this method.
      _flags = flags;
    }

    /// <summary>
    /// Gets the font bounding box.
    /// </summary>
    /// <returns>The font bounding box.</returns>
    public string GetFontBBox()
    {
      // Unlike the name fields, the bounding box starts as null, not string.Empty; callers must
      // handle null when it was never set.
      return _fontBBox;
    }

    /// <summary>
    /// Sets the font bounding box.
    /// </summary>
    /// <param name="fontBBox">The font bounding box.</param>
    public void SetFontBBox(string fontBBox)
    {
      // The box is kept as one opaque string; no parsing or format check happens here.
      _fontBBox = fontBBox;
    }

    /// <summary>
    /// Gets the italic angle.
    /// </summary>
    /// <returns>The italic angle.</returns>
    public double? GetItalicAngle()
    {
      // Null means the angle was never given, which is kept apart from an angle of zero.
      return _italicAngle;
    }

    /// <summary>
    /// Sets the italic angle.
    /// </summary>
    /// <param name="italicAngle">The italic angle.</param>
    public void SetItalicAngle(double? italicAngle)
    {
      // Passing null clears an angle that was set earlier.
      _italicAngle = italicAngle;
    }

    /// <summary>
    /// Gets the ascent.
    /// </summary>
    /// <returns>The ascent.</returns>
    public double? GetAscent()
    {
      // Null until set; values are stored with no range or sign check.
      return _ascent;
    }

    /// <summary>
    /// Sets the ascent.
    /// </summary>
    /// <param name="ascent">The ascent.</param>
    public void SetAscent(double? ascent)
    {
      _ascent = ascent;
    }

    /// <summary>
    /// Gets the descent.
    /// </summary>
    /// <returns>The descent.</returns>
    public double? GetDescent()
    {
      // Null until set; stored as given with no sign check.
      return _descent;
    }

    /// <summary>
    /// Sets the descent.
    /// </summary>
    /// <param name="descent">The descent.</param>
    public void SetDescent(double? descent)
    {
      _descent = descent;
    }

    /// <summary>
    /// Gets the leading.
    /// </summary>
    /// <returns>The leading.</returns>
    public double? GetLeading()
    {
      // Null until set.
      return _leading;
    }

    /// <summary>
    /// Sets the leading.
    /// </summary>
    /// <param name="leading">The leading.</param>
    public void SetLeading(double? leading)
    {
      _leading = leading;
    }

    /// <summary>
    /// Gets the cap height.
    /// </summary>
    /// <returns>The cap height.</returns>
    public double? GetCapHeight()
    {
      // Null until set.
      return _capHeight;
    }

    /// <summary>
    /// Sets the cap height.
    /// </summary>
    /// <param name="capHeight">The cap height.</param>
    public void SetCapHeight(double? capHeight)
    {
      _capHeight = capHeight;
    }

    /// <summary>
    /// Gets the x height.
    /// </summary>
    /// <returns>The x height.</returns>
    public double? GetXHeight()
    {
      // Null until set.
      return _xHeight;
    }

    /// <summary>
    /// Sets the x height.
    /// </summary>
    /// <param name="xHeight">The x height.</param>
    public void SetXHeight(double? xHeight)
    {
      _xHeight = xHeight;
    }

    /// <summary>
    /// Gets the stem v.
    /// </summary>
    /// <returns>The stem v.</returns>
    public double? GetStemV()
    {
      // Null until set.
      return _stemV;
    }

    /// <summary>
    /// Sets the stem v.
    /// </summary>
    /// <param name="stemV">The stem v.</param>
    public void SetStemV(double? stemV)
    {
      _stemV = stemV;
    }

    /// <summary>
    /// Gets the stem h.
    /// </summary>
    /// <returns>The stem h.</returns>
    public double? GetStemH()
    {
      // Null until set.
      return _stemH;
    }

    /// <summary>
    /// Sets the stem h.
    /// </summary>
    /// <param name="stemH">The stem h.</param>
    public void SetStemH(double? stemH)
    {
      _stemH = stemH;
    }

    /// <summary>
    /// Gets the average width.
    /// </summary>
    /// <returns>The average width.</returns>
    public double? GetAvgWidth()
    {
      // Null until set; the value is not checked against the max width.
      return _avgWidth;
    }

    /// <summary>
    /// Sets the average width.
    /// </summary>
    /// <param name="avgWidth">The average width.</param>
    public void SetAvgWidth(double? avgWidth)
    {
      _avgWidth = avgWidth;
    }

    /// <summary>
    /// Gets the max width.
    /// </summary>
    /// <returns>The max width.</returns>
    public double? GetMaxWidth()
    {
      // Null until set.
      return _maxWidth;
    }

    /// <summary>
    /// Sets the max width.
    /// </summary>
    /// <param name="maxWidth">The max width.</param>
    public void SetMaxWidth(double? maxWidth)
    {
      _maxWidth = maxWidth;
    }

    /// <summary>
    /// Gets the missing width.
    /// </summary>
    /// <returns>The missing width.</returns>
    public double? GetMissingWidth()
    {
      // Null until set; zero and null are distinct.
      return _missingWidth;
    }

    /// <summary>
    /// Sets the missing width.
    /// </summary>
    /// <param name="missingWidth">The missing width.</param>
    public void SetMissingWidth(double? missingWidth)
    {
      _missingWidth = missingWidth;
    }

    /// <summary>
    /// Gets the font file.
    /// </summary>
    /// <returns>The font file.</returns>
    public string GetFontFile()
    {
      // Starts as null, not string.Empty.
      return _fontFile;
    }

    /// <summary>
    /// Sets the font file.
    /// </summary>
    /// <param name="fontFile">The font file.</param>
    public void SetFontFile(string fontFile)
    {
      // Each font file slot is stored on its own; setting one does not clear the other two.
      _fontFile = fontFile;
    }

    /// <summary>
    /// Gets the font file2.
    /// </summary>
    /// <returns>The font file2.</returns>
    public string GetFontFile2()
    {
      // Starts as null.
      return _fontFile2;
    }

    /// <summary>
    /// Sets the font file 2.
    /// </summary>
    /// <param name="fontFile2">The font file 2.</param>
    public void SetFontFile2(string fontFile2)
    {
      _fontFile2 = fontFile2;
    }

    /// <summary>
    /// Gets the font file 3.
    /// </summary>
    /// <returns>The font file 3.</returns>
    public string GetFontFile3()
    {
      // Starts as null.
      return _fontFile3;
    }

    /// <summary>
    /// Sets the font file 3.
    /// </summary>
    /// <param name="fontFile3">The font file 3.</param>
    public void SetFontFile3(string fontFile3)
    {
      _fontFile3 = fontFile3;
    }
  }
}
