namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Fonts container members used by the builder.
  /// </summary>
  public interface IInternalFonts : IFonts
  {
    IFont AppendFont(IFont font);
  }
}
