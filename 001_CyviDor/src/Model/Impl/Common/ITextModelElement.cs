namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// A leaf model element whose value is a text.
  /// </summary>
  public interface ITextModelElement : IModelElement
  {
    string GetText();
    void SetText(string text);
  }
}
