using CyviDor.Model.Impl;

namespace CyviDor.Model
{
  /// <summary>
  /// The name other parts use for <see cref="ModelHandlerProvider"/>.
  /// </summary>
  public static class ModelHandler
  {
    public static IModelHandler GetInstance(ModelElementFactoryType modelElementFactoryType) => ModelHandlerProvider.GetModelHandlerImpl(modelElementFactoryType);

    public static void ResetModelHandlerInstance() => ModelHandlerProvider.ResetModelHandler();
  }
}
