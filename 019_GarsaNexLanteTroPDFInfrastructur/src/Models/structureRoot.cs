using CyviDor;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    /// <summary>
    /// Represents structure root element in the document's structure view.
    /// This involves root element in the structure element hierarchy.
    /// </summary>
    public class StructureRoot : PDFElement, IStructureElement
    {
        #region fields

        /// <summary>
        /// Null when the model element passed to the constructor is not an ITags; every member
        /// below checks for that before touching it, except InsertChildAt and ViewModel.
        /// </summary>
        private ITags _modelElement;
        #endregion
 
        #region constructors

        /// <summary>
        /// Default structure root element class constructor.
        /// In the document the structure tree holds a single structure root element.
        /// This represents the root of the structure hierarchy.
        /// </summary>
        /// <param name="modelElement">model element refered by this element. This must be a ITags element in order to be able
        /// to have child elements</param>
        public StructureRoot(IModelElement modelElement) : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "StructureRoot", "Begin");

            // A failed cast leaves the field null rather than throwing, so a root built over a
            // non-ITags element simply has no children and ignores edits.
            _modelElement = this.ModelElement as ITags;

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "StructureRoot", "Finish");
        }
        #endregion

        #region interface implementation
        /// <summary>
        /// External structure parent for the structure root does not exist.
        /// It gets null value and the value could not be changed
        /// </summary>
        [Browsable(false)]
        public IStructureElement StructureParent
        {
            // The root sits at the top of the hierarchy, so this is always null and assignments
            // are silently dropped.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The parent of a structure root does not exist. 
        /// It gets null value and the value could not be changed
        /// </summary>
        [Browsable(false)]
        public object parent
        {
            // Always null; the setter discards its value so callers that walk up the tree stop
            // here.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets a collection contained child elements 
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<IStructureElement> Children
        {
            get
            {
                // A new collection of freshly wrapped elements is built on every read, so
                // listeners must re-read after a change notification instead of holding on to an
                // earlier instance.
                ObservableCollection<IStructureElement> childCollection = new ObservableCollection<IStructureElement>();
                if (_modelElement != null)
                {
                    foreach (IModelElement iModelElement in _modelElement)
                    {
                        childCollection.Add(StructureElement.CreateStructureElement(iModelElement, this));
                    }
                }

                return childCollection;
            }
            set
            {
                // Children mirror the model's child list; changes go through the append, insert
                // and remove methods.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Determines whether the element passed as argument could be a child element
        /// </summary>
        /// <param name="element"><see cref="IStructureElement"/> any structure element</param>
        /// <returns>true if the passed element can be a child element</returns>
        public bool CanBeMyChild(IStructureElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "CanBeMyChild", "Begin");

            // Only role-mapped elements that are not BasicElement may sit directly under the root;
            // null is rejected.
            bool result = (element != null && element is RoleMappedElement &&  !(element is BasicElement));

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "CanBeMyChild", "Finish");

            return result;
        }

        /// <summary>
        /// Removes the element passed as argument. The element must be a child inside this structure root.
        /// </summary>
        /// <param name="iStructureElement"><see cref="IStructureElement"/> The structure element to be removed</param>
        /// <returns>true if the element was removed</returns>
        public bool RemoveChild(IStructureElement iStructureElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "RemoveChild", "Begin");

            bool result = false;
            if ((iStructureElement != null) && (iStructureElement.ModelElement != null))
            {
                IModelElement iModelElement = iStructureElement.ModelElement;
                // The ID lookup is made on this root's own children, so an element belonging
                // elsewhere is never removed and the call returns false.
                if (iModelElement != null && _modelElement != null && _modelElement.GetChildElementById(iModelElement.GetID()) != null)
                {
                    // Success is judged by RemoveChildElement returning a non-null value. Like
                    // the add and insert methods, a Children change is raised on success.
                    result = _modelElement.RemoveChildElement(iModelElement) != null;
                    if (result)
                    {
                        // Notify Change in the Children to listeners
                        this.RaisePropertyChanged(() => Children);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "RemoveChild", "Finish");

            return result;
        }

        /// <summary>
        /// Inserts a new model element as last child element.
        /// </summary>
        /// <param name="iStructureElement"><see cref="IStructureElement"/> The structure element to be added</param>
        public void AppendChildElement(IStructureElement iStructureElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "AppendChildElement", "Begin");

            // Null inputs or a missing model make this a silent no-op with no change notification.
            if ((_modelElement != null) && (iStructureElement != null) && (iStructureElement.ModelElement != null))
            {
                _modelElement.AppendChildElement(iStructureElement.ModelElement);

                // Notify Change in the Children to listeners
                this.RaisePropertyChanged(() => Children);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "AppendChildElement", "Finish");
        }

        /// <summary>
        /// Inserts a new model element after another model element.
        /// Nothing is inserted if the reference model element could not be found.
        /// </summary>
        /// <param name="newChild">model element to be added</param>
        /// <param name="refChild">reference model element to be used as position reference </param>
        public void InsertChildElementAfter(IStructureElement newChild, IStructureElement refChild)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildElementAfter", "Begin");
            // The reference child must be found among this root's children by ID; otherwise
            // nothing is inserted and no notification is raised.
            if ((_modelElement != null) && (newChild != null) && (newChild.ModelElement != null) &&
                (refChild != null) && (refChild.ModelElement != null) && (_modelElement.GetChildElementById(refChild.ID) != null))
            {
                _modelElement.InsertChildElementAfter(newChild.ModelElement, refChild.ModelElement);

                // Notify Change in the Children to listeners
                this.RaisePropertyChanged(() => Children);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildElementAfter", "Finish");
        }

        /// <summary>
        /// Inserts a new model element before another model element.
        /// Nothing is inserted if the reference model element could not be found.
        /// </summary>
        /// <param name="newChild">model element to be added</param>
        /// <param name="refChild">reference model element to be used as position reference </param>
        public void InsertChildElementBefore(IStructureElement newChild, IStructureElement refChild)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildElementBefore", "Begin");
            // Same guard as InsertChildElementAfter: the reference must be a direct child of this
            // root.
            if ((_modelElement != null) && (newChild != null) && (newChild.ModelElement != null) &&
                (refChild != null) && (refChild.ModelElement != null) && (_modelElement.GetChildElementById(refChild.ID) != null))
            {
                _modelElement.InsertChildElementBefore(newChild.ModelElement, refChild.ModelElement);

                // Notify Change in the Children to listeners
                this.RaisePropertyChanged(() => Children);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildElementBefore", "Finish");
        }

        /// <summary>
        /// inserts a model element at model element child model element collection
        /// </summary>
        /// <param name="index">index position to insert model element</param>
        /// <param name="child">IStructureElement child</param>
        public void InsertChildAt(int index, IStructureElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildAt", "Begin");

            // Negative indexes are clamped to the front of the list.
            index = index < 0 ? 0 : index;
            // An index above the count becomes the count, so the child goes at the end. An index
            // equal to the count is passed through unchanged. Example: with 3 children, index 5
            // becomes 3 and index 3 stays 3.
            index = index > _modelElement.GetChildrenCount() ? _modelElement.GetChildrenCount() : index;

            // No null checks here, unlike the other edit methods; a null model or child throws.
            _modelElement.InsertChildElementAt(index, child.ModelElement);

            // Notify Change in the children to listeners
            this.RaisePropertyChanged(() => Children);

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureRoot", "InsertChildAt", "Finish");
        }

        /// <summary>
        /// Gets or sets an element structure viewmodel instance 
        /// </summary>
        [Browsable(false)]
        public IStructureViewModel ViewModel
        {
            // The view model is stored by UiServices against the model element, not on this
            // instance.
            get { return UiServices.GetElementStructureViewModel(_modelElement); }
            set { UiServices.SetElementViewModel(_modelElement, value); }
        }

        #endregion
    }
}
