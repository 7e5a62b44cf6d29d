/*
 * Serves as the root of the element tree and the entry point for finding, creating, unloading and
 * discarding its elements. It also resolves tag names through the role map.
 */
using System.Collections;

namespace CyviDor.Model
{
  /// <summary>
  /// The document model: the root of the element tree and the lookup of its elements.
  /// </summary>
  public interface IModel : IEnumerableModelElement
  {
    bool SupportsRendering();
    IModelElement GetModelElementById(int modelElementID);
    IDoc GetDoc();
    /// <summary>
    /// assignID chooses whether the new element gets an ID. The element-type factory itself assigns
    /// none.
    /// </summary>
    IModelElement Create(ElementType elementType, bool assignID);
    IModelElement Create(ElementType elementType, string elementTypeName, bool assignID);
    IPage GetPage(int pageNum);
    void Unload();
    void Discard();
    bool IsDiscarded();
    bool IsLoaded();
    bool IsModifiable();
    string GetSessionID();
    Impl.ModelElementFactoryType GetModelElementFactoryType();
    int GetNumberOfPages();
    string GetAcrobatFilePath();
    string GetPdfVersion();
    int GetOriginalLayoutMode();
    int GetOriginalZoom();
    int GetOriginalZoomType();
    int GetOriginalRotate();
    string GetStandardTagForTagName(string tagName, bool bIgnoreHeadings);
    bool IsHeadingTag(string tagName, bool checkRoleMap);
    /// <summary>
    /// nodesVisited and isCircular are passed by ref, so the callee may replace the table or set
    /// the flag and the caller sees the result.
    /// </summary>
    string RecurseThroughRoleMap(string tagName, IRoleMap roleMap, ref Hashtable nodesVisited, ref bool isCircular);
  }
}
