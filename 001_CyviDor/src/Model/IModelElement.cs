/*
 * Gives every tree node its ID, element type, owning model and neighbours. It also carries an
 * untyped object slot and verification statuses kept per validator ID string.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// An element of the document model tree.
  /// </summary>
  public interface IModelElement
  {
    string GetModelElementTypeName();
    int GetID();
    IModel GetModel();
    ElementType GetElementType();
    IEnumerableModelElement GetParent();
    IModelElement GetNextSibling();
    IModelElement GetPreviousSibling();
    object GetObject();
    void SetObject(object obj);
    string GetVerificationStatus(string validatorId);
    void SetVerificationStatus(string validatorId, string verificationStatus);
  }
}
