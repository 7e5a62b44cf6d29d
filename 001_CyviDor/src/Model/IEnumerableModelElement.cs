/*
 * Adds child navigation to a model element. The non-generic IEnumerable base lets children be
 * walked with foreach, with each item typed as object.
 */
using System.Collections;

namespace CyviDor.Model
{
  /// <summary>
  /// A model element with child elements.
  /// </summary>
  public interface IEnumerableModelElement : IModelElement, IEnumerable
  {
    bool HasChildren();
    int GetChildrenCount();
    IModelElement GetFirstChildElement();
    IModelElement GetLastChildElement();
    IModelElement GetChildElementAt(int index);
    int GetChildElementIndex(IModelElement childElement);
    /// <summary>
    /// Takes an element ID of the kind returned by IModelElement.GetID, not a position in the child
    /// list.
    /// </summary>
    IModelElement GetChildElementById(int childID);
  }
}
