/*
 * Gives the model implementation what outside callers of IModel don't get: the host handles the
 * model was created with, loading from XML or the host, and ID assignment. It also covers applying
 * changes, writing, and looking up element collections and per-element info.
 */
using System;
using System.Collections;
using System.IO;

namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Model members used by the handlers, builder and modifier.
  /// </summary>
  public interface IInternalModel : IModel
  {
    IntPtr GetPluginExtension();
    IntPtr GetAVDoc();
    IntPtr GetPDDoc();
    IntPtr GetASPathName();
    bool IsLoading();
    void LoadModelFromXmlString(string xmlString);
    void LoadModelFromXmlFile(string xmlFileName);
    void LoadModelFromAcrobat(ModelBuildingConfig modelBuildingConfig);
    void AssignID(IInternalModelElement modelElement);
    IList ApplyModelChanges(IDictionary changedElements);
    /// <summary>
    /// This overload discards a single element by its ID, unlike IModel.Discard, which takes no
    /// argument.
    /// </summary>
    void Discard(int elementID);
    void WriteModel(string xmlFileName);
    void WriteModel(StringWriter stringWriter);
    ModelBuildingConfig GetModelBuildingConfig();
    ModelElementCollections GetModelElementCollections();
    void SetModifiable(bool modifiable);
    ModelElementInfo GetModelElementInfo(int modelElementID);
  }
}
