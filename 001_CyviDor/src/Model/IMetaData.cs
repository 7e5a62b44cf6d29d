/*
 * Holds the document's descriptive entries, language, XMP packet and marked flag, plus one get/set
 * pair of compliance results per accessibility standard. The language, display-title setting and
 * Dublin Core title each have a presence flag with its own setter, apart from any value.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// The document's metadata and compliance flags.
  /// </summary>
  public interface IMetaData : IEnumerableModelElement
  {
    string GetLanguage();
    void SetLanguage(string newLanguage);
    string GetTitle();
    void SetTitle(string newTitle);
    string GetAuthor();
    void SetAuthor(string newAuthor);
    string GetSubject();
    void SetSubject(string newSubject);
    bool IsDisplayDocTitle();
    void SetDisplayDocTitle(bool newDisplayDocTitle);
    string GetKeywords();
    void SetKeywords(string newKeywords);
    bool HasSuspects();
    /// <summary>
    /// The factory builds the Title, Author, Subject, Keywords, DocLang, DisplayDocTitle, Suspects
    /// and XMP element types as plain text elements.
    /// </summary>
    void SetHasSuspects(bool newSuspects);
    bool HasLanguage();
    void SetHasLanguage(bool hasLanguage);
    string GetXMP();
    void SetXMP(string xmp);
    /// <summary>
    /// Each standard has its own independent flag pair, and the interface derives none of them from
    /// another.
    /// </summary>
    void SetPdfUACompliant(bool flag);
    bool IsMarked();
    void SetMarked(bool flag);
    bool IsPdfUACompliant();
    bool HasDisplayDocTitle();
    void SetHasDisplayDocTitle(bool flag);
    bool HasDCTitle();
    void SetHasDCTitle(bool flag);
    void SetSection508Compliant(bool value);
    bool IsSection508Compliant();
    void SetWCAG2Compliant(bool value);
    bool IsWCAG2Compliant();
    void SetOBNERIACompliant(bool value);
    bool IsOBNERIACompliant();
    void SetOBNERIA2018Compliant(bool value);
    bool IsOBNERIA2018Compliant();
    void SetWCAG2_1Compliant(bool value);
    bool IsWCAG2_1Compliant();
    void SetWCAG2_2Compliant(bool value);
    bool IsWCAG2_2Compliant();
  }
}
