/*
 * Describes a composite font's CMap and its descendant CID font. It holds two registry, ordering
 * and supplement triples: one prefixed with Encoding and one plain. HasEncodingDictionary flags
 * whether an encoding dictionary is present, and the CMap can also be held as a stream string.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// A Type 0 (composite) font with its CMap and descendant font.
  /// </summary>
  public interface IType0Font : IFont
  {
    bool HasEncodingDictionary();
    string GetEncodingRegistry();
    string GetEncodingOrdering();
    int GetEncodingSupplement();
    string GetRegistry();
    string GetOrdering();
    int GetSupplement();
    void SetHasEncodingDictionary(bool flag);
    void SetEncodingRegistry(string encRegistry);
    void SetEncodingOrdering(string encOrdering);
    void SetEncodingSupplement(int encSupplement);
    void SetRegistry(string registry);
    void SetOrdering(string ordering);
    void SetSupplement(int supplement);
    string GetDescendantCIDFontSubtype();
    void SetDescendantCIDFontSubtype(string subtype);
    IDescendantCIDFont GetDescendantCIDFont();
    void SetDescendantCIDFont(IDescendantCIDFont descFont);
    string GetEncodingStream();
    void SetEncodingStream(string stream);
  }
}
