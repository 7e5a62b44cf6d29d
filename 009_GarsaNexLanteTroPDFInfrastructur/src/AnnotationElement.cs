/*
 * Exposes a CyviDor annotation as an element whose properties can be shown and edited in a
 * property grid, reading from and writing to the wrapped IAnnotation. Each getter falls back to an
 * empty string or false when the wrapped item is not an annotation. Each setter first compares
 * with the current model value, writes to the model, and only then raises a change notification.
 * The Contents and title setters also require DocumentFactory to report an open document before
 * they write.
 */
using System;
using System.ComponentModel;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class AnnotationElement : BasicElement
    {
        /// <summary>
        /// Holds the model element passed to the constructor, cast to IAnnotation. It is null when
        /// that element is not an annotation, which is why every accessor checks it before use.
        /// </summary>
        protected CyviDor.Model.IAnnotation bg = null;
        public AnnotationElement(CyviDor.Model.IModelElement modelElement, PDFElement parent) : base(modelElement, parent) 
        {
            bg = modelElement as CyviDor.Model.IAnnotation;
        }
        /// <summary>
        /// Overrides the base Type, so this class reports Annotation regardless of the _type field
        /// that CreateBasicElement assigns.
        /// </summary>
        public override BasicElementType Type
        {
            get { return BasicElementType.Annotation; }
        }

        [ReadOnly(true)]
        public string SubType
        {
            get
            {
                var subType = string.Empty;
                if (bg != null)
                {
                    subType = bg.GetSubtype();
                }
                return subType;
            }
            set
            {
                // Reading SubType first means that re-assigning the current subtype writes nothing
                // and raises no notification.
                if (SubType != value)
                {
                    if (bg != null)
                    {
                        bg.SetSubtype(value);
                        RaisePropertyChanged(() => SubType);
                    }
                }
            }
        }

        [ReadOnly(true)]
        [HeaderPlacement(HeaderPlacement.Above)]
        [Height(50)]
        public string Contents
        {
            get
            {
                var contents = string.Empty;
                if (bg != null)
                {
                    contents = bg.GetContents();
                }
                return contents;
            }
            set
            {
                if (Contents != value)
                {
                    // Unlike SubType, writing contents also needs a document from DocumentFactory.
                    // When either the annotation or the document is missing, nothing is written
                    // and no notification is raised.
                    if ((bg != null) && (DocumentFactory.GetDocument() != null))
                    {
                        bg.SetContents(value);
                        HasContents = ((value != null) && (value.Length > 0));
                        RaisePropertyChanged(() => Contents);
                    }
                }
            }
        }

        public bool HasContents
        {
            get
            {
                bool contents = false;
                if (bg != null)
                {
                    contents = bg.HasContents();
                }
                return contents;
            }
            set { }
        }

        [Category("")]
        public bool HiddenKey
        {
            get
            {
                var hidden = false;
                if (bg != null)
                {
                    hidden = bg.IsHidden();
                }
                return hidden;
            }
            set { }
        }

        [Browsable(false)]
        public bool HasApperance
        {
            get
            {
                var apperance = false;
                if (bg != null)
                {
                    apperance = bg.HasNormalAppearance();
                }
                return apperance;
            }
            set
            {
                if (HasApperance != value)
                {
                    if (bg != null)
                    {
                        bg.SetHasNormalAppearance(value);
                        RaisePropertyChanged(() => HasApperance);
                    }
                }
            }
        }

        /// <summary>
        /// Protected, so only derived elements can read or change the annotation title through this
        /// property. The single condition combines the same three checks used by Contents: changed
        /// value, annotation present and document open.
        /// </summary>
        protected string HiddenTitle
        {
            get
            {
                var title = string.Empty;
                if (bg != null)
                {
                    title = bg.GetTitle();
                }
                return title;
            }
            set
            {
                if ((HiddenTitle != value) && (bg != null) && (DocumentFactory.GetDocument() != null))
                {
                    bg.SetTitle(value);
                    RaisePropertyChanged(() => HiddenTitle);
                }
            }
        }

    }
}
