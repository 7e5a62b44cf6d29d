namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// A marked-content sequence on a page, possibly tagged or an artifact.
  /// </summary>
  public interface IMarkedContainer : IPageContentElement, IModelElementContainer
  {
    bool IsOptionalContentGroupMember();
    void SetOptionalContentGroupMember(bool optionalContentGroupMember);
    bool IsArtifact();
    string GetMCTag();
    void SetMCTag(string mcTag);
    void SetTagID(int tagID);
    int GetTagID();
    bool IsDirectlyTagged();
  }
}
