/*
 * Holds a font descriptor's entries as getters and setters. Names and font-file references are
 * strings, and metrics are nullable, so an unset metric can be null rather than 0.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// The font descriptor of a font.
  /// </summary>
  public interface IFontDescriptor : IModelElement
  {
    /// <summary>
    /// An IFontDescriptor reference binds GetType() here, so the call returns a string, not a
    /// runtime Type. An implementing class must implement it explicitly or hide object.GetType with
    /// new, so which method a call reaches depends on the variable's static type.
    /// </summary>
    string GetType();
    void SetType(string type);
    string GetCharSet();
    void SetCharSet(string charSet);
    string GetFontName();
    void SetFontName(string fontName);
    string GetFontFamily();
    void SetFontFamily(string fontFamily);
    string GetFontStretch();
    void SetFontStretch(string fontStretch);
    int? GetFontWeight();
    void SetFontWeight(int? fontWeight);
    int? GetFlags();
    /// <summary>
    /// Unlike the other setters, SetFlags takes a plain int. The flags can be read back as null but
    /// cannot be set to null through this setter.
    /// </summary>
    void SetFlags(int flags);
    string GetFontBBox();
    void SetFontBBox(string fontBBox);
    double? GetItalicAngle();
    void SetItalicAngle(double? italicAngle);
    double? GetAscent();
    void SetAscent(double? ascent);
    double? GetDescent();
    void SetDescent(double? descent);
    double? GetLeading();
    void SetLeading(double? leading);
    double? GetCapHeight();
    void SetCapHeight(double? capHeight);
    double? GetXHeight();
    void SetXHeight(double? xHeight);
    double? GetStemV();
    void SetStemV(double? stemV);
    double? GetStemH();
    void SetStemH(double? stemH);
    double? GetAvgWidth();
    void SetAvgWidth(double? avgWidth);
    double? GetMaxWidth();
    void SetMaxWidth(double? maxWidth);
    double? GetMissingWidth();
    void SetMissingWidth(double? missingWidth);
    string GetFontFile();
    void SetFontFile(string fontFile);
    string GetFontFile2();
    void SetFontFile2(string fontFile2);
    string GetFontFile3();
    void SetFontFile3(string fontFile3);
  }
}
