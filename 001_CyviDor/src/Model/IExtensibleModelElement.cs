namespace CyviDor.Model
{
  /// <summary>
  /// A model element that carries extended attributes.
  /// </summary>
  public interface IExtensibleModelElement : IModelElement
  {
    IModelElementExtendedAttributes GetExtendedAttributes();
  }
}
