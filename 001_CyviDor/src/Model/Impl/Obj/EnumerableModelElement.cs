/*
 * Keeps an ordered list of child model elements, along with the rules for attaching, moving and
 * detaching them, as the base for model elements that hold other elements. Public insertions go
 * through InsertChildElementAt. It validates with IsValidChild, removes the child's earlier entry
 * or detaches it from a previous container, and then sets its parent to this element. Single
 * removals go through RemoveChildElementAt, which clears the parent. Lookups such as
 * GetChildElementIndex and GetChildElementById test the child's parent before the list, so the
 * list and each child's parent must stay in step. Every method logs Begin and Finish to
 * ActionLogger, but paths that throw skip the Finish entry.
 */
using System;
using System.Collections;
using LoggerLibrary;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
	public abstract class EnumerableModelElement : ModelElement, IEnumerableModelElement
	{
		/// <summary>
		/// Children in order, compared by reference. InsertChildElementAt stops an element from
		/// appearing twice by removing its earlier entry. RemoveChildren swaps in a new list rather
		/// than clearing this one.
		/// </summary>
		protected IList children = new ArrayList();
		
		protected EnumerableModelElement(string localName, IInternalModel model) : base(localName, model)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "EnumerableModelElement", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "EnumerableModelElement", "Finish");
        }
		
		/// <summary>
		/// Accepts a child only when four things hold: it is non-null, it belongs to the same
		/// model, it has no parent or its parent is an IModelElementContainer, and it is neither
		/// this element nor one of its ancestors. When this returns false, InsertChildElementAt
		/// throws ArgumentException.
		/// </summary>
		protected virtual bool IsValidChild(IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "IsValidChild", "Begin");

            if (newChild == null || newChild.GetModel() != GetModel())
			{
                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "IsValidChild", "Finish");

                return false;
			}
			
			// This test also applies when the current parent is this element, so an existing child
			// passes only if this element is itself an IModelElementContainer.
			if (newChild.GetParent() != null && !(newChild.GetParent() is IModelElementContainer))
			{
                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "IsValidChild", "Finish");

                return false;
			}
			
			// Walks from this element up to the root. If newChild appears in that chain,
			// making it a child would make it its own descendant.
			for (IEnumerableModelElement parentElement = this; parentElement != null; parentElement = parentElement.GetParent())
			{
				if (parentElement == newChild)
				{
                    ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "IsValidChild", "Finish");

                    return false;
				}
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "IsValidChild", "Finish");

            return true;
		}
		
		/// <summary>
		/// Asks the model passed in, not GetModel(), to create the element. It attaches the element
		/// at the end through InternalAppendChildElement, so IsValidChild is not consulted.
		/// </summary>
		protected IModelElement SetStructuralElement(ElementType elementType, IInternalModel model)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralElement", "Begin");

            IModelElement eModelElement = InternalAppendChildElement(((IModel)model).Create(elementType, true));

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralElement", "Finish");

            return eModelElement;
		}
		
		/// <summary>
		/// For every current child, looks up its ModelElementInfo by the child's ID and records
		/// this element's ID as its model parent ID. It must run after the children are attached;
		/// children added later are not recorded until it runs again.
		/// </summary>
		protected void SetStructuralChildrenModelElementInfos()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralChildrenModelElementInfos", "Begin");

            IInternalModel model = (IInternalModel)GetModel();
			
			ModelElementCollections collections = model.GetModelElementCollections();

            int myID = this.GetID();
            
			for (int i = 0, childrenCount = children.Count; i < childrenCount; i++)
			{
                IModelElement child = (IModelElement)children[i];

                ModelElementInfo elementInfo = (ModelElementInfo)collections.modelElementsInfo[child.GetID()];

                elementInfo.SetModelParentID(myID);
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "SetStructuralChildrenModelElementInfos", "Finish");
        }
		
		public bool HasChildren ()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "HasChildren", "Begin");

            bool flag = (children.Count > 0);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "HasChildren", "Finish");

            return flag;
		}
		
		public int GetChildrenCount ()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildrenCount", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildrenCount", "Finish");

            return children.Count;
		}
		
		/// <summary>
		/// Returns null on an empty list instead of throwing; GetLastChildElement does the same.
		/// </summary>
		public IModelElement GetFirstChildElement()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetFirstChildElement", "Begin");

            if (HasChildren())
			{
                IModelElement eModelElement = (IModelElement)children[0];

                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetFirstChildElement", "Finish");

                return eModelElement;
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetFirstChildElement", "Finish");

            return null;
		}
		
		public IModelElement GetLastChildElement ()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetLastChildElement", "Begin");

            if (HasChildren())
			{
                IModelElement eModelElement = (IModelElement)children[children.Count - 1];

                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetLastChildElement", "Finish");

                return eModelElement;                
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetLastChildElement", "Finish");

            return null;
		}
		
		/// <summary>
		/// Any index outside 0..Count-1, negative included, gives null rather than an exception.
		/// </summary>
		public IModelElement GetChildElementAt (int index)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementAt", "Begin");

            if (index >= 0 && index < children.Count)
			{
                IModelElement eModelElement = (IModelElement)children[index];

                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementAt", "Finish");

                return eModelElement;
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementAt", "Finish");

            return null;
		}
		
		/// <summary>
		/// Returns -1 for null or for an element whose parent is not this element, without
		/// scanning. The scan compares references. InsertChildElementAfter and
		/// InsertChildElementBefore turn -1 into ArgumentException, while ReplaceChildElement and
		/// RemoveChildElement pass it on.
		/// </summary>
		public int GetChildElementIndex (IModelElement childElement)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Begin");

            if (childElement != null && childElement.GetParent() == this)
			{
				for (int i = 0, childrenCount = children.Count; i < childrenCount; i++)
				{
					if (children[i] == childElement)
					{
                        ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Finish");

                        return i;
					}
				}
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementIndex", "Finish");

            return -1;
		}
		
		/// <summary>
		/// Searches the whole model by ID and returns the element only if this element is its
		/// direct parent, so a grandchild's ID gives null.
		/// </summary>
		public IModelElement GetChildElementById (int childID)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Begin");

            IModelElement eModelElement = GetModel().GetModelElementById(childID);

			if (eModelElement != null && eModelElement.GetParent() == this)
			{
                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Finish");

                return eModelElement;
			}

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetChildElementById", "Finish");

            return null;
		}
		
		/// <summary>
		/// Appends and sets the parent without IsValidChild and without detaching the element from
		/// an earlier parent. The caller must therefore pass a ModelElement from the same model
		/// that is not held elsewhere.
		/// </summary>
		public virtual IModelElement InternalAppendChildElement (IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InternalAppendChildElement", "Begin");

            this.children.Add(newChild);

            ((ModelElement)newChild).SetParent(this);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InternalAppendChildElement", "Finish");

            return newChild;
		}
		
		public IModelElement AppendChildElement (IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "AppendChildElement", "Begin");

            // The current count is a valid insert position, so the child goes last; an existing
            // child is moved to the end.
            IModelElement eModelElement = InsertChildElementAt(GetChildrenCount(), newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "AppendChildElement", "Finish");

            return eModelElement;
		}
		
		public IModelElement PrependChildElement (IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "PrependChildElement", "Begin");

            IModelElement eModelElement = InsertChildElementAt(0, newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "PrependChildElement", "Finish");

            return eModelElement;
		}
		
		public IModelElement InsertChildElementAfter (IModelElement newChild, IModelElement refChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementAfter", "Begin");

            // Example: in [A,B,C], inserting X after B finds index 1 and inserts at 2, giving
            // [A,B,X,C].
            int refIndex = GetChildElementIndex(refChild);

            if (refIndex == -1)
			{
				throw new ArgumentException("Invalid ref child element");
			}

            IModelElement eModelElement = InsertChildElementAt(refIndex + 1, newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementAfter", "Finish");

            return eModelElement;
		}
		
		public IModelElement InsertChildElementBefore (IModelElement newChild, IModelElement refChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementBefore", "Begin");

            int refIndex = GetChildElementIndex(refChild);

            if (refIndex == -1)
			{
				throw new ArgumentException("Invalid ref child element");
			}

            IModelElement eModelElement = InsertChildElementAt(refIndex, newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementBefore", "Finish");

            return eModelElement;
		}

        /// <summary>
        /// Inserts newChild, or moves it if it is already here, to position index, counted in the
        /// list before the move; index may equal the count to append. An index past that range
        /// makes the list's Insert throw ArgumentOutOfRangeException after validation, with the
        /// list unchanged.
        /// </summary>
        public virtual IModelElement InsertChildElementAt(int index, IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementAt", "Begin");

            if (IsValidChild(newChild))
			{
				int oldIndex = GetChildElementIndex(newChild);

				// Inserting before removing the old entry keeps index meaning a position in the
				// list as the caller saw it.
				children.Insert(index, newChild);

                // Read before SetParent runs, so this is still the previous parent.
                IModelElementContainer container = (newChild.GetParent() as IModelElementContainer);

                // RemoveChildElementAt clears the moved child's parent, which is why SetParent
                // runs after this branch.
                if (oldIndex != -1)
				{
					// Example: in [A,B,C], moving C (old index 2) to 0 gives [C,A,B,C]. The old
					// entry shifted right, so index 3 is removed, leaving [C,A,B]. Moving A (old
					// index 0) to 3 gives [A,B,C,A]; the old entry did not shift, so 0 is removed,
					// leaving [B,C,A].
					RemoveChildElementAt(oldIndex < index ? oldIndex : oldIndex + 1);
				}
				else if (container != null)
				{
					container.RemoveChildElement(newChild);
				}

                ((ModelElement)newChild).SetParent(this);

                ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "InsertChildElementAt", "Finish");

                return newChild;
			}
			
			// Reached only when IsValidChild refuses the child, so the list is untouched.
			throw new ArgumentException("Invalid child element");
		}
		
		/// <summary>
		/// If oldChild is not a child here, the index is -1 and the list's RemoveAt inside
		/// ReplaceChildElementAt throws.
		/// </summary>
		public IModelElement ReplaceChildElement (IModelElement newChild, IModelElement oldChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "ReplaceChildElement", "Begin");

            int index = GetChildElementIndex(oldChild);

            IModelElement eModelElement = this.ReplaceChildElementAt(index, newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "ReplaceChildElement", "Finish");

            return eModelElement;
		}
		
		/// <summary>
		/// Removes first, then inserts newChild into the freed slot and returns the removed
		/// element, whose parent is now null. Example: in [A,B,C], replacing index 1 with X gives
		/// [A,C], then [A,X,C], and returns B. If the insert then fails validation, the removal has
		/// already happened.
		/// </summary>
		public IModelElement ReplaceChildElementAt (int index, IModelElement newChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "ReplaceChildElementAt", "Begin");

            IModelElement eModelElement = GetChildElementAt(index);

			this.RemoveChildElementAt(index);

            this.InsertChildElementAt(index, newChild);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "ReplaceChildElementAt", "Finish");

            return eModelElement;
		}
		
		public IModelElement RemoveChildElement (IModelElement oldChild)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElement", "Begin");

            int index = GetChildElementIndex(oldChild);

            IModelElement eModelElement = RemoveChildElementAt(index);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElement", "Finish");

            return eModelElement;
		}

        /// <summary>
        /// For an index out of range, GetChildElementAt returns null and the list's RemoveAt throws
        /// ArgumentOutOfRangeException before anything changes. InsertChildElementAt calls this
        /// during moves, so an override also runs then.
        /// </summary>
        public virtual IModelElement RemoveChildElementAt(int index)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElementAt", "Begin");

            ModelElement oldChild = (ModelElement)GetChildElementAt(index);

			children.RemoveAt(index);

            oldChild.SetParent(null);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElementAt", "Finish");

            return oldChild;
		}
		
		/// <summary>
		/// An ID that is not a direct child's gives null here, and RemoveChildElement then throws
		/// from the list's RemoveAt.
		/// </summary>
		public IModelElement RemoveChildElementById (int childID)
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElementById", "Begin");

            IModelElement child = GetChildElementById(childID);

            IModelElement eModelElement = RemoveChildElement(child);

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildElementById", "Finish");

            return eModelElement;
		}
		
		/// <summary>
		/// Clears each child's parent directly instead of calling RemoveChildElementAt, so an
		/// override of that method does not run here.
		/// </summary>
		public void RemoveChildren ()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildren", "Begin");

            for (int i = 0, childrenCount = children.Count; i < childrenCount; i++)
			{
                ModelElement child = (ModelElement)children[i];

                child.SetParent(null);
			}

            children = new ArrayList();

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "RemoveChildren", "Finish");
        }
		
		/// <summary>
		/// Enumerates the live list. Inserting or removing during enumeration makes the ArrayList
		/// enumerator throw InvalidOperationException, while after RemoveChildren the enumerator
		/// keeps walking the old list.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetEnumerator", "Begin");

            IEnumerator eEnumerator = children.GetEnumerator();

            ActionLogger.GetInstance.Log("CyviDor", "EnumerableModelElement", "GetEnumerator", "Finish");

            return eEnumerator;
		}

	}
}
