namespace CyviDor.Model
{
  /// <summary>
  /// An XObject drawn on a page.
  /// </summary>
  public interface IXObject : IPageContentElement
  {
    bool IsOptionalContentGroupMember();
    void SetOptionalContentGroupMember(bool optionalContentGroupMember);
    bool IsImage();
    void SetImage(bool representsImage);
  }
}
