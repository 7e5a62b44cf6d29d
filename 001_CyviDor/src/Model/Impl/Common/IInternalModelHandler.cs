namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Handler members used inside the model implementation.
  /// </summary>
  public interface IInternalModelHandler : IModelHandler
  {
    IModelElementFactory GetModelElementFactory();
  }
}
