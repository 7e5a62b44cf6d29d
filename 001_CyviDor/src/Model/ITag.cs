/*
 * Describes a structure element: its type name and element type, PDF ID, title, alternate, actual
 * and expansion texts, language and extended attributes. Each text has a Has flag with its own
 * setter, kept apart from the text itself.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// A structure element (tag) with its type and attributes.
  /// </summary>
  public interface ITag : IModelElementContainer, IExtensibleModelElement
  {
    string GetTagTypeName();
    /// <summary>
    /// Name and element type change together in one call. This matches the Xml factory, which
    /// builds one Tag class for every tag type and gives it the ElementType.
    /// </summary>
    void SetTagTypeName(string newTypeName, ElementType newElementType);
    string GetPdfID();
    void SetPdfID(string newTagID);
    string GetTitle();
    void SetTitle(string newTitle);
    string GetAltText();
    void SetAltText(string newAltText);
    string GetActualText();
    void SetActualText(string newActualText);
    string GetExpansionText();
    void SetExpansionText(string newExpansionText);
    string GetLanguage();
    void SetLanguage(string newLanguage);
    /// <summary>
    /// Redeclares IExtensibleModelElement's member with the same signature, so one public method in
    /// an implementing class satisfies both.
    /// </summary>
    IModelElementExtendedAttributes GetExtendedAttributes();
    bool HasActualText();
    void SetHasActualText(bool hasActualText);
    bool HasAltText();
    void SetHasAltText(bool hasAltText);
    bool HasExpansionText();
    void SetHasExpansionText(bool hasExpansionText);
    bool HasLanguage();
    void SetHasLanguage(bool hasLanguage);
    bool HasTitle();
    void SetHasTitle(bool hasTitle);
  }
}
