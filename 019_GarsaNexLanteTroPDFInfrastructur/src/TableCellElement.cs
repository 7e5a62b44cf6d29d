/*
 * Wraps a table-cell tag for property editing, exposing its column span, row span and linked
 * header list from the tag's table-cell extended attributes. Spans accept only positive values and
 * log a warning otherwise. Each setter acts only while a current document exists and records an
 * undo change before writing. When the tag carries no table-cell attributes, the getters fall back
 * to a span of 1 and an empty header list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
    /// <summary>
    /// A PDF Standard Structure element - TableCell
    /// </summary>
    public class TableCellElement : RoleMappedElement
    {
        /// <summary>
        /// Null unless the model element is an ITag whose extended attributes implement
        /// ITableCellTagExtendedAttributes; the type test guards the as-cast.
        /// </summary>
        private ITableCellTagExtendedAttributes _modelElement;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelElement"></param>
        /// <param name="parent"></param>
        public TableCellElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(TableCellElement), nameof(TableCellElement), "Begin");

            if (modelElement is ITag)
            {
                var eAtt = ((ITag) modelElement).GetExtendedAttributes();

                if (eAtt is ITableCellTagExtendedAttributes)
                {
                    _modelElement = eAtt as ITableCellTagExtendedAttributes;
                }
            }

            ActionLogger.GetInstance.Log("Infrastructure", nameof(TableCellElement), nameof(TableCellElement), "Finish");
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The Range attribute states the rule of 1 to int.MaxValue for editors; the setter
        /// enforces the same lower bound itself.
        /// </summary>
        [Category("")]
        [System.ComponentModel.DataAnnotations.Range(1, int.MaxValue)]
        public int ColumnSpan
        {
            get
            {
                var value = 1;
                if (_modelElement != null)
                {
                    value = _modelElement.GetColumnSpan();
                }
                return value;
            }
            set
            {
                if (DocumentFactory.GetDocument() != null)
                {
                    // Zero or negative spans are not stored; for example 0 only writes
                    // Messages.PositiveNumberMessage as a warning through LogManager. A positive
                    // value is announced even when there are no attributes to store it in, so a
                    // bound editor rereads and gets 1.
                    if (value > 0)
                    {
                        if (_modelElement != null)
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(ColumnSpan), ColumnSpan, value);
                            _modelElement.SetColumnSpan(value);
                        }
                        RaisePropertyChanged(() => ColumnSpan);
                    }
                    else
                    {
                        LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                    }
                }
            }
        }

        [Category("")]
        [Browsable(true)]
        [System.ComponentModel.DataAnnotations.Range(1, int.MaxValue)]
        public int RowSpan
        {
            get
            {
                var value = 1;
                if (_modelElement != null)
                {
                    value = _modelElement.GetRowSpan();
                }
                return value;
            }
            set
            {
                if (DocumentFactory.GetDocument() != null)
                {
                    // Same rules as ColumnSpan: a positive value is stored with an undo record,
                    // while anything else only logs the warning.
                    if (value > 0)
                    {
                        if (_modelElement != null)
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(RowSpan), RowSpan, value);
                            _modelElement.SetRowSpan(value);
                        }
                        RaisePropertyChanged(() => RowSpan);
                    }
                    else
                    {
                        LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                    }
                }
            }
        }

        [Category("")]
        [Browsable(true)]
        [ReadOnly(true)]
        [HeaderPlacement(HeaderPlacement.Above)]
        [Height(50, double.NaN, double.NaN)]
        public System.Collections.IList Headers
        {
            get
            {
                // A new empty list when there are no table-cell attributes; otherwise the list
                // returned by GetLinkedHeaders.
                var value = new List<string>();
                if (_modelElement != null)
                {
                    value = _modelElement.GetLinkedHeaders();
                }
                return value;
            }
            set
            {
                // The inequality compares list references, so a different list holding the same
                // names still counts as a change.
                if ((Headers != value) && (DocumentFactory.GetDocument() != null))
                {
                    if (_modelElement != null)
                    {
                        // The old headers are copied with ToList, so the undo record holds its own
                        // list rather than the one the getter returned. The new value must be a
                        // List<string>, because any other IList becomes null through the as-cast
                        // before it reaches SetLinkedHeaders.
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(Headers), ( Headers as List<string>).ToList(), value);
                        _modelElement.SetLinkedHeaders(value as List<string>);
                        RaisePropertyChanged(() => Headers);
                    } 
                }
            }
        }

        #endregion //Properties
    }
}
