namespace CyviDor.Model
{
  /// <summary>
  /// A form XObject drawn on a page.
  /// </summary>
  public interface IFormXObject : IPageContentElement
  {
    bool IsOptionalContentGroupMember();
    void SetOptionalContentGroupMember(bool optionalContentGroupMember);
    bool IsRef();
    void SetRef(bool isRef);
    bool HasTransparencyGroup();
    void SetHasTransparencyGroup(bool hasTransparencyGroup);
    bool HasContent();
    void SetHasContent(bool hasContent);
  }
}
