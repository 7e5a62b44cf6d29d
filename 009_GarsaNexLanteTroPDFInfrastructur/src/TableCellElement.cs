/*
 * Presents a table cell tag's column span, row span and linked header list as editable properties
 * backed by the tag's table-cell extended attributes. Without attributes, the getters fall back to
 * a span of 1 and an empty header list. Setters write to the model only when the value differs and
 * a document is open through DocumentFactory. The span setters refuse values below 1, log a
 * warning instead, and raise change notification in every case, so a bound editor re-reads what
 * the model actually holds. TableHeaderElement builds on this class for header cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using LogManager = GarsaNex.Logger.LogManager;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TableCellElement : RoleMappedElement
    {
        #region Class data

        /// <summary>
        /// The model element
        /// </summary>
        private ITableCellTagExtendedAttributes _modelElement;

        #endregion Class data

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellElement"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="parent">The parent.</param>
        public TableCellElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            // Non-tag model elements leave the field null, so the properties report defaults and
            // ignore writes.
            if (modelElement is ITag)
            {
                _modelElement =
                    (ITableCellTagExtendedAttributes) ((ITag) modelElement).GetExtendedAttributes();
            }
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Range declares the valid span as 1 and up; ReadOnly(true) marks the property as not
        /// editable in a property grid.
        /// </summary>
        [Category("")]
        [Range(1, Int32.MaxValue)]
        [ReadOnly(true)]
        public int ColumnSpan
        {
            get
            {
                // A cell without table-cell attributes counts as spanning a single column.
                int columnSpan = 1;
                if (_modelElement != null)
                {
                    columnSpan = _modelElement.GetColumnSpan();
                }
                return columnSpan;
            }
            set
            {
                // Without an open document, or with an unchanged value, nothing is written, but
                // the notification below still fires.
                if (ColumnSpan != value && DocumentFactory.GetDocument() != null)
                {
                    // Zero and negative spans are refused: setting 0 logs the positive-number
                    // warning, and the model keeps its old span.
                    if (value > 0)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetColumnSpan(value);
                        }
                    }
                    else
                    {
                        LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                    }
                }
                // Raised even when the write was refused or skipped, so a view bound to the old
                // span re-reads it. For example, after a refused 0 the getter returns the previous
                // value again.
                RaisePropertyChanged(() => ColumnSpan);
            }
        }

        [Category("")]
        [Browsable(true)]
        [Range(1, Int32.MaxValue)]
        [ReadOnly(true)]
        public int RowSpan
        {
            get
            {
                // Same default as ColumnSpan: no attributes means a span of one row.
                int rowSpan = 1;
                if (_modelElement != null)
                {
                    rowSpan = _modelElement.GetRowSpan();
                }
                return rowSpan;
            }
            set
            {
                if (RowSpan != value && DocumentFactory.GetDocument() != null)
                {
                    // Same positive-only rule as ColumnSpan.
                    if (value > 0)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetRowSpan(value);
                        }
                    }
                    else
                    {
                        LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                    }
                }
                // Unconditional, for the same reason as in ColumnSpan.
                RaisePropertyChanged(() => RowSpan);
            }
        }

        [Category("")]
        [Browsable(true)]
        [ReadOnly(true)]
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public IList Headers
        {
            get
            {
                // Without attributes this returns a new empty list, so callers can enumerate the
                // result without a null check on this path.
                var linkedHeaders = new List<String>();
                if (_modelElement != null)
                {
                    linkedHeaders = _modelElement.GetLinkedHeaders();
                }
                return linkedHeaders;
            }
            set
            {
                // The inequality test compares list references, not contents.
                if (Headers != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // Only a List<string> reaches the model as itself; any other IList, such as a
                    // string array, is passed on as null.
                    _modelElement.SetLinkedHeaders(value as List<string>);
                    RaisePropertyChanged(() => Headers);
                }
            }
        }

        #endregion Public properties
    }
}
