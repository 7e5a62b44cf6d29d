/*
 * Exposes a model font's attributes as bindable properties, reading and writing through the IFont
 * taken from the constructor. Each getter returns a default when the model element is not an
 * IFont: an empty string, false, or -1 for Size. Each setter writes only when the value differs
 * and a font is present, then raises a change notification for that property. None of these
 * setters records undo information or checks for an open document, unlike the annotation and
 * metadata elements. Size is the one derived value: it reports the larger of two model sizes but
 * writes only one of them.
 */
using System.Linq.Expressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FontElement : PDFElement
    {
        /// <summary>
        /// Font instance
        /// </summary>
        private IFont _modelElement;

        /// <summary>
        /// The constructor for font element
        /// </summary>
        public FontElement(IModelElement modelElement) : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FontElement", "FontElement", "Begin");
            // The as cast yields null for a model element that is not an IFont; the null checks in
            // every accessor then make the element inert rather than failing.
            _modelElement = modelElement as IFont;
            ActionLogger.GetInstance.Log("Infrastructure", "FontElement", "FontElement", "Finish");
        }

        /// <summary>
        /// Gets a string representation of a font object's identifier.
        /// </summary>
        public string Identifier
        {
            // Converts the inherited ID to text, for places that need the identifier as a string.
            get { return ID.ToString(); }
        }

        /// <summary>
        /// Gets/sets the font's name.
        /// </summary>
        public string Name
        {
            get
            {
                string _FontName = string.Empty;
                if (_modelElement != null)
                {
                    _FontName = _modelElement.GetName();
                }
                return _FontName;
            }
            set
            {
                // Reading Name for the comparison goes to the model, so assigning the current name
                // causes no write and no notification.
                if (Name != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetName(value);
                        RaisePropertyChanged(() => Name);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the subtype of the font.
        /// </summary>
        public string FontSubtype
        {
            get
            {
                string _FontSubType = string.Empty;
                if (_modelElement != null)
                {
                    _FontSubType = _modelElement.GetFontSubtype();
                }
                return _FontSubType;
            }
            set
            {
                // The subtype string is stored as given; nothing here checks it against a list of
                // known subtypes.
                if (FontSubtype != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetFontSubtype(value);
                        RaisePropertyChanged(() => FontSubtype);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the size of the font.
        /// </summary>
        public int Size
        {
            get
            {
                // -1 is returned only when there is no font model, so it can be told apart from
                // any real size.
                int fontSize = -1;
                if (_modelElement != null)
                {
                    // Reports the larger of the font size and the text matrix size. For example,
                    // size 10 with a text matrix size of 12 gives 12, and equal sizes give that
                    // value.
                    fontSize = _modelElement.GetSize() > _modelElement.GetTextMatrixSize() ? _modelElement.GetSize() : _modelElement.GetTextMatrixSize();
                }
                return fontSize;
            }
            set
            {
                // The comparison uses the larger of the two sizes, but SetSize writes only the
                // font size. With a text matrix size of 12, setting 8 stores 8 while Size still
                // reads 12, and setting 12 when the font size is 10 writes nothing.
                if (Size != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetSize(value);
                        RaisePropertyChanged(() => Size);
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets/sets the encoding of the font.
        /// </summary>
        public string Encoding
        {
            get
            {
                string fontEncoding = string.Empty;
                if (_modelElement != null)
                {
                    fontEncoding = _modelElement.GetEncoding();
                }
                return fontEncoding;
            }
            set
            {
                // The encoding is passed through as a string, without validation here.
                if (Encoding != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetEncoding(value);
                        RaisePropertyChanged(() => Encoding);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the font is bold.
        /// </summary>
        public bool Bold
        {
            get
            {
                bool isBold = false;
                if (_modelElement != null)
                {
                    isBold = _modelElement.IsBold();
                }
                return isBold;
            }
            set
            {
                if (Bold != value)
                {
                    // Bold and Italic are separate model flags, and each setter writes only its
                    // own.
                    if (_modelElement != null)
                    {
                        _modelElement.SetBold(value);
                        RaisePropertyChanged(() => Bold);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the font is italic.
        /// </summary>
        public bool Italic
        {
            get
            {
                bool isItalic = false;
                if (_modelElement != null)
                {
                    isItalic = _modelElement.IsItalic();
                }
                return isItalic;
            }
            set
            {
                if (Italic != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetItalic(value);
                        RaisePropertyChanged(() => Italic);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the color of the font.
        /// </summary>
        public string Color
        {
            get
            {
                string fontColor = string.Empty;
                if (_modelElement != null)
                {
                    fontColor = _modelElement.GetColor();
                }
                return fontColor;
            }
            set
            {
                // The color is handed to the model as a string, without parsing or validation
                // here.
                if (Color != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetColor(value);
                        RaisePropertyChanged(() => Color);
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets/sets whether the font has small caps.
        /// </summary>
        public bool SmallCaps
        {
            get
            {
                bool hasSmallCaps = false;
                if (_modelElement != null)
                {
                    hasSmallCaps = _modelElement.IsSmallCaps();
                }
                return hasSmallCaps;
            }
            set
            {
                if (SmallCaps != value)
                {
                    // SmallCaps and AllCaps are independent flags here; setting one does not
                    // change the other.
                    if (_modelElement != null)
                    {
                        _modelElement.SetSmallCaps(value);
                        RaisePropertyChanged(() => SmallCaps);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the font is all caps.
        /// </summary>
        public bool AllCaps
        {
            get
            {
                bool isAllCaps = false;
                if (_modelElement != null)
                {
                    isAllCaps = _modelElement.IsAllCaps();
                }
                return isAllCaps;
            }
            set
            {
                if (AllCaps != value)
                {
                    // Like the other setters, this one changes the model only when the flag really
                    // changes, so the notification fires only on a real change.
                    if (_modelElement != null)
                    {
                        _modelElement.SetAllCaps(value);
                        RaisePropertyChanged(() => AllCaps);
                    }
                }
            }
        }
    }
}
