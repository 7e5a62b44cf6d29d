using System;

namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Creates the model and the element classes of one implementation.
  /// </summary>
  public interface IModelElementFactory
  {
    ModelElementFactoryType GetFactoryType();
    IInternalModel CreateModel();
    IInternalModel CreateModel(IntPtr pluginExtension, IntPtr avDoc, IntPtr asPathName, IntPtr pdDoc);
    IInternalModelElement Create(ElementType elementType, string elementTypeName, IInternalModel model);
  }
}
