namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Formula tags: the bounded attributes only.
  /// </summary>
  public interface IFormulaTagExtendedAttributes : IBoundedTagExtendedAttributes
  {
  }
}
