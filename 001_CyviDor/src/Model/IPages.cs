namespace CyviDor.Model
{
  /// <summary>
  /// A container of one or more pages.
  /// </summary>
  /// <remarks>The set of <b>Page</b> objects represents a pseudo-doom tree of the pages in the document.</remarks>
  public interface IPages : IModelElementContainer
  {
  }
}
