namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// A handler that opens documents with the standalone PDF library.
  /// </summary>
  public interface IPDFLibraryModelHandler : IModelHandler
  {
    IDoc DisplayDocument(string name, Logger logger, ModelBuildingConfig modelBuildingConfig = null);
    IDoc OpenDocument(string fileName, bool runValidator, ModelBuildingConfig modelBuildingConfig = null);
  }
}
