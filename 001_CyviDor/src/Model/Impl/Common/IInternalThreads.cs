namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Threads container members used by the builder.
  /// </summary>
  public interface IInternalThreads : IThreads
  {
    IThread AppendThread(IThread thread);
  }
}
