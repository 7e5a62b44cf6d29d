/*
 * Represents a text element in the structure tree and acts as a container over an IText model
 * element. Its children are listed, appended, inserted and removed directly on that model element,
 * and each change raises a Children notification. Children are not kept: each read builds new
 * wrappers through BasicElement.CreateBasicElement. Static helpers create a new text model element
 * in the current document and decide whether a type name denotes text, with "Text" as the only
 * standard type name. The element's view model is stored and fetched through UiServices by passing
 * the model element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection.Emit;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using ActionLogger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TextElement : StructureElement
    {

        #region Constructor

        /// <summary>
        /// Hides the base member of the same name; it is null when the model element is not an
        /// IText, and Text then reads empty.
        /// </summary>
        private new IText _modelElement;

        public TextElement(IModelElement modelElement, PDFElement parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(TextElement), "Begin");

            _modelElement = ModelElement as IText;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(TextElement), "Finish");
        }

       
        /// <summary>
        /// Creates a new text model element through Create and attaches no parent; with no current
        /// document, Create returns null and that null goes to the base constructor.
        /// </summary>
        public TextElement(int pageNumber, bool optional): base(Create(), null)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(TextElement), "Begin");

            _modelElement = ModelElement as IText;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(TextElement), "Finish");
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the Type
        /// Overrides the Type property in the StructureElement class
        /// </summary>
        [Browsable(false)]
        public override string Type
        {
            // Only forwards to the base property.
            get{return base.Type;}
            set{base.Type = value;}
        }

        [Browsable(false)]
        public string Text
        {
            get
            {
                var value = String.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetText();
                }
                return value;
            }
        }

        [Browsable(false)]
        public override ObservableCollection<IStructureElement> Children
        {
            get
            {
                ObservableCollection<IStructureElement> value = null;

                // Without a model element the result is null rather than empty; a model element
                // that is not a container, or has no children, yields an empty collection.
                if (ModelElement != null)
                {
                    value = new ObservableCollection<IStructureElement>();

                    var element = ModelElement as IModelElementContainer;
                    if (element != null)
                    {
                        if (element.HasChildren())
                        {
                            var count = element.GetChildrenCount();
                            // Children are read in model order. For three children, indices 0 to 2
                            // each get a new wrapper with this element as parent, so the
                            // references differ between reads.
                            for (int i = 0; i < count; i++)
                            {
                                var childElement = element.GetChildElementAt(i);
                                var item = BasicElement.CreateBasicElement(childElement, this);
                                if (item != null)
                                {
                                    value.Add(item);
                                }
                                else
                                {
                                    // A child that CreateBasicElement cannot wrap aborts the whole
                                    // read with InvalidOperationException instead of being
                                    // skipped.
                                    throw new InvalidOperationException();
                                }
                            }
                        }
                    }
                }
                return value;
            }

            // The list is derived from the model on each read; changes go through AppendChild,
            // InsertChildAt and RemoveChild.
            set { throw new NotSupportedException(); }
        }

        #endregion Properties

        #region Public member functions

        public void AppendChild(PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(AppendChild), "Begin");

            // The child's model element is appended to this element's model children; raising
            // Children makes bindings rebuild the list from the model.
            _modelElement.AppendChildElement(child.ModelElement);

            RaisePropertyChanged(() => Children);

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(AppendChild), "Finish");
        }

        public void InsertChildAt(int index, PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(InsertChildAt), "Begin");

            // A negative index becomes 0, so the child goes first; with three children, index -2
            // gives 0 and index 7 gives 3.
            index = index < 0 ? 0 : index;
            // An index past the end is set to count, so the child is appended after the last one.
            index = (index > _modelElement.GetChildrenCount()) ? _modelElement.GetChildrenCount() : index;

            _modelElement.InsertChildElementAt(index, child.ModelElement);

            RaisePropertyChanged(() => Children);

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(InsertChildAt), "Finish");
        }

        public void RemoveChild(PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(RemoveChild), "Begin");

            // Removal is by model element, so any wrapper around the same model element identifies
            // the child.
            _modelElement.RemoveChildElement(child.ModelElement);

            RaisePropertyChanged(() => Children);

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(RemoveChild), "Finish");
        }

        #endregion Public member functions

        #region Private/Protected member functions

        /// <summary>
        /// Accepts the name directly or after StructureElement.GetStandardName maps it. For example
        /// "Text" matches on the first check, while another name matches only when GetStandardName
        /// returns "Text" for it.
        /// </summary>
        internal static bool IsModelElementTextElement(string itemName)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(IsModelElementTextElement), "Begin");

            bool result = false;

            var lt = GetStandardTypeNames();

            // Check using Standard Type Names
            result = lt.Contains(itemName);

            //Check using Standard Names
            if (!result)
            {
                var text = StructureElement.GetStandardName(itemName);
                result = lt.Contains(text);
            }

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(IsModelElementTextElement), "Finish");

            return result;
        }

        #region Features

        /// <summary>
        /// Returns a list of model element type names that are considered text elements
        /// </summary>
        protected internal static IList<string> GetStandardTypeNames()
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(GetStandardTypeNames), "Begin");

            // A new list on each call, so a caller that changes it does not affect later calls.
            List<string> standardTypeNames = new List<string>();

            standardTypeNames.Add("Text");

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(GetStandardTypeNames), "Finish");

            return standardTypeNames;
        }

        #endregion Features
        #endregion Private/Protected member functions

        #region Static function

        public static IText Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(Create), "Begin");

            // No document means there is no model to create the element in, so null is returned.
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(Create), "Finish");
                return null;
            }

            var result = DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Text, true) as IText;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TextElement), nameof(Create), "Finish");
            return result;
        }

        #endregion Static function

        #region View Model

        /// <summary>
        /// View Model
        /// </summary>
        [Browsable(false)]
        public object ViewModel
        {
            get
            {
                // Both the getter and the setter pass the IText model element, not this wrapper,
                // to UiServices.
                return UiServices.GetElementViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }

        #endregion View Model 
    }
}
