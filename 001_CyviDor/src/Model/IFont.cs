/*
 * Describes a font's dictionary entries and rendering style as getter and setter pairs. Sizes come
 * in both int and float forms. The encoding is given both as a name string and as an IEncoding
 * element.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// A font used by the document's text.
  /// </summary>
  public interface IFont : IModelElement
  {
    string GetBaseFont();
    void SetBaseFont(string baseFont);
    string GetName();
    void SetName(string newName);
    /// <summary>
    /// Integer form of the size. GetSizeAsFloat and SetSizeAsFloat give the float form, and nothing
    /// in the interface ties the two together.
    /// </summary>
    int GetSize();
    void SetSize(int newSize);
    string GetEncoding();
    void SetEncoding(string newEncoding);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    void SetItalic(bool italic);
    string GetColor();
    void SetColor(string newColor);
    int GetTextMatrixSize();
    void SetTextMatrixSize(int newSize);
    bool IsSmallCaps();
    void SetSmallCaps(bool newSmallCaps);
    bool IsAllCaps();
    void SetAllCaps(bool newAllCaps);
    bool IsEmbedded();
    void SetEmbedded(bool flag);
    string GetFontSubtype();
    void SetFontSubtype(string subtype);
    string GetToUnicode();
    void SetToUnicode(string toUnicode);
    bool IsSymbolic();
    void SetSymbolic(bool flag);
    /// <summary>
    /// Names the kind of encoding entry. It is kept apart from the GetEncoding string and from the
    /// IEncoding element returned by GetEncodingEntry.
    /// </summary>
    string GetEncodingEntryType();
    void SetEncodingEntryType(string encoding);
    IEncoding GetEncodingEntry();
    void SetEncodingEntry(IEncoding encoding);
    IFontDescriptor GetFontDescriptor();
    void SetFontDescriptor(IFontDescriptor descriptor);
    float GetSizeAsFloat();
    float GetTextMatrixSizeAsFloat();
    float GetScaledFontSize();
    void SetSizeAsFloat(float newSize);
    void SetTextMatrixSizeAsFloat(float newSize);
    void SetScaledFontSize(float newSize);
  }
}
