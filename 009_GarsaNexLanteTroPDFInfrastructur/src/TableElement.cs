/*
 * Exposes a table tag's summary attribute for a property grid. The summary is read from the tag's
 * extended attributes and written back only while a document is open.
 */
using System.Linq.Expressions;
using System.ComponentModel;
using CyviDor.Model;
using CyviDor.Model.Impl.Common.Verifier.Tables;
using CyviDor.Model.Impl.Version20.Verifier;
using CyviDor.Model.Impl.Version20.Verifier.Tables;
using CyviDor.Model.Impl.Version20.Verifier.Tables.Graph;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TableElement : SizedElement
    {
        private ITableTagExtendedAttributes _modelElement;

        public TableElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            // Non-tag elements leave _modelElement null, so Summary reads empty and HasSummary
            // reads false. A tag whose extended attributes are not table attributes makes the cast
            // throw.
            if (modelElement is ITag)
            {
                _modelElement = (ITableTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }
        }
        [ReadOnlyAttribute(true), Category(""), HeaderPlacementAttribute(PropertyTools.DataAnnotations.HeaderPlacement.Combined),
        Height(50)]
        public string Summary
        {
            get
            {
                var _summary = string.Empty;
                if (_modelElement != null)
                {
                    _summary = _modelElement.GetSummary();
                }

                return _summary;
            }
            set
            {
                // Writes only on a real change, with an open document and a model. Whitespace-only
                // text is stored too, and PropertyChanged is raised after the write.
                if (Summary != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _modelElement.SetSummary(value);
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        HasSummary = true;
                    }
                    
                    RaisePropertyChanged(() => Summary);
                }
            }
        }
        [Category("")]
        public bool HasSummary
        {
            get
            {
                // Read from the model on every get rather than stored here.
                var _hasSummary = false;
                if (_modelElement != null)
                {
                    _hasSummary = _modelElement.HasSummary();
                }

                return _hasSummary;
            }
            set { }
        }
    }
}
