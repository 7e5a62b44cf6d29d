namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Optional content configurations container members used by the builder.
  /// </summary>
  public interface IInternalOptionalContentConfigs : IOptionalContentConfigs
  {
    IOptionalContentConfig AppendOptionalContentConfig(IOptionalContentConfig optionalContentConfig);
  }
}
