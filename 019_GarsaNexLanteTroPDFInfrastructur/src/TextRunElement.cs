/*
 * Wraps a text-run model element for display and editing. Text, font ID and render mode are read
 * from and written to the wrapped ITextRun. Font name, subtype, size, colour and style flags are
 * looked up on every read in the current document's font list, using the run's font ID. ColorName
 * turns a colour string tagged with a PDF colour space into a "#AARRGGBB" hex string, using
 * CMYKtoRGB for CMYK input. Split builds two new model runs through Create, copies the shared
 * attributes, divides the text at an index and wraps each run as a new element under the same
 * parent.
 */
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TextRunElement : BasicElement
    {
        /// <summary>
        /// Null when the constructor's element is not an ITextRun; Text, FontID and RenderMode then
        /// return "", -1 and -1, and Splittable returns false.
        /// </summary>
        private ITextRun _modelElement = null;

        public TextRunElement(IModelElement modelElement, PDFElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "TextRunElement", "Begin");
            _modelElement = modelElement as ITextRun;
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "TextRunElement", "Finish");
        }

        #region Public Properties 

        [Browsable(false)]
        public override BasicElementType Type
        {
            get
            {
                return BasicElementType.Textrun;
            }
        }

        [Category("")]
        [Browsable(false)]
        public string Text
        {
            get
            {
                var result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetText();
                }
                return result;
            }
            // Setters are private. The model is written and a change notification raised only when
            // the value differs from the current one and a model exists, so assigning the same
            // text raises nothing.
            private set
            {
                if (Text != value && _modelElement != null)
                {
                    _modelElement.SetText(value);
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        [Browsable(false)]
        public int FontID
        {
            get
            {
                // -1 is returned when there is no model element to ask.
                var result = -1;
                if (_modelElement != null)
                {
                    result = _modelElement.GetFontID();
                }   
                return result;
            }
            private set
            {
                if (FontID != value && _modelElement != null)
                {
                    _modelElement.SetFontID(value);
                    RaisePropertyChanged(() => FontID);
                }
            }
        }

        [Browsable(false)]
        public int RenderMode
        {
            get
            {
                var result = -1;
                if (_modelElement != null)
                {
                    result = _modelElement.GetRenderMode();
                }
                return result;
            }
            private set
            {
                if (RenderMode != value && _modelElement != null)
                {
                    _modelElement.SetRenderMode(value);
                    RaisePropertyChanged(() => RenderMode);
                }
            }
        }

        [Browsable(false)]
        public bool Splittable
        {
            get
            {
                // False without a model element, which also makes Split return null.
                return _modelElement != null && _modelElement.IsSplittable();
            }
        }

        /// <summary>
        /// These read-only grid entries are ordered by SortIndex: name 1, subtype 2, size 3, colour
        /// 4, regular 5, bold 6, italic 7.
        /// </summary>
        [Category("")]
        [ReadOnly(true)]
        [SortIndex(1)]
        public string FontName
        {
            get
            {
                return GetFontType();
            }
        }

        /// <summary>
        /// Cleans the font's stored name in three steps applied in order. It drops everything up to
        /// and including the first '+', then cuts at the first '-', then at the first ','. For
        /// example "ABCDEF+Arial-BoldMT" becomes "Arial-BoldMT" and then "Arial", and "Times,Bold"
        /// becomes "Times". Returns "" when no font matches the run's ID.
        /// </summary>
        private string GetFontType()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontType", "Begin");
            var result = GetFontElement();
            var fontName = string.Empty;
            if (result != null)
            {
                fontName = result.Name;

                if (fontName.Contains('+'))
                {
                    fontName = fontName.Substring(fontName.IndexOf('+') + 1);
                }

                if (fontName.Contains('-'))
                {
                    fontName = fontName.Substring(0, fontName.IndexOf('-'));
                }

                if (fontName.Contains(','))
                {
                    fontName = fontName.Substring(0, fontName.IndexOf(','));
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontType", "Finish");
            return fontName;
        }

        /// <summary>
        /// Scans the current document's font list for the first font whose ID equals the model's
        /// font ID. Returns null when the list is empty or nothing matches. Every font property
        /// calls this again, so each read repeats the lookup.
        /// </summary>
        private FontElement GetFontElement()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontElement", "Begin");
            List<FontElement> fonts = DocumentFactory.GetDocument().Fonts.ToList<FontElement>();
            FontElement result = null;
            if (fonts != null && fonts.Count > 0)
            {
                result = fonts.FirstOrDefault((t) => { return t.ID == _modelElement.GetFontID(); });
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontElement", "Finish");
            return result;
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(2)]
        public string FontSubType
        {
            get
            {
                return GetFontSubType();
            }
        }

        /// <summary>
        /// Returns "" when no font matches; otherwise the matched font's stored subtype.
        /// </summary>
        private string GetFontSubType()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontSubType", "Begin");
            var result = GetFontElement();
            string fontSubType = string.Empty;
            if (result != null)
            {
                fontSubType = result.FontSubtype;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontSubType", "Finish");
            return fontSubType;
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(3)]
        public string FontSize
        {
            get
            {
                return GetFontSize();
            }
        }

        /// <summary>
        /// Returns "" when no font matches; otherwise the matched font's size converted with
        /// ToString.
        /// </summary>
        private string GetFontSize()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontSize", "Begin");
            var result = GetFontElement();
            var fontSize = string.Empty;
            if (result != null)
            {
                fontSize = result.Size.ToString();
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontSize", "Finish");
            return fontSize;
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(6)]
        public bool Bold
        {
            get
            {
                return IsBold();
            }
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(7)]
        public bool Italic
        {
            get
            {
                return IsItalic();
            }
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(5)]
        public bool Regular
        {
            get
            {
                return IsRegular();
            }
        }

        /// <summary>
        /// False when no font matches the run's ID.
        /// </summary>
        private bool IsBold()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsBold", "Begin");
            var result = GetFontElement();
            bool isBold = false;
            if (result != null)
            {
                isBold = result.Bold;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsBold", "Finish");
            return isBold;
        }

        private bool IsItalic()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsItalic", "Begin");
            var result = GetFontElement();
            bool isItalic = false;
            if (result != null)
            {
                isItalic = result.Italic;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsItalic", "Finish");
            return isItalic;
        }

        /// <summary>
        /// Regular means neither bold nor italic. Both flags stay false when no font matches, so a
        /// run with an unknown font ID reports Regular as true.
        /// </summary>
        private bool IsRegular()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsRegular", "Begin");
            var result = GetFontElement();
            bool isBold = false;
            bool isItalic = false;
            if (result != null)
            {
                isBold = result.Bold;
                isItalic = result.Italic;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "IsRegular", "Finish");
            return !isBold && !isItalic;
        }

        [Category("")]
        [ReadOnly(true)]
        [SortIndex(4)]
        public string FontColor
        {
            get
            {
                return GetFontColor();
            }
        }

        /// <summary>
        /// Passes the matched font's stored colour string through ColorName; returns "" when no
        /// font matches.
        /// </summary>
        private string GetFontColor()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontColor", "Begin");
            var result = GetFontElement();
            var fontColor = string.Empty;
            if (result != null)
            {
                fontColor = ColorName(result.Color);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "GetFontColor", "Finish");
            return fontColor;
        }

        /// <summary>
        /// Chooses a branch by the first colour-space tag found, tested in the order DeviceRGB,
        /// DeviceCMYK, ICCBased, DeviceGray. The tag is removed and the rest is split on commas
        /// with empty pieces dropped. Each converted result is "#" plus the upper-cased Color.Name,
        /// which for a colour built by FromArgb is the eight-digit ARGB hex with alpha FF. A string
        /// with no known tag is returned unchanged.
        /// </summary>
        public static string ColorName(string fontcolor)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "ColorName", "Begin");
            string ColorValue;
            char[] delimiterChars = { ',' };
            var tempColor = fontcolor;

            //DeviceRGB
            if (fontcolor.Contains("DeviceRGB"))
            {
                var colorValue = fontcolor.Replace("DeviceRGB", string.Empty);
                var arrItems = colorValue.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                // Exactly three components are required; any other count returns the input
                // unchanged. Components 1, 0 and 0.5 give bytes 255, 0 and 128 and the result
                // "#FFFF0080".
                if (arrItems.Length == 3)
                {
                    var arrbyte = new List<byte>();
                    foreach (var item in arrItems.ToList())
                    {
                        var number = double.Parse(item, System.Globalization.NumberFormatInfo.InvariantInfo);
                        // Values up to 1 are read as fractions and scaled to 0-255, so 1 gives 255.
                        // For example 0.5 becomes 128, because Convert.ToByte rounds to even.
                        // Values above 1 are taken as byte values.
                        if ((number <= 1))
                        {
                            arrbyte.Add(Convert.ToByte(number * 255));
                        }
                        else
                        {
                            // Values above 255 here, or negative values in the branch above, fall
                            // outside the byte range, and Convert.ToByte throws OverflowException.
                            arrbyte.Add(Convert.ToByte(number));
                        }
                    };
                    var actualColor = Color.FromArgb(arrbyte[0], arrbyte[1], arrbyte[2]);
                    ColorValue = string.Format("#{0}", actualColor.Name.ToUpper());
                }
               else { ColorValue = tempColor; }
                

            }

            //DeviceCMYK
            else if (fontcolor.Contains("DeviceCMYK"))
            {
                var colorValue = fontcolor;
                colorValue = colorValue.Replace("DeviceCMYK", string.Empty);
                // Missing components are padded with "0" up to four, so a single cyan value 1
                // yields C=1 and M=Y=K=0. Entries past the fourth are ignored.
                var arrItems = colorValue.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).ToList();

                //Checks if array has atleast four values
                if (arrItems.Count < 4)
                {
                    var i = 0;
                    while (arrItems.Count < 4)
                    {
                        arrItems.Add("0");
                        i++;
                    }
                }
                // Components 0, 0, 0 and 0.5 give 255 × 0.5 = 127.5 per channel, rounded to even
                // as 128, so the result is "#FF808080".
                var cmyktoRgb = CMYKtoRGB(double.Parse(arrItems[0], System.Globalization.NumberFormatInfo.InvariantInfo), double.Parse(arrItems[1], System.Globalization.NumberFormatInfo.InvariantInfo), double.Parse(arrItems[2], System.Globalization.NumberFormatInfo.InvariantInfo), double.Parse(arrItems[3], System.Globalization.NumberFormatInfo.InvariantInfo));
                ColorValue = cmyktoRgb.Name;
                ColorValue = string.Format("#{0}", ColorValue.ToUpper());
            }

            //ICCBased
            else if (fontcolor.Contains("ICCBased"))
            {
                var baseColorValueExceeded = false;
                var colorValue = fontcolor.Replace("ICCBased", string.Empty);
                var arrItems = colorValue.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries).ToList();
                // Fewer than three components are padded by repeating the first one, or "0" when
                // there is none. A single 0.2 is therefore treated as 0.2, 0.2, 0.2.
                if (arrItems.Count < 3)
                {
                    var tmp = arrItems.FirstOrDefault();
                    tmp = tmp ?? "0";
                    var i = 0;
                    while (arrItems.Count < 3)
                    {
                        arrItems.Add(tmp);
                        i++;
                    }
                }

                // If any component lies outside 0-1, the whole set is read with the second scheme
                // below instead of as fractions.
                for (var i = 0; i < arrItems.Count; i++)
                {
                    var number = double.Parse(arrItems[i], System.Globalization.NumberFormatInfo.InvariantInfo);
                    if ((number > 1 || number < 0))
                    {
                        baseColorValueExceeded = true;
                    }
                }

                var arrbyte = new List<byte>();
                if (!baseColorValueExceeded)
                {
                    // In-range values are each scaled by 255. With more than three entries all of
                    // them are converted, but only the first three bytes are used below.
                    arrItems.ForEach((v) => arrbyte.Add(Convert.ToByte(double.Parse(v, System.Globalization.NumberFormatInfo.InvariantInfo) * 255)));
                }
                else
                {
                    // Out-of-range sets scale the first value by 2.55 and shift the other two by
                    // 128. For example 60, -10 and 20 give 153, 118 and 148, which is "#FF997694".
                    // A first value above 100, or a shifted value outside 0-255, makes
                    // Convert.ToByte throw OverflowException.
                    arrbyte.Add(Convert.ToByte(double.Parse(arrItems[0], System.Globalization.NumberFormatInfo.InvariantInfo) * 2.55));
                    arrbyte.Add(Convert.ToByte(double.Parse(arrItems[1], System.Globalization.NumberFormatInfo.InvariantInfo) + 128));
                    arrbyte.Add(Convert.ToByte(double.Parse(arrItems[2], System.Globalization.NumberFormatInfo.InvariantInfo) + 128));
                }
                var actualColor = Color.FromArgb(arrbyte[0], arrbyte[1], arrbyte[2]);
                ColorValue = string.Format("#{0}", actualColor.Name.ToUpper());
            }

            //DeviceGray

            else if (fontcolor.Contains("DeviceGray"))
            {
                var colorValue = fontcolor.Replace("DeviceGray", string.Empty);
                var arrItems = colorValue.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                // The one gray level (0-1) is scaled to 0-255 for all three channels, so 0.5
                // gives "#FF808080". Any other count returns the input string unchanged.
                if (arrItems.Length == 1)
                {
                    var gray = Convert.ToByte(double.Parse(arrItems[0], System.Globalization.NumberFormatInfo.InvariantInfo) * 255);
                    ColorValue = string.Format("#{0}", Color.FromArgb(gray, gray, gray).Name.ToUpper());
                }
                else { ColorValue = tempColor; }
            }
            else
            {
                ColorValue = tempColor;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "ColorName", "Finish");
            return ColorValue;
        }

        /// <summary>
        /// Each component above 1 is divided by 10 until it is at most 1. So 50 becomes 0.5 and 100
        /// becomes 1, but 5 also becomes 0.5. Each channel is then 255 × (1 − colour) × (1 − k),
        /// rounded by Convert.ToInt32 to the nearest integer with ties to even.
        /// </summary>
        public static Color CMYKtoRGB(double c, double m, double y, double k)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "CMYKtoRGB", "Begin");
            while (c > 1)
            {
                c /= 10;
            }

            while (m > 1)
            {
                m /= 10;
            }

            while (y > 1)
            {
                y /= 10;
            }

            while (k > 1)
            {
                k /= 10;
            }

            var r = Convert.ToInt32((255) * (1 - c) * (1 - k));
            var g = Convert.ToInt32((255) * (1 - m) * (1 - k));
            var b = Convert.ToInt32((255) * (1 - y) * (1 - k));
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "CMYKtoRGB", "Finish");
            return Color.FromArgb(r, g, b);
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Returns null unless the index lies strictly inside the text and the run is splittable,
        /// so neither part is ever empty. Otherwise two new model runs copy the font ID, optional
        /// flag, page number and render mode from this run, plus the encoding-issue flag and text
        /// orientation from the model. For example, "Hello" split at 2 gives "He" with 2 chars and
        /// "llo" with 3. This run itself is left unchanged.
        /// </summary>
        public List<TextRunElement> Split(int index)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "Split", "Begin");
            List<TextRunElement> result = null;
            if (index > 0 && index < Text.Length && Splittable)
            {
                result = new List<TextRunElement>();

                var modelTextrun1 = Create();
                modelTextrun1.SetSplittable(true);
                modelTextrun1.SetFontID(this.FontID);
                modelTextrun1.SetOptional(Optional);
                modelTextrun1.SetPageNumber(PageNumber);
                modelTextrun1.SetRenderMode(RenderMode);
                modelTextrun1.SetText(Text.Substring(0, index));
                if (_modelElement != null)
                {
                    modelTextrun1.SetHasUnicodeEncodingIssues(_modelElement.HasUnicodeEncodingIssues());
                    modelTextrun1.SetNumOfChars(index);
                    modelTextrun1.SetTextOrientation(_modelElement.GetTextOrientation());
                }

                // Each part is wrapped through CreateBasicElement under this run's parent. The
                // as-cast yields null if that factory returns another element type.
                var textrun1 = TextRunElement.CreateBasicElement(modelTextrun1, Parent) as TextRunElement;
                result.Add(textrun1);

                var modelTextrun2 = Create();
                modelTextrun2.SetSplittable(true);
                modelTextrun2.SetFontID(FontID);
                modelTextrun2.SetOptional(Optional);
                modelTextrun2.SetPageNumber(PageNumber);
                modelTextrun2.SetRenderMode(RenderMode);
                modelTextrun2.SetText(Text.Substring(index));
                if (_modelElement != null)
                {
                    modelTextrun2.SetHasUnicodeEncodingIssues(_modelElement.HasUnicodeEncodingIssues());
                    modelTextrun2.SetNumOfChars(Text.Length - index);
                    modelTextrun2.SetTextOrientation(_modelElement.GetTextOrientation());
                }
                var textrun2 = TextRunElement.CreateBasicElement(modelTextrun2, Parent) as TextRunElement;
                result.Add(textrun2);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "Split", "Finish");
            return result;
        }

        /// <summary>
        /// Returns null when no document is current; otherwise asks the document's model to create
        /// a new text-run element.
        /// </summary>
        internal static ITextRun Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "Create", "Begin");
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "Create", "Finish");
                return null;
            }
            var doc = DocumentFactory.GetDocument();
            var result = doc.ModelDocument.GetModel().Create(ElementType.TextRun, true) as ITextRun;
            ActionLogger.GetInstance.Log("Infrastructure", "TextRunElement", "Create", "Finish");
            return result;
        }
        #endregion
    }
}
