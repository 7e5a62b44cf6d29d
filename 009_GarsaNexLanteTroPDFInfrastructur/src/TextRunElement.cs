/*
 * Exposes a text run from the document model: its text, font ID and render mode are read through
 * ITextRun, and font details are looked up in the current document's font list. Each font property
 * calls GetFontElement, which searches DocumentFactory.GetDocument().Fonts for the entry whose ID
 * equals the run's font ID. Every read therefore does a fresh search and falls back to an empty
 * string or false when no font matches. ColorName turns a color-space description into a hex ARGB
 * string, and Create makes a new text run model element in the current document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.ComponentModel;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
	public class TextRunElement : BasicElement
	{
		/// <summary>
		/// Null when the model element is not an ITextRun; the getters then return their defaults.
		/// </summary>
		ITextRun _modelElement;
		#region Constructors
		public TextRunElement(IModelElement modelElement, PDFElement parent)
			: base(modelElement, parent)
		{
			_modelElement = modelElement as ITextRun;
		}
		#endregion

		[Browsable(false)]
		public override BasicElementType Type
		{
			get
			{
				return BasicElementType.Textrun;
			}
		}

		[Browsable(false)]
		public string Text
		{
			get
			{
				string returnVal = string.Empty;
				if (_modelElement != null)
				{
					// Returns an empty string when there is no text run model.
					returnVal = _modelElement.GetText();
				}
				return returnVal;
			}
			private set
			{
				// The private setters here write to the model only when the value changes and a
				// model exists, then raise a change notification.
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
				// Returns -1 when there is no text run model; RenderMode below does the same.
				int returnVal = -1;
				if (_modelElement != null)
				{
					returnVal = _modelElement.GetFontID();
				}
				return returnVal;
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
				int returnVal = -1;
				if (_modelElement != null)
				{
					returnVal = _modelElement.GetRenderMode();
				}
				return returnVal;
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
				return (_modelElement != null) ? _modelElement.IsSplittable() : false;
			}
		}

		[Category("")]
		[SortIndex(1)]
		[ReadOnly(true)]
		public string FontName
		{
			get
			{
				return GetFontType();
			}
		}
		private string GetFontType()
		{
			FontElement fontElement = GetFontElement();
			string returnVal = string.Empty;
			if (fontElement != null)
			{
				returnVal = fontElement.Name;
				// Everything up to and including the first '+' is dropped, then the name is cut at
				// the first '-' and the first ','. For example, "XYZABC+Times-Bold" becomes
				// "Times".
				if (returnVal.Contains('+'))
				{
					returnVal = returnVal.Substring(returnVal.IndexOf('+') + 1);
				}
				if (returnVal.Contains('-'))
				{
					returnVal = returnVal.Substring(0, returnVal.IndexOf('-'));
				}
				if (returnVal.Contains(','))
				{
					returnVal = returnVal.Substring(0, returnVal.IndexOf(','));
				}
			}
			return returnVal;
		}

		private FontElement GetFontElement()
		{
			List<FontElement> fontElements = DocumentFactory.GetDocument().Fonts.ToList();
			FontElement fontElement = null;
			if (fontElements != null && fontElements.Count > 0)
			{
				// Matches on the font ID read from the model and gives null when no font has that
				// ID or the list is empty.
				fontElement = fontElements.FirstOrDefault(t => t.ID == this._modelElement.GetFontID());
			}
			return fontElement;
		}

		[Category("")]
		[SortIndex(2)]
		[ReadOnly(true)]
		public string FontSubType
		{
			get
			{
				return GetFontSubType();
			}
		}
		private string GetFontSubType()
		{
			FontElement fontElement = GetFontElement();
			string returnVal = string.Empty;
			if (fontElement != null)
			{
				returnVal = fontElement.FontSubtype;
			}
			return returnVal;
		}

		[Category("")]
		[SortIndex(3)]
		[ReadOnly(true)]
		public string FontSize
		{
			get
			{
				return GetFontSize();
			}
		}
		private string GetFontSize()
		{
			FontElement fontElement = GetFontElement();
			string returnVal = string.Empty;
			if (fontElement != null)
			{
				returnVal = fontElement.Size.ToString();
			}
			return returnVal;
		}
		[Category("")]
		[SortIndex(6)]
		public bool Bold
		{
			get
			{
				return IsBold();
			}
			set
			{
			}
		}
		[Category("")]
		[SortIndex(7)]
		public bool Italic
		{
			get
			{
				return IsItalic();
			}
			set
			{
			}
		}

		[Category("")]
		[SortIndex(5)]
		public bool Regular
		{
			get
			{
				return IsRegular();
			}
			set
			{
			}
		}
		private bool IsBold()
		{
			FontElement fontElement = GetFontElement();
			bool returnVal = false;
			if (fontElement != null)
			{
				returnVal = fontElement.Bold;
			}
			return returnVal;
		}
		private bool IsItalic()
		{
			FontElement fontElement = GetFontElement();
			bool returnVal = false;
			if (fontElement != null)
			{
				returnVal = fontElement.Italic;
			}
			return returnVal;
		}
		private bool IsRegular()
		{
			FontElement fontElement = GetFontElement();
			bool isBold = false;
			bool isItalic = false;
			if (fontElement != null)
			{
				isBold = fontElement.Bold;
				isItalic = fontElement.Italic;
			}

			// A run with no matching font counts as regular, since both flags stay false.
			return !isBold && !isItalic;
		}


		[Category("")]
		[SortIndex(4)]
		[ReadOnly(true)]
		public string FontColor
		{
			get
			{
				return GetFontColor();
			}
		}

		private string GetFontColor()
		{
			FontElement fontElement = GetFontElement();
			string returnVal = string.Empty;
			if (fontElement != null)
			{
				returnVal = ColorName(fontElement.Color);
			}
			return returnVal;
		}


		public static string ColorName(string fontcolor)
		{
			// Strings that name none of the four color spaces come back unchanged.
			string colorname = fontcolor;
			char[] spliter = new char[] { ',' };
			if (fontcolor.Contains("DeviceRGB"))
			{
				string[] RGB = fontcolor.Replace("DeviceRGB", String.Empty).Split(spliter, StringSplitOptions.RemoveEmptyEntries);
				if (RGB.Length == 3)
				{
					List<byte> arrbyte = new List<byte>();
					RGB.ToList().ForEach(v =>
					{
						// Each component is scaled by 255 and rounded to a byte by Convert.ToByte;
						// 0.5 gives 127.5, which rounds to even, 128. Values outside 0 to 1 make
						// Convert.ToByte throw.
						arrbyte.Add(Convert.ToByte(double.Parse(v, System.Globalization.NumberFormatInfo.InvariantInfo) * 255));
					});

					System.Drawing.Color rgbVal = System.Drawing.Color.FromArgb(arrbyte[0], arrbyte[1], arrbyte[2]);
					// Color.Name of a color built by FromArgb is its eight hex ARGB digits, so
					// components 1, 0, 0 give "#FFFF0000".
					colorname = string.Format("#{0}",rgbVal.Name.ToUpper());
				}
			}
			else if (fontcolor.Contains("DeviceCMYK"))
			{
				List<string> CMYK = fontcolor.Replace("DeviceCMYK", String.Empty).Split(spliter, StringSplitOptions.RemoveEmptyEntries).ToList();
				// Missing components are padded with 0, so a single component 0.2 is read as C=0.2
				// with M, Y and K of 0.
				if (CMYK.Count < 4)
				{
					while (CMYK.Count < 4)
					{
						CMYK.Add("0");
					}

				}
				List<double> cmykValues = new List<double>();
				CMYK.ForEach(v =>
				{
					cmykValues.Add(double.Parse(v, System.Globalization.NumberFormatInfo.InvariantInfo));
				});
				System.Drawing.Color rgbVal = CMYKtoRGB(cmykValues[0], cmykValues[1], cmykValues[2], cmykValues[3]);
				colorname = rgbVal.Name;
				colorname = string.Format("#{0}", colorname.ToUpper());
			}
			else if (fontcolor.Contains("ICCBased"))
			{
				List<string> ICCBased = fontcolor.Replace("ICCBased", String.Empty).Split(spliter, StringSplitOptions.RemoveEmptyEntries).ToList();
				// Fewer than three components are padded by repeating the first, so a single 0.5
				// becomes a mid gray (#FF808080). An empty list pads with "0". Only the first
				// three values form the color.
				if (ICCBased.Count < 3)
				{
					var firstColorNum = ICCBased.FirstOrDefault() ?? "0";
					while (ICCBased.Count < 3)
					{
						ICCBased.Add(firstColorNum);
					}
				}
				List<byte> arrbyte = new List<byte>();
				ICCBased.ForEach(v =>
				{
					arrbyte.Add(Convert.ToByte(double.Parse(v, System.Globalization.NumberFormatInfo.InvariantInfo) * 255));
				});
				System.Drawing.Color rgbVal = System.Drawing.Color.FromArgb(arrbyte[0], arrbyte[1], arrbyte[2]);
				colorname = string.Format("#{0}", rgbVal.Name.ToUpper());
			}
			else if (fontcolor.Contains("DeviceGray"))
			{
				// A gray value of 1 gives white. Every other gray value keeps the raw
				// string.
				string grayPart = fontcolor.Replace("DeviceGray", String.Empty).Split(spliter, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
				double grayVal;
				if (double.TryParse(grayPart, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out grayVal) && grayVal == 1)
				{
					colorname = "#FFFFFFFF";
				}
			}
			return colorname;
		}

		public static System.Drawing.Color CMYKtoRGB(double c, double m, double y, double k)
		{
			// Each channel is (1 - ink) * (1 - k) * 255, rounded by Convert.ToInt32. For C=M=Y=0
			// and K=0.5 each channel is 127.5, which rounds to 128.
			var r = Convert.ToInt32((1 - c) * (1 - k) * 255);
			var g = Convert.ToInt32((1 - m) * (1 - k) * 255);
			var b = Convert.ToInt32((1 - y) * (1 - k) * 255);
			return System.Drawing.Color.FromArgb(r, g, b);
		}
		internal static ITextRun Create()
		{
			// Returns null when no document is loaded. Otherwise it asks the document's model to
			// create an element of type TR and casts it to ITextRun.
			if (DocumentFactory.GetDocument() == null)
			{
				return null;
			}
			return (ITextRun)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.TR, true);
		}
	}
}
