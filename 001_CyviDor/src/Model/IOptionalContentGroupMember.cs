/*
 * Page element contract adding one readable and settable optional-content-group membership flag.
 */
namespace CyviDor.Model
{
  public interface IOptionalContentGroupMember : IPageElement
  {
    bool IsOptionalContentGroupMember();

    void SetOptionalContentGroupMember(bool optionalContentGroupMember);
  }
}
