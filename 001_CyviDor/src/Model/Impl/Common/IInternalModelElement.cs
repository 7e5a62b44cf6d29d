namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Model element members used only inside the model implementation.
  /// </summary>
  public interface IInternalModelElement : IModelElement
  {
    void SetID(int newID);
    ModelElementInfo CreateModelElementInfo();
  }
}
