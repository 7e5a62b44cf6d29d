/*
 * Exposes a tagged element's bounding box, width and height as string properties that read from
 * and write to the tag's bounded extended attributes, raising change notification on each accepted
 * write. The constructor captures those attributes only when the model element is a tag; otherwise
 * the attribute field stays null. Width and Height go straight to the model on every get and set.
 * BoundingBox caches the first value read. Its setter accepts only a few value shapes and reports
 * anything else through ErrorMessage.
 */
using System;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class SizedElement : RoleMappedElement
    {
        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="SizedElement"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="parent">The parent.</param>
        public SizedElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            // Only tags carry extended attributes, so for other model elements the field stays
            // null: Width and Height then read as empty strings and ignore writes. The direct cast
            // throws InvalidCastException if a tag's attributes are not bounded attributes.
            if (modelElement is ITag)
            {
                _modelElement =
                    (IBoundedTagExtendedAttributes) ((ITag) modelElement).GetExtendedAttributes();
            }
        }


        #endregion Constructors

        #region Class data
        /// <summary>
        /// Cache filled on the first read; null means not yet loaded, so a model that returns null
        /// is asked again on every get.
        /// </summary>
        private string _boundingBox;
        private IBoundedTagExtendedAttributes _modelElement;

        #endregion Class data

        #region Public properties

        [Browsable(false)]
        public string BoundingBox
        {
            get
            {
                // Lazy load: the model is asked once, and later reads return the cached string
                // until the setter replaces it.
                if (_boundingBox == null && _modelElement != null)
                {
                    _boundingBox = _modelElement.GetBoundingBox();
                }
                return _boundingBox;
            }
            set
            {
                if (_boundingBox != value)
                {
                    // Placeholder that keeps the array non-null when value is null; a null value
                    // passes the check below through IsNullOrEmpty anyway.
                    var boundingNums = new[] {"0", "0", "0", "0"};
                    if (value != null)
                    {
                        // Empty entries are dropped before counting, so "1,2,,3,4" gives four
                        // parts and is accepted, while "1,2,3" gives three and is rejected.
                        boundingNums = value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    }
                    // Accepted: null or empty (clears the box), "Auto" in any letter case, or
                    // exactly four comma-separated parts. The parts are not checked to be numbers,
                    // so "a,b,c,d" passes.
                    if (string.IsNullOrEmpty(value) || (String.Equals(value, "Auto", StringComparison.OrdinalIgnoreCase) || boundingNums.Length == 4))
                    {
                        _boundingBox = value;
                        _modelElement.SetBoundingBox(_boundingBox);
                        RaisePropertyChanged(() => BoundingBox);
                    }
                    else
                    {
                        // A rejected value leaves both the cache and the model unchanged; only the
                        // error text is published.
                        ErrorMessage = Messages.BoundingBoxError;
                        RaisePropertyChanged(() => ErrorMessage);
                    }
                }
            }
        }

        [Browsable(false)]
        public string Width
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetWidth();
                }
                return value;
            }
            set
            {
                // The comparison re-reads the model through the getter, so writing the value
                // already stored does not raise a notification.
                if (Width != value && _modelElement != null)
                {
                    _modelElement.SetWidth(value);
                    RaisePropertyChanged(() => Width);
                }
            }
        }

        [Browsable(false)]
        public string Height
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetHeight();
                }
                return value;
            }
            set
            {
                // Same rule as Width: no write and no notification when the value is unchanged or
                // there are no attributes.
                if (Height != value && _modelElement != null)
                {
                    _modelElement.SetHeight(value);
                    RaisePropertyChanged(() => Height);
                }
            }
        }

        #endregion Public properties
    }
}
