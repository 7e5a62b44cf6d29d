/*
 * Abstract base for page elements that carry an optional-content-group membership flag on top of
 * what PageElement stores. Subclasses pass their own type name through the constructor.
 */
namespace CyviDor.Model.Impl.Obj
{
  public abstract class OptionalContentGroupMember : PageElement, IOptionalContentGroupMember
  {
    //attribute names
    public static readonly string OptionalContentGroupMemberAttributeName = "ocgMember";

    /// <summary>
    /// Forwards localName unchanged to PageElement, which in turn hands it to its own base.
    /// </summary>
    public OptionalContentGroupMember(string localName, Common.IInternalModel model) : base(localName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "OptionalContentGroupMember", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "OptionalContentGroupMember", "Finish");
    }

    public bool IsOptionalContentGroupMember()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "IsOptionalContentGroupMember", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "IsOptionalContentGroupMember", "Finish");
      return optionalContentGroupMember;
    }

    public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "SetOptionalContentGroupMember", "Begin");
      this.optionalContentGroupMember = optionalContentGroupMember;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "OptionalContentGroupMember", "SetOptionalContentGroupMember", "Finish");
    }

    /// <summary>
    /// There is no initializer, so the flag is false, as for any bool field, until
    /// SetOptionalContentGroupMember is called. The setter overwrites it and has no other effect.
    /// </summary>
    bool optionalContentGroupMember;
  }
}
