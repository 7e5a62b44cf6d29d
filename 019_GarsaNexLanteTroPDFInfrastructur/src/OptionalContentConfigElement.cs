/*
 * Wraps an optional content configuration model element and exposes its name, name flag and
 * auto-state flag as editable properties with undo. The constructor registers this wrapper on the
 * model element through SetObject. Each setter changes the model only when the value differs, a
 * model element exists and a document is open. It records the old and new value inside an
 * UndoBatch so one user edit undoes as a unit. Name and HasName keep each other in step.
 */
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.Linq.Expressions;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class OptionalContentConfigElement : PDFElement
    {
        private IOptionalContentConfig _modelElement;

        public OptionalContentConfigElement(IModelElement modelElement)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "OptionalContentConfigElement", "OptionalContentConfigElement", "Begin");
            _modelElement = modelElement as IOptionalContentConfig;
            // Gives the model element a reference back to this wrapper.
            _modelElement.SetObject(this);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "OptionalContentConfigElement", "OptionalContentConfigElement", "Finish");
        }

        public string Name
        {
            get
            {
                string name = string.Empty;
                if (_modelElement != null)
                {
                    name = _modelElement.GetName();
                }
                return name;
            }
            set
            {
                if (Name != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    using (new UndoBatch(this, "Name", false))
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Name", Name, value);
                        _modelElement.SetName(value);
                        // A non-empty name turns HasName on, and an empty or null one turns it
                        // off; this nested change runs inside the same outer batch.
                        HasName = value != null && value.Length > 0;
                        RaisePropertyChanged(() => Name);
                    }
                }
            }
        }

        public bool HasName
        {
            get
            {
                bool hasName = false;
                if (_modelElement != null)
                {
                    hasName = _modelElement.HasName();
                }
                return hasName;
            }
            set
            {
                if (HasName != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    using (new UndoBatch(this, "HasName", false))
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "HasName", HasName, value);
                        _modelElement.SetHasName(value);
                        // The model flag is set before Name is cleared. Clearing Name sets HasName
                        // to false again, and because the model already reads false, the guard
                        // above stops that second call, so the two setters do not recurse.
                        if (!value)
                        {
                            Name = string.Empty;
                        }
                        RaisePropertyChanged(() => HasName);
                    }
                }
            }
        }

        public bool HasAutoState
        {
            get
            {
                bool hasAutoState = false;
                if (_modelElement != null)
                {
                    hasAutoState = _modelElement.HasAutoState();
                }
                return hasAutoState;
            }
            set
            {
                if (HasAutoState != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    using (new UndoBatch(this, "HasAutoState", false))
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "HasAutoState", HasAutoState, value);
                        _modelElement.SetHasAutoState(value);
                        RaisePropertyChanged(() => HasAutoState);
                    }
                }
            }
        }
    }

}
