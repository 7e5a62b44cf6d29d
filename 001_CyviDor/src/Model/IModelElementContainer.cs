/*
 * Adds editing of the child list on top of IEnumerableModelElement's reading. Children can be
 * placed at either end, at an index, or before or after a reference child. They can be removed by
 * reference, by index or by element ID.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// A model element whose children can be added, moved and removed.
  /// </summary>
  public interface IModelElementContainer : IEnumerableModelElement
  {
    IModelElement AppendChildElement(IModelElement newChild);
    IModelElement PrependChildElement(IModelElement newChild);
    IModelElement InsertChildElementAfter(IModelElement newChild, IModelElement refChild);
    IModelElement InsertChildElementBefore(IModelElement newChild, IModelElement refChild);
    IModelElement InsertChildElementAt(int index, IModelElement newChild);
    IModelElement ReplaceChildElement(IModelElement newChild, IModelElement oldChild);
    IModelElement ReplaceChildElementAt(int index, IModelElement newChild);
    IModelElement RemoveChildElement(IModelElement oldChild);
    IModelElement RemoveChildElementAt(int index);
    /// <summary>
    /// Takes an ID as returned by IModelElement.GetID, not a position in the list.
    /// </summary>
    IModelElement RemoveChildElementById(int childID);
    void RemoveChildren();
    IModelElement InternalAppendChildElement(IModelElement newChild);
  }
}
