/*
 * Wraps an optional content configuration model element and exposes its name and whether it has a
 * name and an auto state. Each get reads its value from the model, and Name writes back only while
 * a document is open.
 */
using System.ComponentModel;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System.Linq.Expressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class OptionalContentConfigElement : PDFElement
    {
        private IOptionalContentConfig _modelElement;

        public OptionalContentConfigElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IOptionalContentConfig;
            (_modelElement as IModelElement).SetObject(this);
        }

        [ReadOnlyAttribute(true)]
        public string Name
        {
            get
            {
                string _name = string.Empty;
                if (_modelElement != null)
                {
                    _name = _modelElement.GetName();
                }

                return _name;
            }
            set
            {
                // The assignment is ignored unless the value has changed, a model element exists
                // and a document is open.
                if (Name != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    _modelElement.SetName(value);
                    // HasName is read back from the model, so after this write its getter gives
                    // the model's own answer.
                    HasName = (value != null && value.Length > 0);
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public bool HasName
        {
            get
            {
                bool _hasName = false;
                if (_modelElement != null)
                {
                    _hasName = _modelElement.HasName();
                }

                return _hasName;
            }
            set { }
        }
        public bool HasAutoState
        {
            get
            {
                bool _hasAutoState = false;
                // Returns false when there is no model element; otherwise the model decides.
                if (_modelElement != null )
                {
                    _hasAutoState = _modelElement.HasAutoState();
                }

                return _hasAutoState;
            }
            set { }
        }

        
    }
}
