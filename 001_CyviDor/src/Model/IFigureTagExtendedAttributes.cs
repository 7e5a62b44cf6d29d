namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Figure tags: the bounded attributes only.
  /// </summary>
  public interface IFigureTagExtendedAttributes : IBoundedTagExtendedAttributes
  {
  }
}
