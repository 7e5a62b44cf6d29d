namespace CyviDor.Model
{
  /// <summary>
  /// An article thread made of beads.
  /// </summary>
  public interface IThread : IEnumerableModelElement
  {
  }
}
