namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's article threads.
  /// </summary>
  public interface IThreads : IEnumerableModelElement
  {
  }
}
