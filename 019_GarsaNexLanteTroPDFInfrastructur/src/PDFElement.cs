/*
 * Wraps a model element of the PDF structure as a bindable, undoable object. Subclasses pass the
 * model element to the constructor, and their setters raise change notifications. Every
 * notification clears the model element's verification status. Identity comes from the model
 * element's ID, which Equals compares. Two static helpers walk a model element's parent chain up
 * to the first ancestor of one of seven element types, for callers that need the top of that
 * chain. Undo tracking is rooted at the document returned by DocumentFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MonitoredUndo;
using CyviDor.Model;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The Parent link is kept here apart from the model's own parent, which ModelParent reads.
    /// </summary>
    public abstract class PDFElement : NotificationObject, ISupportsUndo
    {
        #region Fields
        private IModelElement _modelElement;

        /// <summary>
        /// Protected, so subclasses can set the parent directly; doing so raises no change
        /// notification, unlike the Parent setter.
        /// </summary>
        protected PDFElement _parent;
        #endregion

        #region Constructors
        public PDFElement(IModelElement modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "PDFElement", "Begin");

            // Removing the handler before adding it keeps a single subscription even if it was
            // already attached.
            this.PropertyChanged -= OnPropertyChanged;
            _modelElement = modelElement;

            this.PropertyChanged += OnPropertyChanged;

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "PDFElement", "Finish");
        }
        #endregion

        #region Methods
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "OnPropertyChanged", "Begin");

            // Any property change on this wrapper, including one raised by a subclass setter,
            // discards the model element's earlier verification result. Nothing happens when no
            // model element was supplied.
            if (_modelElement != null)
            {
                _modelElement.SetVerificationStatus(null, null);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "OnPropertyChanged", "Finish");
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public virtual IModelElement ModelElement
        {
            get
            {
                return _modelElement;
            }
            protected set { }
        }

        [Browsable(false)]
        public IEnumerableModelElement ModelParent
        {
            get
            {
                return _modelElement.GetParent();
            } 
        }

        [Browsable(false)]
        public int ID
        {
            // Reads through the virtual ModelElement, so a subclass override supplies the element
            // whose ID is used.
            get { return this.ModelElement.GetID(); }
        }

        [Browsable(false)]
        public PDFElement Parent
        {
            get { return _parent; }
            set
            {
                // This is a reference comparison, because != is not overloaded. Assigning the same
                // parent raises nothing. A change notifies listeners and, through
                // OnPropertyChanged, also clears the verification status.
                if (_parent != value)
                {
                    _parent = value; 
                    this.RaisePropertyChanged(() => this.Parent);
                }
            }
        }
        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "Equals", "Begin");

            bool retVal = false;

            var element = obj as PDFElement;

            if (element != null)
            {
                // Two wrappers are equal when their model elements report the same ID, even if
                // they are distinct objects or of different subclasses. A null or non-PDFElement
                // argument gives false.
                retVal = element.ID == this.ID;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "Equals", "Finish");

            return retVal;
        }
        #endregion

        /// <summary>
        /// Returns the chain from the nearest ancestor of a stopping type (Document, Part, Art,
        /// BibEntry, Table, TOC or Index) down to the element itself. For example, a span under a
        /// paragraph under a Part yields [Part, paragraph, span]. An element that is itself a Part
        /// yields [Part], and null yields an empty list.
        /// </summary>
        public static List<IModelElement> ParentsListOfModelElement(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "ParentsListOfModelElement", "Begin");

            var parents = new List<IModelElement>();
            while (
                element != null 
                && element.GetElementType() != ElementType.Document 
                && element.GetElementType() != ElementType.Part 
                && element.GetElementType() != ElementType.Art
                && element.GetElementType() != ElementType.BibEntry
                && element.GetElementType() != ElementType.Table
                && element.GetElementType() != ElementType.TOC
                && element.GetElementType() != ElementType.Index
            )
            {
                parents.Add(element);

                element = element.GetParent();
            }

            // The loop stops at a stopping-type element, which is added here. It can also stop at
            // null when the chain ends without one; then the list ends at the topmost ancestor
            // found.
            if (element != null)
            {
                parents.Add(element);
            }

            // The chain is collected bottom-up, so reversing it puts the top ancestor first.
            var returvValue = parents.AsEnumerable().Reverse().ToList();

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "ParentsListOfModelElement", "Finish");

            return returvValue;
        }

        public static bool IsTopParentOfType(IModelElement element, ElementType elementType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "IsTopParentOfType", "Begin");

            bool returnValue = false;

            var parents = ParentsListOfModelElement(element);

            if (parents != null && parents.Count > 0)
            {
                // The first entry is the topmost ancestor. An empty chain, which comes from a null
                // element, gives false.
                var item = parents.FirstOrDefault();
                if (item != null)
                {
                    returnValue = item.GetElementType() == elementType;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "IsTopParentOfType", "Finish");

            return returnValue; 
        }

        #region ISupportsUndo

        public object GetUndoRoot()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "GetUndoRoot", "Begin");

            // The root is fetched from DocumentFactory on each call rather than stored. Changes
            // are therefore recorded against whichever document it returns at that moment.
            var undoRoot = DocumentFactory.GetDocument();

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFElement", "GetUndoRoot", "Finish");

            return undoRoot;
        }

        #endregion


        /// <summary>
        /// Set by subclasses when a value is rejected. Setting it raises no notification by itself,
        /// so the code that sets it raises one afterwards.
        /// </summary>
        [Browsable(false)]
        public string ErrorMessage
        {
            get;
            set;
        }
    }
}
