/*
 * Exposes a widget annotation's extended attributes (parent identifier, tooltip, field type and
 * field name) as bindable properties. Getters fall back to an empty string or false when no
 * attributes object is present, and setters write only on a real change and then raise a change
 * notification. Tooltip and HasTooltip edits run inside undo batches and keep each other in step.
 * FieldName and HasFieldName record changes without a batch, ParentAttribute and FieldType record
 * none, and FieldName refuses blank names.
 */
using CyviDor.Model;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class WidgetAnnotationElement : AnnotationElement
    {
        #region Private Variables

        /// <summary>
        /// Null when the element is not an IAnnotation or its extended attributes are of another
        /// type.
        /// </summary>
        protected IWidgetAnnotationExtendedAttributes _modelElement = null;

        #endregion

        public WidgetAnnotationElement(IModelElement modelElement, PDFElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "WidgetAnnotationElement", "WidgetAnnotationElement", "Begin");
            if (modelElement is IAnnotation)
            {
                _modelElement = (modelElement as IAnnotation).GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "WidgetAnnotationElement", "WidgetAnnotationElement", "Finish");
        }

        #region Public Properties

        [Browsable(false)]
        public string ParentAttribute
        {
            get
            {
                var result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetWidgetAnnotationParentIdentifier();
                }
                return result;
            }
            set
            {
                if (ParentAttribute != value && _modelElement != null)
                {
                    _modelElement.SetWidgetAnnotationParentIdentifier(value);
                    RaisePropertyChanged(() => ParentAttribute);
                }
            }
        }

        [Height(50)]
        [HeaderPlacement(HeaderPlacement.Above)]
        public string Tooltip
        {
            get
            {
                var result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetTooltip();
                }
                return result;
            }
            set
            {
                if (Tooltip != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // The batch groups the tooltip change and any HasTooltip change it causes into
                    // one undo step. OnChanging registers the old and new values before the model
                    // is written.
                    using (new UndoBatch(this, "Tooltip", false))
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Tooltip", this.Tooltip, value);
                        _modelElement.SetTooltip(value);
                        // Only a non-blank value turns HasTooltip on; setting a blank tooltip
                        // leaves HasTooltip as it was.
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            HasTooltip = true;
                            RaisePropertyChanged(() => HasTooltip);
                        }
                        RaisePropertyChanged(() => Tooltip);
                    }
                }
            }
        }

        public bool HasTooltip
        {
            get
            {
                var result = false;
                if (_modelElement != null)
                {
                    result = _modelElement.HasTooltip();
                }
                return result;
            }
            set
            {
                if (HasTooltip != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    using (new UndoBatch(this, "HasTooltip", false))
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "HasTooltip", this.HasTooltip, value);
                        _modelElement.SetHasTooltip(value);
                        // Turning the flag off also clears the text through the Tooltip setter,
                        // whose own batch runs inside this one. A blank value there does not touch
                        // HasTooltip again, so the two setters do not loop.
                        if (!value)
                        {
                            Tooltip = String.Empty;
                        }
                        RaisePropertyChanged(() => HasTooltip);
                    }
                }
            }
        }

        [ReadOnly(true)]
        public string FieldType
        {
            get
            {
                var result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetFieldType();
                }
                return result;
            }
            set
            {
                // No document check and no undo record here, unlike the tooltip setters.
                if (FieldType != value && _modelElement != null)
                {
                    _modelElement.SetFieldType(value);
                    RaisePropertyChanged(() => FieldType);
                }
            }
        }

        [ReadOnly(true)]
        [Category("")]
        public string FieldName
        {
            get
            {
                var result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetFieldName();
                }
                return result;
            }
            set
            {
                // Blank or whitespace names are refused. The model keeps its current name, and
                // ErrorMessage is set from the resources with a change notification instead.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (FieldName != value && _modelElement != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "FieldName", FieldName, value);
                        _modelElement.SetFieldName(value);
                        RaisePropertyChanged(() => FieldName);
                    }
                }
                else
                {
                    ErrorMessage = GarsaNex.LanteTro.PDF.SataLiteResources.Messages.WidgetFieldNameEmpty;
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }

        [ReadOnly(true)]
        [Category("")]
        public bool HasFieldName
        {
            get
            {
                var result = false;
                if (_modelElement != null)
                {
                    result = _modelElement.HasFieldName();
                }
                return result;
            }
            set
            {
                // Like Tooltip and HasTooltip, a change needs a current document, but here it is
                // recorded without an undo batch.
                if (HasFieldName != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    DefaultChangeFactory.Current.OnChanging(this, "HasFieldName", this.HasFieldName, value);
                    _modelElement.SetHasFieldName(value);
                    RaisePropertyChanged(() => HasFieldName);
                }
            }
        }

        #endregion
    }
}
