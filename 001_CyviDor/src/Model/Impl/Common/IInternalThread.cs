namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Thread members used by the builder.
  /// </summary>
  public interface IInternalThread : IThread
  {
    IBead AppendBead(IBead bead);
  }
}
