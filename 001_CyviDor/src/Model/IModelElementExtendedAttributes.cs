namespace CyviDor.Model
{
  /// <summary>
  /// Extra attributes attached to a model element, chosen by its type.
  /// </summary>
  public interface IModelElementExtendedAttributes
  {
    IModelElement GetModelElement();
    void Discard();
  }
}
