/*
 * Holds a font descriptor as a set of named attributes on a ModelElement, with typed get/set pairs
 * that convert between the stored text and string, int? or double? values. Init creates every
 * attribute with an empty string. The numeric getters treat a missing or empty entry as null and
 * parse anything else with XmlConvert. The double setters write invariant-culture G17 text, so
 * ordinary finite values read back as the same double. A second constructor fills only the
 * character set, type, font name and family from an XML snippet, leaving every other attribute
 * untouched.
 */
using CyviDor.Model.Impl.Common;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace CyviDor.Model.Impl.Xml
{
    public class FontDescriptor : ModelElement, IFontDescriptor
    {
		/// <summary>
		/// Attribute names used as keys into Attributes; Init, the getters and the setters must use
		/// the same constant for a given field.
		/// </summary>
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.FontDescriptor);
		public static readonly string CharSetAttributeName = "charSet";
		public static readonly string TypeAttributeName = "type";
		public static readonly string FontNameAttributeName = "fontName";
		public static readonly string FontFamilyAttributeName = "fontFamily";
		public static readonly string FontStretchAttributeName = "fontStretch";
		public static readonly string FontWeightAttributeName = "fontWeight";
		public static readonly string FlagsAttributeName = "flags";
		public static readonly string FontBBoxAttributeName = "fontBBox";
		public static readonly string ItalicAngleAttributeName = "italicAngle";
		public static readonly string AscentAttributeName = "ascent";
		public static readonly string DescentAttributeName = "descent";
		public static readonly string LeadingAttributeName = "leading";
		public static readonly string CapHeightAttributeName = "capHeight";
		public static readonly string XHeightAttributeName = "xHeight";
		public static readonly string StemVAttributeName = "stemV";
		public static readonly string StemHAttributeName = "stemH";
		public static readonly string AvgWidthAttributeName = "avgWidth";
		public static readonly string MaxWidthAttributeName = "maxWidth";
		public static readonly string MissingWidthAttributeName = "missingWidth";
		public static readonly string FontFileAttributeName = "fontFile";
		public static readonly string FontFile2AttributeName = "fontFile2";
		public static readonly string FontFile3AttributeName = "fontFile3";

        public FontDescriptor(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "FontDescriptor", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "FontDescriptor", "Finish");
        }
		

		/// <summary>
		/// Parses fontDescriptor as an XML document and copies four attributes of its root element;
		/// the root's name is not checked. Malformed text makes XDocument.Parse throw XmlException,
		/// and a root lacking any of the four attributes makes .Value throw NullReferenceException
		/// on the null XAttribute. Example: &lt;fd charSet="A" type="T" fontName="N"
		/// fontFamily="F"/&gt; yields those four values.
		/// </summary>
		public FontDescriptor(string fontDescriptor, IInternalModel model)
            : base(ModelElementTypeName, model)
        {
			XElement fontDescriptorElement = XDocument.Parse(fontDescriptor).Root;
			// SetCharSet writes through the existing attribute entry, while the next three calls
			// go through SetAttribute.
			SetCharSet(fontDescriptorElement.Attribute(CharSetAttributeName).Value);
			SetType(fontDescriptorElement.Attribute(TypeAttributeName).Value);
			SetFontName(fontDescriptorElement.Attribute(FontNameAttributeName).Value);
			SetFontFamily(fontDescriptorElement.Attribute(FontFamilyAttributeName).Value);
        }
        /// <summary>
        /// Initializes this element to its default values
        /// </summary>
        override protected void Init(IInternalModel model)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "Init", "Begin");
			base.Init(model);
			// Every attribute starts as an empty string, which the numeric getters report as null
			// and the string getters return as empty.
			SetAttribute(CharSetAttributeName, string.Empty);
			SetAttribute(TypeAttributeName, string.Empty);
			SetAttribute(FontNameAttributeName, string.Empty);
			SetAttribute(FontFamilyAttributeName, string.Empty);
			SetAttribute(FontStretchAttributeName, string.Empty);
			SetAttribute(FontWeightAttributeName, string.Empty);
			SetAttribute(FontStretchAttributeName, string.Empty);
			SetAttribute(FlagsAttributeName, string.Empty);
			SetAttribute(FontBBoxAttributeName, string.Empty);
			SetAttribute(ItalicAngleAttributeName, string.Empty);
			SetAttribute(FontBBoxAttributeName, string.Empty);
			SetAttribute(AscentAttributeName, string.Empty);
			SetAttribute(DescentAttributeName, string.Empty);
			SetAttribute(LeadingAttributeName, string.Empty);
			SetAttribute(CapHeightAttributeName, string.Empty);
			SetAttribute(XHeightAttributeName, string.Empty);
			SetAttribute(StemVAttributeName, string.Empty);
			SetAttribute(StemHAttributeName, string.Empty);
			SetAttribute(AvgWidthAttributeName, string.Empty);
			SetAttribute(MaxWidthAttributeName, string.Empty);
			SetAttribute(MissingWidthAttributeName, string.Empty);
			SetAttribute(FontFileAttributeName, string.Empty);
			SetAttribute(FontFile2AttributeName, string.Empty);
			SetAttribute(FontFile3AttributeName, string.Empty);
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "Init", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
			// Returns the fixed ElementType.FontDescriptor, matching the type name passed to the
			// base constructor through ModelElementTypeName.
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetElementType", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetElementType", "Finish");
			return ElementType.FontDescriptor;
        }

        public string GetCharSet()
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetCharSet", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "GetCharSet", "Finish");
			// Indexes the entry without a null check, unlike most getters here, so it depends on
			// the entry already existing.
			return Attributes[CharSetAttributeName].Value;
        }

        public void SetCharSet(string charSet)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "SetCharSet", "Begin");
			Attributes[CharSetAttributeName].Value = charSet;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FontDescriptor", "SetCharSet", "Finish");
        }

        /// <summary>
        /// Implemented explicitly because a public GetType would hide Object.GetType; callers must
        /// hold an IFontDescriptor reference to reach it.
        /// </summary>
        string IFontDescriptor.GetType()
        {
            return Attributes[TypeAttributeName] == null ? null : Attributes[TypeAttributeName].Value;
        }

        public void SetType(string type)
        {
            SetAttribute(TypeAttributeName, type);
        }

        public string GetFontName()
        {
            // Returns null only when no entry exists; an entry holding an empty string, as after
            // Init, comes back as an empty string.
            return Attributes[FontNameAttributeName] == null ? null : Attributes[FontNameAttributeName].Value;
        }

        public void SetFontName(string fontName)
        {
            SetAttribute(FontNameAttributeName, fontName);
        }

        public string GetFontFamily()
        {
            return Attributes[FontFamilyAttributeName] == null ? null : Attributes[FontFamilyAttributeName].Value;
        }

        public void SetFontFamily(string fontFamily)
        {
            SetAttribute(FontFamilyAttributeName, fontFamily);
        }

        public string GetFontStretch()
        {
            // Font stretch is kept as text and not parsed, so whatever was passed to
            // SetFontStretch is returned as given.
            return Attributes[FontStretchAttributeName] == null ? null : Attributes[FontStretchAttributeName].Value;
        }

        public void SetFontStretch(string fontStretch)
        {
            SetAttribute(FontStretchAttributeName, fontStretch);
        }

		/// <summary>
		/// The stored text is parsed with XmlConvert, which is culture-independent; an empty
		/// string, such as the Init default, is reported as null.
		/// </summary>
		public int? GetFontWeight()
        {
            // Example: stored "400" gives 400; non-empty text that is not an integer makes
            // XmlConvert.ToInt32 throw FormatException.
            return Attributes[FontWeightAttributeName] == null || string.IsNullOrEmpty(Attributes[FontWeightAttributeName].Value) ?
				(int?)null : XmlConvert.ToInt32(Attributes[FontWeightAttributeName].Value);
        }

		public void SetFontWeight(int? fontWeight)
        {
			// A null weight is ignored, so any earlier value is kept; otherwise the value is
			// written as its decimal text, e.g. 700 becomes "700".
			if (fontWeight != null && fontWeight.HasValue)
				SetAttribute(FontWeightAttributeName, fontWeight.ToString());
        }

		public int? GetFlags()
        {
			// Same conversion as GetFontWeight: a missing or empty entry gives null, anything else
			// goes through XmlConvert.ToInt32.
			return Attributes[FlagsAttributeName] == null || string.IsNullOrEmpty(Attributes[FlagsAttributeName].Value) ?
				(int?)null : XmlConvert.ToInt32(Attributes[FlagsAttributeName].Value); 
        }

        public void SetFlags(int flags)
        {
            // Takes a non-nullable int, so unlike the double setters this one has no way to clear
            // flags; e.g. 34 is stored as "34".
            SetAttribute(FlagsAttributeName, flags.ToString());
        }

        public string GetFontBBox()
        {
            // The bounding box is stored and returned as one opaque string; it is not split into
            // numbers here.
            return Attributes[FontBBoxAttributeName] == null ? null : Attributes[FontBBoxAttributeName].Value;
        }

        public void SetFontBBox(string fontBBox)
        {
            SetAttribute(FontBBoxAttributeName, fontBBox);
        }

        /// <summary>
        /// Returns null when the attribute is missing or holds null or an empty string.
        /// </summary>
        public double? GetItalicAngle()
        {
            return Attributes[ItalicAngleAttributeName] == null || string.IsNullOrEmpty(Attributes[ItalicAngleAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[ItalicAngleAttributeName].Value);
        }

        public void SetItalicAngle(double? italicAngle)
        {
            // Null leaves the stored angle unchanged. G17 keeps enough digits for the text to
            // parse back to the same double, e.g. 0.1 is written as 0.10000000000000001.
            if (italicAngle != null && italicAngle.HasValue)
                SetAttribute(ItalicAngleAttributeName, italicAngle.Value.ToString("G17", CultureInfo.InvariantCulture));
        }

        public double? GetAscent()
        {
            return Attributes[AscentAttributeName] == null || string.IsNullOrEmpty(Attributes[AscentAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[AscentAttributeName].Value);
        }

        public void SetAscent(double? ascent)
        {
            // As with the italic angle, a null ascent is ignored rather than stored.
            if (ascent != null && ascent.HasValue)
                SetAttribute(AscentAttributeName, ascent.Value.ToString("G17", CultureInfo.InvariantCulture));
        }

        public double? GetDescent()
        {
            return Attributes[DescentAttributeName] == null || string.IsNullOrEmpty(Attributes[DescentAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[DescentAttributeName].Value);
        }

        public void SetDescent(double? descent)
        {
            // Unlike SetAscent and SetItalicAngle, a null descent is not ignored: null is passed
            // on to SetAttribute as the new value.
            SetAttribute(DescentAttributeName, descent != null && descent.HasValue ?
                descent.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetLeading()
        {
            return Attributes[LeadingAttributeName] == null || string.IsNullOrEmpty(Attributes[LeadingAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[LeadingAttributeName].Value);
        }

        public void SetLeading(double? leading)
        {
            // Same null handling as SetDescent: the setters from here through SetMissingWidth pass
            // null on instead of skipping it.
            SetAttribute(LeadingAttributeName, leading != null && leading.HasValue ?
                leading.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetCapHeight()
        {
            return Attributes[CapHeightAttributeName] == null || string.IsNullOrEmpty(Attributes[CapHeightAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[CapHeightAttributeName].Value);
        }

        public void SetCapHeight(double? capHeight)
        {
            // Example: SetCapHeight(700.0) stores "700", since G17 drops a zero fraction, and
            // GetCapHeight then returns 700.
            SetAttribute(CapHeightAttributeName, capHeight != null && capHeight.HasValue ?
                capHeight.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetXHeight()
        {
            return Attributes[XHeightAttributeName] == null || string.IsNullOrEmpty(Attributes[XHeightAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[XHeightAttributeName].Value);
        }

        public void SetXHeight(double? xHeight)
        {
            SetAttribute(XHeightAttributeName, xHeight != null && xHeight.HasValue ?
                xHeight.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetStemV()
        {
            return Attributes[StemVAttributeName] == null || string.IsNullOrEmpty(Attributes[StemVAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[StemVAttributeName].Value);
        }

        public void SetStemV(double? stemV)
        {
            SetAttribute(StemVAttributeName, stemV != null && stemV.HasValue ?
                stemV.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetStemH()
        {
            return Attributes[StemHAttributeName] == null || string.IsNullOrEmpty(Attributes[StemHAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[StemHAttributeName].Value);
        }

        public void SetStemH(double? stemH)
        {
            SetAttribute(StemHAttributeName, stemH != null && stemH.HasValue ?
                stemH.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetAvgWidth()
        {
            return Attributes[AvgWidthAttributeName] == null || string.IsNullOrEmpty(Attributes[AvgWidthAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[AvgWidthAttributeName].Value);
        }

        public void SetAvgWidth(double? avgWidth)
        {
            // Negative and fractional widths pass through unchecked; neither the setter nor the
            // getter enforces a range.
            SetAttribute(AvgWidthAttributeName, avgWidth != null && avgWidth.HasValue ?
                avgWidth.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetMaxWidth()
        {
            return Attributes[MaxWidthAttributeName] == null || string.IsNullOrEmpty(Attributes[MaxWidthAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[MaxWidthAttributeName].Value);
        }

        public void SetMaxWidth(double? maxWidth)
        {
            SetAttribute(MaxWidthAttributeName, maxWidth != null && maxWidth.HasValue ?
                maxWidth.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public double? GetMissingWidth()
        {
            return Attributes[MissingWidthAttributeName] == null || string.IsNullOrEmpty(Attributes[MissingWidthAttributeName].Value) ?
                (double?)null : XmlConvert.ToDouble(Attributes[MissingWidthAttributeName].Value);
        }

        public void SetMissingWidth(double? missingWidth)
        {
            // If SetAttribute with null leaves a null, empty or absent entry, GetMissingWidth
            // reads each of these back as null.
            SetAttribute(MissingWidthAttributeName, missingWidth != null && missingWidth.HasValue ?
                missingWidth.Value.ToString("G17", CultureInfo.InvariantCulture) : null);
        }

        public string GetFontFile()
        {
            // The three font-file entries are plain strings with no conversion; Init gives each
            // one an empty value.
            return Attributes[FontFileAttributeName] == null ? null : Attributes[FontFileAttributeName].Value;
        }

        public void SetFontFile(string fontFile)
        {
            SetAttribute(FontFileAttributeName, fontFile);
        }

        public string GetFontFile2()
        {
            return Attributes[FontFile2AttributeName] == null ? null : Attributes[FontFile2AttributeName].Value;
        }

        public void SetFontFile2(string fontFile2)
        {
            SetAttribute(FontFile2AttributeName, fontFile2);
        }

        public string GetFontFile3()
        {
            return Attributes[FontFile3AttributeName] == null ? null : Attributes[FontFile3AttributeName].Value;
        }

        public void SetFontFile3(string fontFile3)
        {
            SetAttribute(FontFile3AttributeName, fontFile3);
        }
    }
}
