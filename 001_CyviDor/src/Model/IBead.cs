namespace CyviDor.Model
{
  /// <summary>
  /// A bead of an article thread.
  /// </summary>
  public interface IBead : IPageElement
  {
  }
}
