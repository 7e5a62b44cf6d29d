/*
 * Drives a model from the handler side. It loads a model from the host or reloads it from an XML
 * string or file, and writes it as XML. It also applies element changes, saves, and unloads or
 * discards the model. Every method except the OpenDocumentInAcrobat overloads and
 * GetModelElementFactoryType takes or returns the model it works on.
 */
using System;
using System.Collections;
using System.IO;

namespace CyviDor.Model
{
  /// <summary>
  /// Loads, changes, writes and saves models.
  /// </summary>
  public interface IModelHandler
  {
    void UnLoadModel(IModel model);
    IntPtr DiscardModel(IModel model);
    bool IsModelDirty(IModel model);
    void ReLoadModelFromXmlString(IModel model, string xmlString);
    void ReLoadModelFromXmlFile(IModel model, string xmlFileName);
    void WriteModel(IModel model, string xmlFileName);
    void WriteModel(IModel model, StringWriter stringWriter);
    /// <summary>
    /// modelBuildingConfig is optional and defaults to null. DisplayDocument takes the same
    /// optional argument.
    /// </summary>
    void LoadModelFromAcrobat(IModel model, ModelBuildingConfig modelBuildingConfig = null);
    IList ApplyModelChanges(IModel model, IDictionary changedElements);
    Impl.ModelElementFactoryType GetModelElementFactoryType();
    /// <summary>
    /// The second overload also takes a target path. Both overloads report their outcome as a bool.
    /// </summary>
    bool SaveModel(IModel model, bool forceSave, bool fullSave, IDictionary structurallyChangedElements);
    bool SaveModel(IModel model, string path, bool forceSave, bool fullSave, IDictionary structurallyChangedElements);
    IDoc DisplayDocument(IntPtr pluginExtension, IntPtr viewDocHandle, IntPtr pathName, ModelBuildingConfig modelBuildingConfig = null);
    void OpenDocumentInAcrobat(IntPtr asPathName);
    void OpenDocumentInAcrobat(IntPtr asPathName, bool releasePath);
    void UpdateSplitTextRunPartsBBoxes(IModel model, IDictionary splitTextRunChanges);
  }
}
