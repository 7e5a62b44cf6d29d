/*
 * Exposes a tagged table's summary text and its has-summary flag as grid properties, and reads and
 * writes them through the tag's table extended attributes. Writes are recorded for undo inside a
 * batch. The two properties keep each other in step: non-blank summary text turns the flag on, and
 * turning the flag off clears the text.
 */
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Element presenting the structure table
    /// </summary>
    public class TableElement : SizedElement
    {
        /// <summary>
        /// Null when the model element is not an ITag, which leaves Summary empty and HasSummary
        /// false.
        /// </summary>
        private ITableTagExtendedAttributes _modelElement;

        public TableElement(IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableElement", "TableElement", "Begin");

            if (modelElement is ITag)
            {
                _modelElement = (ITableTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }

            ActionLogger.GetInstance.Log("Infrastructure", "TableElement", "TableElement", "Finish");
        }

        /// <summary>
        /// Stores the table Summary.Used for accessibility puposes only. Hidden from the user.
        /// </summary>
        [Category("")]
        [HeaderPlacementAttribute(HeaderPlacement.Above)]
        [HeightAttribute(50)]
        public string Summary
        {
            get
            {
                string summary = string.Empty;

                if (null != _modelElement)
                {
                    summary = _modelElement.GetSummary();
                }
                return summary;
            }

            set
            {
                // The document check sits here and the attribute check sits inside. An unchanged
                // value or a missing document therefore falls through to the else branch below.
                if (Summary != value && null != DocumentFactory.GetDocument())
                {
                    if (null != _modelElement)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "Summary", false))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Summary", Summary, value);
                            _modelElement.SetSummary(value);
                            if (!string.IsNullOrWhiteSpace(value)) HasSummary = true;
                            RaisePropertyChanged(() => Summary);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    // Reached when the text is unchanged or no document is available. An empty
                    // value still clears the flag, so setting an already-empty summary to empty
                    // turns HasSummary off; the HasSummary setter then applies its own guards.
                    HasSummary = false;
                }
            }
        }

        [Category("")]
        public bool HasSummary
        {
            get
            {
                bool hasSummary = false;
                if (null != _modelElement)
                {
                    hasSummary = _modelElement.HasSummary();
                }
                return hasSummary;
            }
            set
            {
                if (HasSummary != value && null != DocumentFactory.GetDocument() && null != _modelElement)
                {
                    using (new MonitoredUndo.UndoBatch(this, "HasSummary", false))
                    {
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasSummary", HasSummary, value);
                        _modelElement.SetHasSummary(value);
                        // Clearing the flag empties the summary. That nested Summary call does not
                        // set the flag again, because the value is blank.
                        if (!value) Summary = string.Empty;
                        RaisePropertyChanged(() => HasSummary);
                    }
                }
            }
        }

    }
}
