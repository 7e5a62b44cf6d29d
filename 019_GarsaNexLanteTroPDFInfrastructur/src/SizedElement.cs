/*
 * Adds layout attributes to a role-mapped tag element: placement, bounding box, width and height
 * are read from and written to the tag's bounded extended attributes. Each setter skips unchanged
 * values, writes through to the attributes object and raises a property-change notification.
 * Placement and BoundingBox also record an undo change. The bounding box is cached on first read
 * and checked on write, with a bad value reported through ErrorMessage.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PDFX = GarsaNex.LanteTro.PDF.Infrastructure;
using ActionLogger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// A sized element that inherits from RoleMappedElement.
    /// </summary>
    public class SizedElement : RoleMappedElement
    {
        /// <summary>
        /// Cache of the bounding box string; null means it has not yet been read from the
        /// attributes.
        /// </summary>
        private string _boundingBox;
        /// <summary>
        /// Hides the base member of the same name. It stays null when the model element is not an
        /// ITag; every property then reads empty and ignores writes, except that BoundingBox still
        /// keeps its cached value.
        /// </summary>
        private new IBoundedTagExtendedAttributes _modelElement;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelElement"></param>
        /// <param name="parent"></param>
        public SizedElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(SizedElement), nameof(SizedElement), "Begin");

            if (modelElement is ITag)
            {
                // The tag's extended attributes must implement IBoundedTagExtendedAttributes,
                // since the direct cast throws InvalidCastException otherwise.
                _modelElement = (IBoundedTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }

            ActionLogger.GetInstance.Log("Infrastructure", nameof(SizedElement), nameof(SizedElement), "Finish");
        }

        #endregion Constructor

        #region Placement


        /// <summary>
        /// Gets or sets the placement.
        /// </summary>
        /// <value>
        /// The placement.
        /// </value>
        [Browsable(false)]
        public string Placement
        {
            get
            {
                var value = String.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetPlacement();
                }
                return value;
            }
            set
            {
                if (Placement != value)
                {
                    if (_modelElement != null)
                    {
                        // The undo change is recorded before the write, so Placement still returns
                        // the old value.
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(Placement), Placement, value);
                        _modelElement.SetPlacement(value);
                        RaisePropertyChanged(() => Placement);
                    }
                }
            }
        }

        #endregion Placement

        #region Bounding Box

        /// <summary>
        /// Gets or sets the bounding box.
        /// </summary>
        /// <value>
        /// The bounding box.
        /// </value>
        [Browsable(false)]
        public string BoundingBox
        {
            get
            {
                // Loaded once; after that the cache answers, so a change made to the attributes by
                // another path is not seen here.
                if (_boundingBox == null)
                {
                    if (_modelElement != null)
                    {
                        _boundingBox = _modelElement.GetBoundingBox();
                    }
                }
                return _boundingBox;
            }
            set
            {
                // Compares with the cache field rather than the getter, so before the first read
                // the field is null and any non-null value goes ahead.
                if (_boundingBox != value)
                {
                    // Accepts null or empty to clear, or exactly four parts after splitting on
                    // ModelUtil.CommaSeparator with empty parts dropped. Four values joined by
                    // that separator pass, while three parts, or four with an empty one between
                    // two separators, are refused. The parts are not checked to be numbers.
                    if (string.IsNullOrEmpty(value) ||
                        (value.Split(ModelUtil.CommaSeparator, StringSplitOptions.RemoveEmptyEntries).Length == 4))
                    {
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(BoundingBox), this.BoundingBox, value);
                        _boundingBox = value;
                        // The cache is updated even when there is no attributes object to write
                        // to.
                        _modelElement?.SetBoundingBox(_boundingBox);
                        RaisePropertyChanged(() => this.BoundingBox);
                    }
                    else
                    {
                        
                        // A refused value leaves both the cache and the attributes unchanged.
                        ErrorMessage = SataLiteResources.Messages.BoundingBoxError;
                        RaisePropertyChanged(() => ErrorMessage);
                    }
                }
            }
        }

        #endregion //Bounding Box

        #region Width

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [Browsable(false)]
        public string Width
        {
            get
            {
                var value = String.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetWidth();    
                }
                return value;
            }
            set
            {
                // Unlike Placement and BoundingBox, Width and Height write without an undo record.
                if (Width != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetWidth(value);
                        RaisePropertyChanged(() => Width);
                    }
                }
            }
        }

        #endregion Width

        #region Height

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [Browsable(false)]
        public string Height
        {
            get
            {
                var value = String.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetHeight();
                }
                return value;
            }
            set
            {
                if (Height != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetHeight(value);
                        RaisePropertyChanged(() => Height);
                    }
                }
            }
        }
        #endregion Height
    }
}
