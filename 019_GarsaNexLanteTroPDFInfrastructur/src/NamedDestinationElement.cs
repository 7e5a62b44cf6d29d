/*
 * Wraps a named destination model element for a property editor. It lets the user set a unique,
 * non-blank name with undo support, tracks editing and new-item state, and removes the destination
 * from its parent. The parameterless constructor first builds a fresh model element through
 * Create, which asks the current document's model to make one, while the other constructor wraps
 * an existing element. The Name setter checks the value against every named destination in the
 * current document and reports problems through ErrorMessage instead of throwing. IsNew decides
 * whether a rename is recorded for undo.
 */
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class NamedDestinationElement : DestinationElement
    {
        /// <summary>
        /// Null when the wrapped model is not INamedDestination, including when Create returned
        /// null because no document was open; Name then reads as empty and never changes.
        /// </summary>
        protected INamedDestination _modelElement;

        [Browsable(false)]
        private bool _isEditingMode;
        [Browsable(false)]
        private bool _isNew;

        public NamedDestinationElement() : base(Create())
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "NamedDestinationElement", "Begin");
            _modelElement = ModelElement as INamedDestination;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "NamedDestinationElement", "Finish");
        }

        public NamedDestinationElement(IModelElement modelElement)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "NamedDestinationElement", "Begin");
            _modelElement = modelElement as INamedDestination;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "NamedDestinationElement", "Finish");
        }

        [Category("Named Destination")]
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        [SortIndex(1)]
        public string Name
        {
            get
            {
                string name = string.Empty;
                if (_modelElement != null)
                {
                    name = _modelElement.GetName();
                }
                return name;
            }
            set
            {
                // A blank or whitespace value only sets the error message; the check below then
                // rejects it, so the model keeps its old name.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ErrorMessage = Messages.EmptyDestinationError;
                    RaisePropertyChanged(() => ErrorMessage);
                }

                if (Name != value && !string.IsNullOrWhiteSpace(value) && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // The match is exact and case-sensitive, and since a value equal to the
                    // current name was excluded above, any match is another destination. A rename
                    // to "Intro" is refused when another destination is already called "Intro",
                    // and the model is left unchanged.
                    if (DocumentFactory.GetDocument().NamedDestination.Where(destination => destination.Name == value).Count() > 0)
                    {
                        ErrorMessage = Messages.NamedDestinationUnique;
                        RaisePropertyChanged(() => ErrorMessage);
                        return;
                    }
                    // New destinations get no undo record, so only renames of existing ones can be
                    // undone.
                    if (!IsNew)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Name", Name, value);
                    }
                    _modelElement.SetName(value);
                    // A successful rename ends editing mode.
                    IsEditingMode = false;   
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        [Browsable(false)]
        public bool IsEditingMode
        {
            get
            {
                return _isEditingMode;
            }
            set
            {
                _isEditingMode = value;
                RaisePropertyChanged(() => this.IsEditingMode);
            }

        }

        [Browsable(false)]
        public bool IsNew
        {
            get
            {
                return _isNew;
            }
            set
            {
                _isNew = value;
                RaisePropertyChanged(() => this.IsNew);
            }
        }

        /// <summary>
        /// Returns null when no document is open; otherwise the document's model creates the
        /// element.
        /// </summary>
        public static INamedDestination Create()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "Create", "Begin");
            if (DocumentFactory.GetDocument() == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "Create", "Finish");
                return null;
            }
            INamedDestination namedDest = (INamedDestination)((IModelElement)DocumentFactory.GetDocument().ModelDocument).GetModel().Create(ElementType.NamedDestination, true);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "Create", "Finish");
            return namedDest;
        }

        /// <summary>
        /// This method will remove the current Destination Element from its parent element
        /// </summary>
        public void Delete()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "Delete", "Begin");
            // Does nothing when the parent is missing or is not a model container, and no undo
            // record is made here.
            if (ModelParent != null && ModelParent is IModelElementContainer)
            {
                ((IModelElementContainer)ModelParent).RemoveChildElement(ModelElement);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "Delete", "Finish");
        }

        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "ToString", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "NamedDestinationElement", "ToString", "Finish");
            // Returns the name, or an empty string when no model element is wrapped.
            return Name;
        }

        
    }
}
