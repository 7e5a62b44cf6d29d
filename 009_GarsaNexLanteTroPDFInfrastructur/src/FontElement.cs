/*
 * Wraps a font model element, exposing its name, subtype, size, encoding, color and style flags as
 * bindable properties. Each getter returns a default of an empty string, -1 or false when the
 * wrapped element is not an IFont. Each setter writes to the model and raises a change
 * notification only when the new value differs from the current getter result and a model element
 * exists. Size is the one value whose getter blends two model readings instead of returning a
 * single stored value.
 */
using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FontElement : PDFElement
    {
        IFont _modelElement = null;

        #region Constructors
        public FontElement(IModelElement modelElement) : base(modelElement)
        {
            // Stays null when the element is not an IFont; no new model element is ever created by
            // this class.
            _modelElement = modelElement as IFont;
        }
        #endregion

        #region Properties
        public string Identifier
        {
            // Text form of the base element's ID, for display.
            get { return ID.ToString(); }
        }
        public string Name
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetName();
                }
                return value;
            }
            set
            {
                if (this.Name != value && _modelElement != null)
                {
                    _modelElement.SetName(value);
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string FontSubtype
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetFontSubtype();
                }
                return value;
            }
            set
            {
                if (this.FontSubtype != value && _modelElement != null)
                {
                    _modelElement.SetFontSubtype(value);
                    RaisePropertyChanged(() => FontSubtype);
                }
            }
        }

        public int Size
        {
            get
            {
                int value = -1;
                if (_modelElement != null)
                {
                    // Reports the larger of the font's own size and the size from the text matrix;
                    // with a size of 0 and a matrix size of 12, Size is 12.
                    value = _modelElement.GetSize() > _modelElement.GetTextMatrixSize() ?
                        _modelElement.GetSize() : _modelElement.GetTextMatrixSize();
                }
                return value;
            }
            set
            {
                // The comparison uses the blended getter, yet only the font's own size is written.
                // With a size of 10 and a matrix size of 12, setting 12 does nothing, while
                // setting 14 writes 14, which the getter then returns.
                if (this.Size != value && _modelElement != null)
                {
                    _modelElement.SetSize(value);
                    RaisePropertyChanged(() => Size);
                }
            }
        }

        public string Encoding
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetEncoding();
                }
                return value;
            }
            set
            {
                if (this.Encoding != value && _modelElement != null)
                {
                    _modelElement.SetEncoding(value);
                    RaisePropertyChanged(() => Encoding);
                }
            }
        }

        public bool Bold
        {
            get
            {
                bool value = false;
                if (_modelElement != null)
                {
                    value = _modelElement.IsBold();
                }
                return value;
            }
            set
            {
                if (this.Bold != value && _modelElement != null)
                {
                    _modelElement.SetBold(value);
                    RaisePropertyChanged(() => Bold);
                }
            }
        }

        public bool Italic
        {
            get
            {
                bool value = false;
                if (_modelElement != null)
                {
                    value = _modelElement.IsItalic();
                }
                return value;
            }
            set
            {
                if (this.Italic != value && _modelElement != null)
                {
                    _modelElement.SetItalic(value);
                    RaisePropertyChanged(() => Italic);
                }
            }
        }

        public string Color
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetColor();
                }
                return value;
            }
            set
            {
                if (this.Color != value && _modelElement != null)
                {
                    _modelElement.SetColor(value);
                    RaisePropertyChanged(() => Color);
                }
            }
        }

        public bool SmallCaps
        {
            get
            {
                bool value = false;
                if (_modelElement != null)
                {
                    value = _modelElement.IsSmallCaps();
                }
                return value;
            }
            set
            {
                if (this.SmallCaps != value && _modelElement != null)
                {
                    _modelElement.SetSmallCaps(value);
                    RaisePropertyChanged(() => SmallCaps);
                }
            }
        }

        public bool AllCaps
        {
            get
            {
                bool value = false;
                if (_modelElement != null)
                {
                    value = _modelElement.IsAllCaps();
                }
                return value;
            }
            set
            {
                if (this.AllCaps != value && _modelElement != null)
                {
                    _modelElement.SetAllCaps(value);
                    RaisePropertyChanged(() => AllCaps);
                }
            }
        }
        #endregion
    }
}
