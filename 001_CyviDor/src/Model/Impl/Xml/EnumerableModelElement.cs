/*
 * Gives model elements read access to their ordered children by position, by identity or by model
 * ID. It also lets subclasses create a structural child and register this element as the
 * model-level parent of its children. Child order lives in the inherited node tree, while IDs and
 * parent links live in the model's element-info collection. SetStructuralChildrenModelElementInfos
 * must therefore run after children are attached to keep the two in step. Every method writes a
 * Begin and a Finish entry to the shared action logger around its work.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public abstract class EnumerableModelElement : ModelElement, IEnumerableModelElement
    {
        protected EnumerableModelElement(string localName, IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "EnumerableModelElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "EnumerableModelElement", "Finish");
        }

        /// <summary>  Constructs a structural element and appends it to this element.
        /// @param elementType  The type of the element to insert.
        /// @param model        The model in which to create the element
        /// </summary>
        /// <returns>          The element inserted.</returns>
        protected IModelElement SetStructuralElement(ElementType elementType, IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralElement", "Begin");
            // The model builds the element and the true flag is passed through unchanged. The cast
            // to ModelElement throws InvalidCastException if Create returns another
            // implementation. The new node becomes the last child of this element.
            ModelElement result = (ModelElement)model.Create(elementType, true);
            AppendChild(result);
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralElement", "Finish");
            return result;
        }

        /// <summary>
        /// Copies this element's ID into the model-side info record of each current child, so that
        /// ID-based parent lookups find this element. Children added afterwards are not covered
        /// until this runs again.
        /// </summary>
        protected void SetStructuralChildrenModelElementInfos()
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralChildrenModelElementInfos", "Begin");
            IInternalModel model = (IInternalModel)GetModel();
            int thisID = GetID();
            foreach (IModelElement child in this)
            {
                // Every child ID must be a key in modelElementsInfo with a ModelElementInfo value,
                // or the lookup or the cast fails before the parent ID is set.
                ModelElementInfo childInfo = (ModelElementInfo)model.GetModelElementCollections().modelElementsInfo[child.GetID()];
                childInfo.SetModelParentID(thisID);
            }
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralChildrenModelElementInfos", "Finish");
        }

        public bool HasChildren()
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "HasChildren", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "HasChildren", "Finish");
            // Answers straight from the inherited node state, without consulting the model's
            // element collections.
            return HasChildNodes;
        }

        /// <inheritdoc />
        public int GetChildrenCount()
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildrenCount", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildrenCount", "Finish");
            return ChildNodes.Count;
        }

        /// <inheritdoc />
        public IModelElement GetFirstChildElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetFirstChildElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetFirstChildElement", "Finish");
            return (IModelElement)FirstChild;
        }

        /// <inheritdoc />
        public IModelElement GetLastChildElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetLastChildElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetLastChildElement", "Finish");
            return (IModelElement)LastChild;
        }

        /// <inheritdoc />
        public IModelElement GetChildElementAt(int index)
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementAt", "Begin");
            // Every child node is cast to IModelElement, so each must implement it. Handling of an
            // out-of-range index is left to ChildNodes.Item.
            var result = (IModelElement)ChildNodes.Item(index);
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementAt", "Finish");
            return result;
        }

        /// <inheritdoc />
        public int GetChildElementIndex(IModelElement childElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Begin");
            int result = 0;
            // Walks siblings from the first child and counts positions from zero, so a match on
            // the third child returns 2. A result of -1 means the element is not a direct child.
            for (var child = FirstChild; child != null; child = child.NextSibling, result++)
            {
                // The cast to object forces a reference comparison, so only the very same instance
                // matches.
                if ((object)childElement == child)
                {
                    ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Finish");
            return -1;
        }

        /// <inheritdoc />
        public IModelElement GetChildElementById(int childID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Begin");
            // Looks the ID up model-wide, then accepts the hit only if its parent is this exact
            // instance. An ID held by a grandchild or an unrelated element yields null, just as a
            // null lookup does.
            var result = GetModel().GetModelElementById(childID);
            if (result != null && (object)result.GetParent() == this)
            {
                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Finish");
                return result;
            }
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Finish");
            return null;
        }
  }
}
