/*
 * Extends a table cell with a header scope. Scope offers the localized TableHeaderScope names
 * through Scopes, and HasScope tracks whether a scope is set, with both stored on the tag's
 * table-header extended attributes. The two setters keep each other in step inside undo batches,
 * and the None entry is stored as an empty string. Construction also gives the tag a new PdfID
 * when it has none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using CyviDor.Model;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using PDFX = GarsaNex.LanteTro.PDF.Infrastructure;
using ActionLogger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TableHeaderElement : TableCellElement
    {
        /// <summary>
        /// Separate from the base class's table-cell field and null unless the extended attributes
        /// implement ITableHeaderCellTagExtendedAttributes. When it is null, Scope reads as an
        /// empty string rather than the None entry, HasScope reads false, and both ignore writes.
        /// </summary>
        private ITableHeaderCellTagExtendedAttributes _modelElement;

        #region Constructor
        public TableHeaderElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TableHeaderElement), nameof(TableHeaderElement), "Begin");

            if (modelElement is ITag)
            {
                var eAtt = ((ITag) modelElement).GetExtendedAttributes();

                if (eAtt is ITableHeaderCellTagExtendedAttributes)
                {
                    _modelElement = eAtt as ITableHeaderCellTagExtendedAttributes;
                }
            }

            // A missing PdfID is filled with a 22-character ID from a new GUID. Its 16 bytes
            // encode to 24 Base64 characters whose last two are always "==" padding, and those two
            // are dropped; then '/' becomes '_' and '+' becomes '-'.
            if (string.IsNullOrEmpty(PdfID))
            {
                Guid guid = Guid.NewGuid();
                string xmlIDNew = Convert.ToBase64String(guid.ToByteArray()).Substring(0, 22);
                xmlIDNew = xmlIDNew.Replace("/", "_").Replace("+", "-");

                (modelElement as ITag).SetPdfID(xmlIDNew);
            }

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TableHeaderElement), nameof(TableHeaderElement), "Finish");
        }

        #endregion //Constructor

        #region Properties

        [Browsable(false)]
        public IList<string> Scopes
        {
            get
            {
                // The localized names of TableHeaderScope, used as the item source for Scope.
                return Utilities.GetEnumResourceList(typeof(TableHeaderScope));
            }
        }

        [Category("")]
        [ItemsSourceProperty("Scopes")]
        public string Scope
        {
            get
            {
                var value = String.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetScope();
                    // Empty or whitespace storage is shown as the None entry, so an editor bound
                    // to Scopes finds a match.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        value = Enums.TableHeaderScope_None;
                    }
                }
                return value;
            }
            set
            {
                if (Scope != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The None entry is stored as an empty string. The comparison above
                            // used the displayed value, so choosing None while None is shown does
                            // nothing.
                            if (value == Enums.TableHeaderScope_None)
                            {
                                value = string.Empty;
                            }

                            // The batch groups this change and the HasScope change it triggers
                            // into one undo step.
                            using (new UndoBatch(this, nameof(Scope), false))
                            {
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(Scope), Scope, value);
                                _modelElement.SetScope(value);
                                // Any non-blank scope sets HasScope true and a blank one false;
                                // the HasScope setter skips the assignment when the flag already
                                // matches.
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    HasScope = true;
                                }
                                else
                                {
                                    HasScope = false;
                                }
                                RaisePropertyChanged(() => Scope);
                            }
                        }
                    }
                }
            }
        }

        [Category("")]
        public bool HasScope
        {
            get
            {
                var value = false;
                if (_modelElement != null)
                {
                    value = _modelElement.HasScope();
                }
                return value;
            }
            set
            {
                if (HasScope != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            using (new UndoBatch(this, "HasScope", false))
                            {
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(HasScope), HasScope, value);
                                _modelElement.SetHasScope(value);
                                // Clearing the flag also clears the scope. SetHasScope runs first,
                                // so when the Scope setter then assigns HasScope = false the value
                                // already matches and the two setters do not recurse.
                                if (!value)
                                {
                                    Scope = Enums.TableHeaderScope_None;
                                }
                                RaisePropertyChanged(() => HasScope);
                            }
                        }
                    }
                }
            }
        }

        #endregion //Properties
    }
}
