/*
 * Wraps a document role-map entry that maps a custom tag name (From) to another tag type (To),
 * reading and writing both through the underlying IEntry. The From and To setters check the new
 * value against the current document's role maps. If it passes, they write it to the entry and
 * raise a change for it; if not, they set ErrorMessage and raise a change for that instead.
 * Parents follows the chain of maps from To through the document's RoleMaps and records in
 * HasInfiniteLoop whether the chain returned to a name already seen. The setters do nothing when
 * DocumentFactory.GetDocument() returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicGraphics;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicTypes;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class RoleMap : PDFElement
    {

        #region "Properties"
        /// <summary>
        /// Changed only as a side effect of reading Parents, so it stays false until Parents has
        /// been read at least once.
        /// </summary>
        private bool _hasInfiniteLoop;
        /// <summary>
        /// The model element viewed as an IEntry; when it is some other kind this is null, From and
        /// To read as empty, and their setters write nothing.
        /// </summary>
        private IEntry _entry;
        #endregion

        #region "Methods"

        /// <summary>
        /// Builds a new entry through ModelUtil.CreatEntry and keeps it as the IEntry used by From
        /// and To.
        /// </summary>
        public RoleMap() : base(ModelUtil.CreatEntry())
        {
            _entry = ModelElement as IEntry;
            _hasInfiniteLoop = false;
        }

        public override string ToString()
        {
            return string.Format("Rolemap from {0} To {1}", From, To);
        }

        /// <summary>
        /// Wraps an existing entry; the same IEntry cast applies as in the parameterless
        /// constructor.
        /// </summary>
        public RoleMap(IEntry entry)
            : base(entry)
        {
            _entry = ModelElement as IEntry;
            _hasInfiniteLoop = false;
        }

        #region "CreatEntry"
        /// <summary>
        /// CreatEntry
        /// </summary>
        public static IEntry CreatEntry()
        {
            // Returns null when there is no current document; otherwise the document's model
            // creates an Entry element and it is returned as IEntry.
            if (DocumentFactory.GetDocument() == null)
            {
                return null;
            }

            IEntry entry = (IEntry)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Entry);
            return entry;
        }
        #endregion

        #endregion

        #region "PropertyChanges"
        /// <summary>
        /// The custom tag name, stored as the entry's custom tag.
        /// </summary>
        public string From
        {
            get
            {
                string from = string.Empty;

                if (_entry != null)
                {
                    from = _entry.GetCustomTag();
                }
                return from;
            }
            set
            {
                // The getter re-reads the entry, so assigning the current value again does nothing
                // and raises no notification.
                if (this.From != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // Rejects a From equal to To unless both are empty; for example From =
                        // "Heading" while To = "Heading" sets RoleMapMessage and leaves the entry
                        // unchanged.
                        if (value != To || (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(To)))
                        {
                            bool status = false;
                            if (DocumentFactory.GetDocument().RoleMaps != null)
                            {
                                // The two name checks below run only when the document already
                                // holds at least one role map.
                                if (DocumentFactory.GetDocument().RoleMaps.Count > 0)
                                {

                                    List<string> customTags = RoleMappedElement.GetStandardTypeNames().ToList();

                                    // ErrorMessage is set before each check, so when a check finds
                                    // a conflict the message left in place is the one for that
                                    // check.
                                    ErrorMessage = string.Format(Messages.StanderTagErrorMessage);
                                    // A standard structure type such as "P" or "H1" cannot be used
                                    // as a custom From name.
                                    status = customTags.Any(r => r == value);

                                    if (!status)
                                    {

                                        // Otherwise the name must not already be the From of any
                                        // map in the document's RoleMaps.
                                        ErrorMessage = string.Format(Messages.SameCustomTagErrorMessage, value);
                                        status =
                                            DocumentFactory.GetDocument()
                                                .RoleMaps.Select(a => a.From)
                                                .ToList()
                                                .Any(r => r == value);
                                    }
                                }
                            }
                            // On acceptance the error is cleared, and the document's
                            // ClearUpdateRoleMappedTypes runs before the new tag is written to the
                            // entry.
                            if (!status)
                            {
                                ErrorMessage = string.Empty;
                                if (_entry != null)
                                {
                                    var doc = DocumentFactory.GetDocument();
                                    if (doc != null)
                                        doc.ClearUpdateRoleMappedTypes();

                                    _entry.SetCustomTag(value);
                                    this.RaisePropertyChanged(() => From);
                                }
                            }
                            else
                            {
                                this.RaisePropertyChanged(() => ErrorMessage);
                            }
                        }
                        else
                        {
                            ErrorMessage = Messages.RoleMapMessage;
                            this.RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The target type name, stored as the entry's mapped-to value; its only check is that it
        /// differs from From.
        /// </summary>
        public string To
        {
            get
            {
                string to = string.Empty;

                if (_entry != null)
                {
                    to = _entry.GetMappedTo();
                }
                return to;
            }
            set
            {
                if (this.To != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // Unlike the From setter, an empty To with an empty From counts as equal
                        // here and is rejected with RoleMapMessage.
                        if (value != From)
                        {
                            if (_entry != null)
                            {
                                var doc = DocumentFactory.GetDocument();
                                if (doc != null)
                                    doc.ClearUpdateRoleMappedTypes();

                                _entry.SetMappedTo(value);
                                this.RaisePropertyChanged(() => To);
                            }
                        }
                        else
                        {
                            ErrorMessage = Messages.RoleMapMessage;
                            this.RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        public string ErrorMessage
        {
            get;
            private set;
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Removes the model element from its parent when that parent is a container; it only
        /// detaches the element and does not touch the document's RoleMaps list.
        /// </summary>
        public void Delete()
        {
            if (ModelParent != null)
            {
                if (ModelParent is IModelElementContainer)
                {
                    ((IModelElementContainer)ModelParent).RemoveChildElement(ModelElement);
                }
            }
        }
        #endregion

        #region "Edit"
        /// <summary>
        /// Goes through the To setter, so the same comparison with From and the same notifications
        /// apply.
        /// </summary>
        public void Edit(string to)
        {
            To = to;            
        }
        #endregion

        #region "Parents"
        /// <summary>
        /// Chain of types this map resolves to, newest on top. Example: with maps A→B, B→C and C→B,
        /// reading it on A pushes B, then C, then meets B again, sets HasInfiniteLoop and stops
        /// with C on top. Each read builds a new stack.
        /// </summary>
        [Browsable(false)]
        public Stack<string> Parents
        {
            get
            {
                Stack<string> parents = new Stack<string>();
                PDFDocument document = DocumentFactory.GetDocument();
                if ((document != null) && (document.RoleMaps != null) && (document.RoleMaps.Count != 0))
                {
                    string parent = To;
                    parents.Push(parent);
                    // Matching is by exact string, and when several maps share a From the first
                    // one in RoleMaps is followed.
                    while (document.RoleMaps.Any(r => r.From == parent))
                    {
                        RoleMap roleMap = document.RoleMaps.FirstOrDefault(r => r.From == parent);
                        if (roleMap != null)
                        {
                            parent = roleMap.To;
                            // Stops at the first repeated type, so the walk ends even when the
                            // maps form a cycle.
                            if (parents.Contains(parent))
                            {
                                _hasInfiniteLoop = true;
                                break;
                            }
                            // The flag is cleared only on steps that push a new type; if the loop
                            // body never runs, the previous value is kept.
                            _hasInfiniteLoop = false;
                            parents.Push(parent);
                        }
                    }
                }
                return parents;

            }
        }

        /// <summary>
        /// Reflects the last read of Parents, not a fresh check of the current maps.
        /// </summary>
        [Browsable(false)]
        public bool HasInfiniteLoop
        {
            get
            {
                return _hasInfiniteLoop;
            }
        }

        #endregion

    }
}
