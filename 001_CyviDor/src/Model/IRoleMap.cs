namespace CyviDor.Model
{
  /// <summary>
  /// A container of zero or more role map elements.
  /// </summary>
  /// <remarks>
  /// The set of <b>RoleMapping</b> objects represents the mapping between a local structure type and one of the Standard Types. This will
  /// be empty in the case that the local structure types map one-to-one to the Standard Types.
  /// </remarks>
  public interface IRoleMap : IModelElementContainer
	{
  }
}
