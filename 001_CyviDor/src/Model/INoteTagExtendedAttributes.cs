namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Note, Link, Quote, Reference, Annot and Code tags: the bounded attributes only.
  /// </summary>
  public interface INoteTagExtendedAttributes : IBoundedTagExtendedAttributes
  {
  }
}
