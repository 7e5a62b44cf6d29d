/*
 * Wraps a model element as a node in an editable document structure tree and exposes its children,
 * type and type choices to a property editor. Children are rebuilt on every read: each model child
 * is passed through CreateStructureElement, which picks a text, basic, grouping or role-mapped
 * wrapper. The child-changing members edit the wrapped container in the model and then raise a
 * Children change, so bound views read the list again. The type-name lists and the static name
 * lookups combine fixed standard names with the tag list and role maps of the document returned by
 * DocumentFactory.GetDocument().
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using PropertyTools.DataAnnotations;
using System.Collections.ObjectModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure 
{
    public abstract class StructureElement : PDFElement, IStructureElement, MonitoredUndo.ISupportsUndo
    {
        /// <summary>
        /// Holds the same object as ModelElement, cast to a container. It is null when the model
        /// element cannot hold children; the remove, append and insert-before/after members then do
        /// nothing.
        /// </summary>
        IModelElementContainer _modelElement;

        public StructureElement(IModelElement modelElement, PDFElement parent)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "StructureElement", "Begin");

            // The `as` cast yields null instead of throwing when the model element is not a
            // container.
            _modelElement = modelElement as IModelElementContainer;
            Parent = parent;

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "StructureElement", "Finish");
        }

        /// <summary>
        /// Get document structure element parent.
        /// </summary>
        [Browsable(false)]
        public IStructureElement StructureParent
        {
            get { return Parent as IStructureElement; }
            set
            {
                // Values that are not a PDFElement, null included, are ignored, so this setter
                // cannot clear the parent.
                if (_parent != value && value is PDFElement)
                {
                    _parent = value as PDFElement;

                    RaisePropertyChanged(() => StructureParent);
                }
            }
        }
        [Browsable(false)]
        public virtual ObservableCollection<IStructureElement> Children
        {
            get
            {
                // A new collection with new wrapper objects is built on each read, so adding to or
                // removing from the returned collection does not change the model.
                var res = new ObservableCollection<IStructureElement>();
                if (ModelElement != null)
                {
                    // This reads the base ModelElement, not the _modelElement field, but the cast
                    // gives the same container.
                    var modelElementChildren = ModelElement as IModelElementContainer;
                    if (modelElementChildren != null && modelElementChildren.HasChildren())
                    {
                        foreach (IModelElement modelElement in modelElementChildren)
                        {
                            if (modelElement == null)
                                continue;
                            // Children whose kind CreateStructureElement does not recognise come
                            // back as null and are left out, as are null model children.
                            var element = CreateStructureElement(modelElement, this);
                            if (element != null)
                            {
                                res.Add(element);
                            }
                        }

                    }
                }
                return res;
            }
            // Children are changed through AppendChildElement, InsertChildAt and the Insert/Remove members.
            set { throw new NotSupportedException(); }
        }

        [Browsable(false)]
        public IList<string> Types
        {
            get
            {
                // Works on a copy of the standard names with "Text" removed. Then it adds the From
                // name of each role map that has a non-blank To and whose From is not already
                // listed. Example: standard names P, H1 and Text with a role map Heading to H1
                // give the sorted list H1, Heading, P.
                var lst = new List<string>(GetStandardTypeNames());
                lst.Remove("Text");
                if (DocumentFactory.GetDocument() != null)
                {
                    lst.AddRange(DocumentFactory.GetDocument().RoleMaps.Where(r => !string.IsNullOrWhiteSpace(r.To) && !lst.Contains(r.From)).Select(r => r.From).ToList());
                }

                return lst.OrderBy(l => l).ToList();
            }
        }

        /// <summary>
        /// The property editor fills its choices for Type from the Types property above.
        /// </summary>
        [ItemsSourceProperty("Types")]
        [Editable(true)]
        [Category("")]
        public virtual string Type
        {
            get
            {
                string res = string.Empty;
                if (ModelElement != null)
                {
                    // The name always comes from the model element, so the value shown follows the
                    // model and not the last value assigned.
                    res = ModelElement.GetModelElementTypeName();
                }
                return res;
            }
            set
            {
                // The setter only raises a change notification, and only when the value differs
                // and a model element exists.
                if (Type != value)
                {
                    if (ModelElement != null)
                    {
                        RaisePropertyChanged(() => Type);
                    }

                }
            }
        }

        public static IStructureElement CreateStructureElement(IModelElement item, IStructureElement parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "CreateStructureElement", "Begin");
            IStructureElement element = null;
            // The order of checks matters: text is tested first, then basic elements, then tags,
            // which are split into grouping and role-mapped wrappers by tag type name. Any other
            // item gives null.
            if (item is IText)
            {
                // TextElement and BasicElement take the parent as a PDFElement, so they get null
                // if the parent is some other IStructureElement. The tag wrappers take the parent
                // unchanged.
                element = new TextElement(item, parent as PDFElement);
            }
            else if (BasicElement.IsBasicElement(item))
            {
                element = BasicElement.CreateBasicElement(item, parent as PDFElement);
            }
            else if (item is ITag)
            {
                if (GroupingElement.IsXelementGroupingElement(((ITag)item).GetTagTypeName()))
                {
                    element = new GroupingElement(item, parent);
                }
                else
                {
                    element = RoleMappedElement.CreateRoleMappedElement(item, parent);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "CreateStructureElement", "Finish");
            return element;
        }

        protected internal static IList<string> GetStandardTypeNames()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetStandardTypeNames", "Begin");
             
            // Text names come first and role-mapped names after them; duplicates between these two
            // lists are not removed.
            var typeNames = new List<string>();
            TextElement.GetStandardTypeNames().ToList().ForEach(name =>
            {
                typeNames.Add(name);
            });
            RoleMappedElement.GetStandardTypeNames().ToList().ForEach(name =>
            {
                typeNames.Add(name);
            });

            // Document tag names are added only when a document is open and its tag list is
            // non-empty. Names already present and "ReversedChars" are skipped.
            if (DocumentFactory.GetDocument() != null && DocumentFactory.tagsList != null && DocumentFactory.tagsList.Count > 0)
            {
                foreach (var item in DocumentFactory.tagsList)
                {
                    if(!typeNames.Contains(item) && item != "ReversedChars")
                    {
                        typeNames.Add(item);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetStandardTypeNames", "Finish");
            return typeNames;
        }

        protected internal static IList<string> GetOriginalStandardTypeNames()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetOriginalStandardTypeNames", "Begin");
            // Uses the same two fixed lists as GetStandardTypeNames but leaves out the document's
            // tags, so the result does not depend on which document is open.
            var typeNames = new List<string>();
            TextElement.GetStandardTypeNames().ToList().ForEach(name =>
            {
                typeNames.Add(name);
            });
            RoleMappedElement.GetStandardTypeNames().ToList().ForEach(name =>
            {
                typeNames.Add(name);
            });

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetOriginalStandardTypeNames", "Finish");
            return typeNames;
        }

        public static string GetOriginalStandardName(string name)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetOriginalStandardName", "Begin");
            string res = null;
            // A name that is already one of the fixed standard names is returned as it is, without
            // looking at role maps.
            if (GetOriginalStandardTypeNames().Contains(name))
            {
                res = name;
            }
            else
            {
                var doc = DocumentFactory.GetDocument();
                if (doc != null)
                {
                    // When the number of role maps no longer matches the number of keys in
                    // RoleMapedTypes, the document is asked to rebuild that map before the lookup.
                    if (doc.RoleMaps.Count != doc.RoleMapedTypes.Keys.Count)
                    {
                        doc.ClearUpdateRoleMappedTypes();
                    }
                    if (doc != null && doc.RoleMapedTypes.Keys.Contains(name))
                    {
                        // Returns the type the name is role-mapped to. The result stays null when
                        // there is no document or no mapping, for example for a tag name that is
                        // neither standard nor mapped.
                        res = doc.RoleMapedTypes[name];
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetOriginalStandardName", "Finish");
            return res;
        }

        public static string GetStandardName(string name)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetStandardName", "Begin");
            string res = null;
            var doc = DocumentFactory.GetDocument();
            // Unlike GetOriginalStandardName, the role map is checked first, so a name that is
            // both mapped and standard resolves through the map. RoleMapedTypes is used here
            // without being refreshed.
            if (doc != null && doc.RoleMapedTypes.Keys.Contains(name))
            {
                res = doc.RoleMapedTypes[name];
            }
            else if (GetStandardTypeNames().Contains(name))
            {
                res = name;
            }            

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "GetStandardName", "Finish");
            return res;
        }        

        /// <summary>
        /// The base class accepts any element; subclasses can override this to restrict which
        /// children they allow.
        /// </summary>
        public virtual bool CanBeMyChild(IStructureElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "CanBeMyChild", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "CanBeMyChild", "Finish");
            return true;
        }

        /// <summary>
        /// Removes a specified a document structure element child of the current document structure element.
        /// </summary>
        /// <param Name="iStructureElement">The document structure element to remove.</param>
        /// <returns>true if an element was removed as a result of this call; otherwise false.</returns>
        public virtual bool RemoveChild(IStructureElement iStructureElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "RemoveChild", "Begin");
            var res = false;
            // Nothing is removed unless this element is a container and finds the child by its ID;
            // otherwise the result is false.
            if (iStructureElement != null && iStructureElement.ModelElement != null)
            {
                var element = iStructureElement.ModelElement;
                if (element != null && _modelElement != null && _modelElement.GetChildElementById(element.GetID()) != null)
                {
                    // The result is true when RemoveChildElement returns a non-null element.
                    // Children is announced as changed once the child was found, whatever that
                    // call returns.
                    res = (_modelElement.RemoveChildElement(element) != null);
                    RaisePropertyChanged(() => Children);
                    
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "RemoveChild", "Finish");
            return res;
        }


        /// <summary>
        /// Appends the specified structure element to the end of the Children collection
        /// </summary>
        /// <param Name="iStructureElement">The structure element to add to the Children collection.</param>
        public virtual void AppendChildElement(IStructureElement iStructureElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "AppendChildElement", "Begin");

            // Does nothing when this element is not a container or the new child has no model
            // element, and no notification is raised in that case.
            if (_modelElement != null && iStructureElement != null && iStructureElement.ModelElement != null)
            {
                _modelElement.AppendChildElement(iStructureElement.ModelElement);
                RaisePropertyChanged(() => Children);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "AppendChildElement", "Finish");
        }


        /// <summary>
        /// Inserts a document structure element into the document structure element after the specified child.
        /// </summary>
        /// <param Name="newChild">The document structure element to add to the Children collection.</param>
        /// <param Name="refChild">The document structure element in the Children collection preceding the inserted document structure element.</param>
        public virtual void InsertChildElementAfter(IStructureElement newChild, IStructureElement refChild)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildElementAfter", "Begin");

            // The reference child must be found among this container's children by its ID. If it
            // is not, the call does nothing and raises no notification.
            if (_modelElement != null
                && newChild != null
                && newChild.ModelElement != null
                && refChild != null
                && refChild.ModelElement != null
                && _modelElement.GetChildElementById(refChild.ID) != null)
            {
                _modelElement.InsertChildElementAfter(newChild.ModelElement, refChild.ModelElement);
                RaisePropertyChanged(() => Children);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildElementAfter", "Finish");
        }

        /// <summary>
        /// Inserts a document structure element into the document structure element before the specified child.
        /// </summary>
        /// <param Name="newChild">The document structure element to add to the Children collection.</param>
        /// <param Name="refChild">The document structure element in the Children collection following the inserted document structure element.</param>
        public virtual void InsertChildElementBefore(IStructureElement newChild, IStructureElement refChild)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildElementBefore", "Begin");
            // Has the same conditions as InsertChildElementAfter: a container, both model
            // elements, and a reference child found by ID.
            if (_modelElement != null
                && newChild != null
                && newChild.ModelElement != null
                && refChild != null
                && refChild.ModelElement != null
                && _modelElement.GetChildElementById(refChild.ID) != null)
            {
                _modelElement.InsertChildElementBefore(newChild.ModelElement, refChild.ModelElement);
                RaisePropertyChanged(() => Children);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildElementBefore", "Finish");
        }

        public virtual void InsertChildAt(int index, IStructureElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildAt", "Begin");
            // This method has no null checks, so a non-container model element or a null child
            // raises a NullReferenceException. A negative index is raised to 0, which inserts at
            // the front.
            index = index < 0 ? 0 : index;
            // An index greater than the count is clamped to the count, so the child goes at the end.
            // For example, with 3 children, index 3 stays 3 and index 5 becomes 3.
            index = index > _modelElement.GetChildrenCount() ? _modelElement.GetChildrenCount() : index;

            _modelElement.InsertChildElementAt(index, child.ModelElement);
            // Raised after the insert so that views read the rebuilt Children, including the new
            // element.
            RaisePropertyChanged(() => Children);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StructureElement", "InsertChildAt", "Finish");
        }
    }
}
