/*
 * Adds write access to the ordered child list of a model element: appending, prepending, inserting
 * relative to a sibling or an index, replacing and removing. Each method casts its interface
 * arguments to ModelElement and hands them to the inherited node operations, so callers must pass
 * ModelElement instances or null. Index-based and ID-based variants first resolve the target child
 * with the lookups inherited from EnumerableModelElement, then reuse the matching reference-based
 * method. Begin and Finish entries are logged around each call.
 */
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public abstract class ModelElementContainer : EnumerableModelElement, IModelElementContainer
    {
        protected ModelElementContainer(string localName, Impl.Common.IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ModelElementContainer", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ModelElementContainer", "Finish");
        }
        
        public IModelElement AppendChildElement(IModelElement newChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "AppendChildElement", "Begin");
            // Delegates to InternalAppendChildElement, so both public append paths share one cast
            // and one AppendChild call.
            var result = InternalAppendChildElement(newChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "AppendChildElement", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement PrependChildElement(IModelElement newChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "PrependChildElement", "Begin");
            // The new child becomes the first child, ahead of all existing ones.
            var result = (IModelElement)PrependChild((ModelElement)newChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "PrependChildElement", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement InsertChildElementAfter(IModelElement newChild, IModelElement refChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementAfter", "Begin");
            // refChild must already be a child of this element; newChild is placed directly after
            // it.
            var result = (IModelElement)InsertAfter((ModelElement)newChild, (ModelElement)refChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementAfter", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement InsertChildElementBefore(IModelElement newChild, IModelElement refChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementBefore", "Begin");
            var result = (IModelElement)InsertBefore((ModelElement)newChild, (ModelElement)refChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementBefore", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement InsertChildElementAt(int index, IModelElement newChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementAt", "Begin");
            // Resolves the current occupant of the index and inserts ahead of it, so the new
            // element ends up at that index. For example, inserting N at 1 into [A, B, C] gives
            // [A, N, B, C].
            var refChild = (IModelElement)GetChildElementAt(index);
            var result = (IModelElement)InsertChildElementBefore(newChild, refChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InsertChildElementAt", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement ReplaceChildElement(IModelElement newChild, IModelElement oldChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ReplaceChildElement", "Begin");
            // newChild takes oldChild's position in the list, so oldChild must be a current child
            // of this element.
            var result = (IModelElement)ReplaceChild((ModelElement)newChild, (ModelElement)oldChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ReplaceChildElement", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement ReplaceChildElementAt(int index, IModelElement newChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ReplaceChildElementAt", "Begin");
            var oldChild = (IModelElement)GetChildElementAt(index);
            // The Finish entry is logged before the replacement itself runs, so this method's log
            // entries do not bracket the replacement.
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ReplaceChildElementAt", "Finish");
            return ReplaceChildElement(newChild, oldChild);
        }

        /// <inheritdoc />
        public IModelElement RemoveChildElement(IModelElement oldChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElement", "Begin");
            var result = (IModelElement)RemoveChild((ModelElement)oldChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElement", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement RemoveChildElementAt(int index)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElementAt", "Begin");
            // Resolves the element at the index first, so index removal goes through the same path
            // as removal by reference.
            var oldChild = (IModelElement)GetChildElementAt(index);
            var result = (IModelElement)RemoveChildElement(oldChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElementAt", "Finish");
            return result;
        }

        /// <inheritdoc />
        public IModelElement RemoveChildElementById(int childID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElementById", "Begin");
            // GetChildElementById returns null unless the ID belongs to a direct child of this
            // element. That result goes to RemoveChildElement unchanged.
            var oldChild = (IModelElement)GetChildElementById(childID);
            var result = (IModelElement)RemoveChildElement(oldChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildElementById", "Finish");
            return result;
        }

        /// <inheritdoc />
        public void RemoveChildren()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildren", "Begin");
            // FirstChild is re-read on each pass because every removal shifts the next child to
            // the front. The loop ends once the list is empty and does nothing on an element that
            // is already empty.
            while (FirstChild != null)
            {
                // Calls the inherited RemoveChild directly rather than RemoveChildElement, so no
                // per-child log entries are written.
                RemoveChild(FirstChild);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "RemoveChildren", "Finish");
        }

        public IModelElement InternalAppendChildElement(IModelElement newChild)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InternalAppendChildElement", "Begin");
            // A non-ModelElement argument throws InvalidCastException here, before anything is
            // appended.
            var result = (IModelElement)AppendChild((ModelElement)newChild);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "InternalAppendChildElement", "Finish");
            return result;
        }
  }
}
