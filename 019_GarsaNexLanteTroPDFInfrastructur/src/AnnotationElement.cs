/*
 * Wraps a model annotation so it can be edited through a property grid. Each property reads
 * through to the IAnnotation in bt and writes back through that object's setter methods. Setters
 * do nothing when the value is unchanged or bt is null. Every setter records the old and new value
 * with DefaultChangeFactory for undo before writing. Contents, HasContents, HiddenKey and
 * HiddenTitle also need DocumentFactory.GetDocument() to return a document. Contents and
 * HasContents keep each other in step inside undo batches, so one edit of either is undone as a
 * unit.
 */
using System;
using System.ComponentModel;
using PropertyTools.DataAnnotations;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.Linq.Expressions;
using LoggerLibrary;
using MonitoredUndo;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class AnnotationElement : BasicElement
    {
        /// <summary>
        /// Annotation instance
        /// </summary>
        protected IAnnotation bt;

        /// <summary>
        /// The constructor for annotation element
        /// </summary>
        public AnnotationElement(IModelElement modelElement, PDFElement parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "AnnotationElement", "AnnotationElement", "Begin");
            // The as cast leaves bt null when the model element is not an IAnnotation; every
            // getter then returns its default (empty string or false) and every setter does
            // nothing.
            bt = modelElement as IAnnotation;
            ActionLogger.GetInstance.Log("Infrastructure", "AnnotationElement", "AnnotationElement", "Finish");
        }

        /// <summary>
        /// Gets the type of the basic element. (Annotation)
        /// </summary>
        public override BasicElementType Type
        {
            // Constant for every instance, so callers can branch on the element kind without type
            // checks.
            get { return BasicElementType.Annotation; }
        }

        /// <summary>
        /// Gets/sets the subtype of the annotation.
        /// </summary>
        [ReadOnly(true)]
        public string SubType
        {
            get
            {
                string _annotationSubType = string.Empty;
                if (bt != null)
                {
                    _annotationSubType = bt.GetSubtype();
                }
                return _annotationSubType;
            }
            set
            {
                // The comparison runs the getter and so calls the model; unlike Contents, this
                // setter needs no open document and opens no undo batch.
                if (SubType != value)
                {
                    if (bt != null)
                    {
                        // The old value is read here, before SetSubtype changes the model, so the
                        // undo record holds the subtype as it was before the edit.
                        DefaultChangeFactory.Current.OnChanging(this, "SubType", SubType, value);

                        bt.SetSubtype(value);
                        RaisePropertyChanged(() => SubType);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the contents of the annotation.
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Above)]
        [Height(50)]
        public string Contents
        {
            get
            {
                string _annotationContents = string.Empty;
                if (bt != null)
                {
                    _annotationContents = bt.GetContents();
                }
                return _annotationContents;
            }
            set
            {
                if (Contents != value)
                {
                    if (bt != null)
                    {
                        if (DocumentFactory.GetDocument() != null)
                        {
                            // The batch groups this Contents change with the HasContents change
                            // made a few lines below into a single undo step.
                            using (new UndoBatch(this, "Contents", false))
                            {
                                DefaultChangeFactory.Current.OnChanging(this, "Contents", Contents, value);

                                bt.SetContents(value);
                                // Derives the flag from the new text: "Note" gives true, while
                                // null or "" gives false. The assignment runs the HasContents
                                // setter, which returns at once when the model flag already
                                // matches.
                                HasContents = (((value != null) && (value.Length > 0)) ? true : false);

                                RaisePropertyChanged(() => Contents);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the annotation has contents.
        /// </summary>
        public bool HasContents
        {
            get
            {
                bool _hasContents = false;
                if (bt != null)
                {
                    _hasContents = bt.HasContents();
                }
                return _hasContents;
            }
            set
            {
                if (HasContents != value)
                {
                    if (bt != null)
                    {
                        if (DocumentFactory.GetDocument() != null)
                        {
                            using (new UndoBatch(this, "HasContents", false))
                            {
                                DefaultChangeFactory.Current.OnChanging(this, "HasContents", HasContents, value);

                                // The flag is written before Contents is cleared. The nested
                                // Contents setter then derives false and assigns HasContents
                                // again, and that call stops at its equality check once the model
                                // reports false.
                                bt.SetHasContents(value);

                                if (!value)
                                {
                                    // Only clearing the flag touches Contents; setting it to true
                                    // leaves any existing text as it is.
                                    Contents = string.Empty;
                                }

                                RaisePropertyChanged(() => HasContents);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the annotation is hidden.
        /// </summary>
        [Category("")]
        [ReadOnly(true)]
        public bool HiddenKey
        {
            get
            {
                bool _isHidden = false;
                if (bt != null)
                {
                    _isHidden = bt.IsHidden();
                }
                return _isHidden;
            }
            set
            {
                if (HiddenKey != value)
                {
                    if (bt != null)
                    {
                        if (DocumentFactory.GetDocument() != null)
                        {
                            // A single change is recorded directly, without an undo batch.
                            DefaultChangeFactory.Current.OnChanging(this, "HiddenKey", HiddenKey, value);

                            bt.SetHidden(value);
                            RaisePropertyChanged(() => HiddenKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the annotation has appearance elements.
        /// </summary>
        [Browsable(false)]
        public bool HasApperance
        {
            get
            {
                bool _hasAppearance = false;
                if (bt != null)
                {
                    _hasAppearance = bt.HasNormalAppearance();
                }
                return _hasAppearance;
            }
            set
            {
                if (HasApperance != value)
                {
                    if (bt != null)
                    {
                        // Unlike HiddenKey and HiddenTitle, this setter writes the appearance flag
                        // without first checking for an open document.
                        DefaultChangeFactory.Current.OnChanging(this, "HasApperance", HasApperance, value);

                        bt.SetHasNormalAppearance(value);
                        RaisePropertyChanged(() => HasApperance);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the hidden title of the annotation.
        /// </summary>
        protected string HiddenTitle
        {
            get
            {
                string _hiddenTitle = string.Empty;
                if (bt != null)
                {
                    _hiddenTitle = bt.GetTitle();
                }
                return _hiddenTitle;
            }
            set
            {
                // The setter is protected, so only subclasses can change the title. It follows the
                // same order as the public setters: compare, require a document, record undo,
                // write, notify.
                if (HiddenTitle != value)
                {
                    if (bt != null)
                    {
                        if (DocumentFactory.GetDocument() != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "HiddenTitle", HiddenTitle, value);

                            bt.SetTitle(value);
                            RaisePropertyChanged(() => HiddenTitle);
                        }
                    }
                }
            }
        }
    }
}
