/*
 * Wraps a text node of the PDF model as a structure element. It exposes the node's text and builds
 * child structure elements on demand through BasicElement.CreateBasicElement. Both constructors
 * keep the model element as IText, and the text reads empty when it is not one. Static helpers
 * recognize the "Text" type name and create new text model elements in the current document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicGraphics;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicTypes;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TextElement : StructureElement
    {
        private IText _modelElement;

        public TextElement(IModelElement modelElement, PDFElement parent) : base(modelElement, parent)
        {
            _modelElement = ModelElement as IText;
        }

        /// <summary>
        /// Creates a new text model element through Create and attaches it to no parent; with no
        /// current document, Create gives null.
        /// </summary>
        public TextElement(int pageNumber, bool optional) : base(Create(), null)
        {
            _modelElement = ModelElement as IText;
        }

        /// <summary>
        /// Hidden from property grids; reads and writes pass straight to the base class.
        /// </summary>
        [Browsable(false)]
        public override string Type
        { 
            get
            {
                return base.Type;
            }
            set
            {
                base.Type = value;
            }
        }
        #region "Properties" 
        /// <summary>
        /// Read-only view of the model's text, empty when there is no IText.
        /// </summary>
        [Browsable(false)]
        public string Text
        {
            get
            {
                string txt = string.Empty;
                if (_modelElement != null)
                {                  
                    txt = _modelElement.GetText();                    
                }
                return txt;
            }
             
        }      
        #endregion

        #region "StructureElement Overriden Properties"

        /// <summary>
        /// Built anew on each read, so every read returns a new collection of new wrappers. It is
        /// null when there is no model element and empty when the model element is not a container
        /// or has no children.
        /// </summary>
        [Browsable(false)]
        public override ObservableCollection<IStructureElement> Children
        {
            get
            {
                ObservableCollection<IStructureElement> children = null;
                if (ModelElement != null)
                {
                    children = new ObservableCollection<IStructureElement>();
                    IModelElementContainer container = ModelElement as IModelElementContainer;
                    if (container != null && container.HasChildren())
                    {
                        int count = container.GetChildrenCount();
                        
                        for (int i = 0; i < count ; i++)
                        {
                            IStructureElement element = BasicElement.CreateBasicElement(container.GetChildElementAt(i), this);
                            if (element != null)
                            {
                                children.Add(element);    
                            }
                            else
                            {
                                // A child that CreateBasicElement cannot wrap aborts the whole
                                // read with InvalidOperationException instead of being skipped.
                                throw new InvalidOperationException();
                            }   
                        }

                    }
                }
                return children;
            }
            // Assignments are discarded; the list is always rebuilt from the model.
            set
            {
            }
        }

        #endregion

        #region "GetStandardTypeNames"
        /// <summary>
        /// Matches "Text" directly, or after GetStandardName converts the name.
        /// </summary>
        internal static bool IsModelElementTextElement(string itemName)
        {
            bool textElement = false;
            IList<string> modelElementTypes = GetStandardTypeNames();
            textElement = modelElementTypes.Contains(itemName);
            if(textElement != true)
            {
                string tag = StructureElement.GetStandardName(itemName);
                textElement = modelElementTypes.Contains(tag);
            }
            return textElement;
        }

        /// <summary>
        /// Returns a new one-item list on each call, so callers cannot change a shared copy.
        /// </summary>
        protected internal static IList<string> GetStandardTypeNames()
        {
            return new List<string> {"Text"};
        }
        #endregion

        #region "CreateText"
        /// <summary>
        /// CreateText
        /// </summary>
        public static IText Create()
        {
            // Returns null without a document; otherwise the document's model creates a Text
            // element.
            if (DocumentFactory.GetDocument() == null)
            {
                return null;
            }

            IText text = (IText)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Text);
            
            return text;
        }
        #endregion

        /// <summary>
        /// Kept in UiServices, keyed by the text model element, rather than on this object.
        /// </summary>
        [Browsable(false)]
        public object ViewModel
        {
            get
            {
                return UiServices.GetElementViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
    }
}
