namespace CyviDor.Model
{
  /// <summary>
  /// A Type 3 font, defined by glyph procedures.
  /// </summary>
  public interface IType3Font : ISimpleFont
  {
    string GetCharProcs();
    string GetFontBBox();
    string GetFontMatrix();
    string GetResources();
    void SetCharProcs(string charProcs);
    void SetFontBBox(string fontBBox);
    void SetFontMatrix(string fontMatrix);
    void SetResources(string resources);
  }
}
