/*
 * Describes one run of text on a page: its characters and their count, font, render mode and
 * orientation. It also flags whether the run can be split and whether it has Unicode encoding
 * problems.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// A run of text drawn with one font.
  /// </summary>
  public interface ITextRun : IPageContentElement
  {
    string GetText();
    void SetText(string text);
    /// <summary>
    /// The font is referred to by an int ID rather than by an IFont reference.
    /// </summary>
    int GetFontID();
    void SetFontID(int newFontId);
    int GetRenderMode();
    void SetRenderMode(int renderMode);
    bool IsSplittable();
    void SetSplittable(bool splittable);
    bool HasUnicodeEncodingIssues();
    void SetHasUnicodeEncodingIssues(bool hasUnicodeEncodingIssues);
    int GetNumOfChars();
    void SetNumOfChars(int numChars);
    TextOrientation GetTextOrientation();
    void SetTextOrientation(TextOrientation textOrientation);
  }
}
