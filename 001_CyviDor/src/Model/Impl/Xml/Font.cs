using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using System.Web;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>Model implementation of a font</summary>
    public class Font : ModelElement, IFont
    {
        /// <summary>Model element type name</summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Font);

        public static readonly string NameAttributeName = "name";
        public static readonly string SizeAttributeName = "size";
        public static readonly string TextSizeAttributeName = "textSize";
        public static readonly string SizeFloatAttributeName = "sizeFloat";
        public static readonly string TextSizeFloatAttributeName = "textSizeFloat";
        public static readonly string ScaledSizeAttributeName = "scaledSize";
        public static readonly string EncodingAttributeName = "encoding";
        public static readonly string BoldAttributeName = "bold";
        public static readonly string ItalicAttributeName = "italic";
        public static readonly string ColorAttributeName = "color";
        public static readonly string SmallCapsAttributeName = "smallCaps";
        public static readonly string AllCapsAttributeName = "allCaps";
        public static readonly string IsEmbeddedAttributeName = "isEmbedded";
        public static readonly string SubtypeAttributeName = "subtype";
        public static readonly string ToUnicodeAttributeName = "toUnicode";
        public static readonly string IsSymbolicAttributeName = "symbolic";
        public static readonly string EncodingEntryTypeAttributeName = "encodingTypeName";
        public static readonly string EncodingEntryAttributeName = "encodingEntry";
        public static readonly string FontDescriptorAttributeName = "fontDescriptor";
        public static readonly string BaseFontAttributeName = "baseFont";

        /// <summary>Constructor</summary>
        /// <param name="model">Model object constructing this instance</param>
        public Font(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(Font), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(Font), "Finish");
        }

        /// <summary>Constructor for a kind of font, stored under its own element name</summary>
        protected Font(string localName, IInternalModel model)
            : base(localName, model)
        {
        }

        /// <summary>Get base font</summary>
        public string GetBaseFont()
        {
            // Returns an empty string until SetBaseFont has been called, because Init stores an
            // empty value.
            return Attributes[BaseFontAttributeName].Value;
        }

        /// <summary>Set base font</summary>
        public void SetBaseFont(string baseFont)
        {
            SetAttribute(BaseFontAttributeName, baseFont);
        }

        /// <summary>
        /// Returns the type value of an element
        /// </summary>
        /// <returns>type value of an element</returns>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetElementType), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetElementType), "Finish");

            return ElementType.Font;
        }

        /// <summary>Initilize an instance</summary>
        /// <param name="model">Model object constructing this instance</param>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(Init), "Begin");

            // The base initialisation runs first so the attribute collection exists before the
            // font attributes below are added to it.
            base.Init(model);

            // zero-or-one values
            SetAttribute(NameAttributeName, string.Empty);
            // Every attribute starts as an empty string, not absent. String getters therefore
            // return an empty string until set, and boolean getters return false. The numeric
            // getters throw a FormatException until their setter has run, because XmlConvert does
            // not accept an empty string.
            SetAttribute(SizeAttributeName, string.Empty);
            SetAttribute(TextSizeAttributeName, string.Empty);
            SetAttribute(SizeFloatAttributeName, string.Empty);
            SetAttribute(TextSizeFloatAttributeName, string.Empty);
            SetAttribute(ScaledSizeAttributeName, string.Empty);
            SetAttribute(EncodingAttributeName, string.Empty);
            SetAttribute(BoldAttributeName, string.Empty);
            SetAttribute(ItalicAttributeName, string.Empty);
            SetAttribute(ColorAttributeName, string.Empty);
            SetAttribute(SmallCapsAttributeName, string.Empty);
            SetAttribute(AllCapsAttributeName, string.Empty);
            SetAttribute(IsEmbeddedAttributeName, string.Empty);
            SetAttribute(SubtypeAttributeName, string.Empty);
            SetAttribute(ToUnicodeAttributeName, string.Empty);
            SetAttribute(IsSymbolicAttributeName, string.Empty);
            SetAttribute(EncodingEntryTypeAttributeName, string.Empty);
            SetAttribute(EncodingEntryAttributeName, string.Empty);
            SetAttribute(FontDescriptorAttributeName, string.Empty);
            SetAttribute(BaseFontAttributeName, string.Empty);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(Init), "Finish");
        }


        /// <summary>
        /// Returns the font name
        /// </summary>
        /// <returns>the font name</returns>
        public string GetName()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetName), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetName), "Finish");

            // Returns an empty string until SetName has been called.
            return Attributes[NameAttributeName].Value;
        }

        /// <summary>
        /// Sets the font name.
        /// </summary>
        /// <param name="newName">the font name</param>
        public void SetName(string newName)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetName), "Begin");

            Attributes[NameAttributeName].Value = newName;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetName), "Finish");
        }


        /// <summary>
        /// Returns the font rendering size
        /// </summary>
        /// <returns>the font rendering size</returns>
        public int GetSize()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetSize), "Begin");

            // Parsed with XmlConvert, so the stored text must be a plain integer such as "12". The
            // empty value left by Init makes this throw.
            int value = XmlConvert.ToInt32(Attributes[SizeAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetSize), "Finish");

            return value;
        }

        /// <summary>
        /// Sets the font rendering size
        /// </summary>
        /// <param name="newSize">the font rendering size</param>
        public void SetSize(int newSize)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSize), "Begin");

            // Stored as decimal text, for example 12 becomes "12", which GetSize parses back.
            Attributes[SizeAttributeName].Value = newSize.ToString();

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSize), "Finish");
        }


        /// <summary>
        /// Returns the font encoding
        /// </summary>
        /// <returns>the font encoding</returns>
        public string GetEncoding()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetEncoding), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetEncoding), "Finish");

            // This is the plain encoding text. The serialised encoding object is held separately
            // under the encoding entry attribute.
            return Attributes[EncodingAttributeName].Value;
        }

        /// <summary>
        /// Sets the new font encoding
        /// </summary>
        /// <param name="newEncoding">the new font encoding</param>
        public void SetEncoding(string newEncoding)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncoding), "Begin");

            Attributes[EncodingAttributeName].Value = newEncoding;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncoding), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not the font is bold
        /// </summary>
        /// <returns>the boolean value of whether or not the font is bold</returns>
        public bool IsBold()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsBold), "Begin");

            // Only the exact text "1" counts as true. The empty initial value and "0" both read as
            // false, as does any other text.
            bool value = Attributes[BoldAttributeName].Value == "1";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsBold), "Finish");

            return value;
        }

        /// <summary>
        /// Sets whether or not the text is bold
        /// </summary>
        /// <param name="bold">whether or not the text is bold</param>
        public void SetBold(bool bold)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetBold), "Begin");

            // Booleans are stored as "1" or "0" so that the getters' comparison with "1" holds.
            Attributes[BoldAttributeName].Value = bold ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetBold), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not the text is italic
        /// </summary>
        /// <returns>the boolean value of whether or not the text is italic</returns>
        public bool IsItalic()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsItalic), "Begin");

            bool value = Attributes[ItalicAttributeName].Value == "1";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsItalic), "Finish");

            return value;
        }

        /// <summary>
        /// Sets whether or not the text is italic
        /// </summary>
        /// <param name="italic">whether or not the text is italic</param>
        public void SetItalic(bool italic)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetItalic), "Begin");

            Attributes[ItalicAttributeName].Value = italic ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetItalic), "Finish");
        }


        /// <summary>
        /// Returns the color of the text
        /// </summary>
        /// <returns>the color of the text</returns>
        public string GetColor()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetColor), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetColor), "Finish");

            return Attributes[ColorAttributeName].Value;
        }

        /// <summary>
        /// Sets the new color of the text
        /// </summary>
        /// <param name="newColor">the new color of the text</param>
        public void SetColor(string newColor)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetColor), "Begin");

            Attributes[ColorAttributeName].Value = newColor;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetColor), "Finish");
        }


        /// <summary>
        /// Returns the font rendering size in text matrix space
        /// </summary>
        /// <returns>the font rendering size in text matrix space</returns>
        public int GetTextMatrixSize()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetTextMatrixSize), "Begin");

            // Same parsing rule as GetSize, so this throws while the attribute still holds its
            // empty initial value.
            int value = XmlConvert.ToInt32(Attributes[TextSizeAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetTextMatrixSize), "Finish");

            return value;
        }

        /// <summary>
        /// Sets the font rendering size in text matrix space
        /// </summary>
        /// <param name="newSize">the font rendering size in text matrix space</param>
        public void SetTextMatrixSize(int newSize)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetTextMatrixSize), "Begin");

            Attributes[TextSizeAttributeName].Value = newSize.ToString();

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetTextMatrixSize), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not the text is in small caps
        /// </summary>
        /// <returns>the boolean value of whether or not the text is in small caps</returns>
        public bool IsSmallCaps()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsSmallCaps), "Begin");

            bool value = Attributes[SmallCapsAttributeName].Value == "1";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsSmallCaps), "Finish");

            return value;
        }

        /// <summary>
        /// Sets whether or not the text is in small caps
        /// </summary>
        /// <param name="newSmallCaps">the boolean value of whether or not the text is in small caps</param>
        public void SetSmallCaps(bool newSmallCaps)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSmallCaps), "Begin");

            Attributes[SmallCapsAttributeName].Value = newSmallCaps ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSmallCaps), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not the text is in all caps
        /// </summary>
        /// <returns>the boolean value of whether or not the text is in all caps</returns>
        public bool IsAllCaps()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsAllCaps), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsAllCaps), "Finish");

            return Attributes[AllCapsAttributeName].Value == "1";
        }

        /// <summary>
        /// Sets whether or not the text is in all caps
        /// </summary>
        /// <param name="newAllCaps">whether or not the text is in all caps</param>
        public void SetAllCaps(bool newAllCaps)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetAllCaps), "Begin");

            Attributes[AllCapsAttributeName].Value = newAllCaps ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetAllCaps), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not the text font is embedded
        /// </summary>
        /// <returns>the boolean value of whether or not the text font is embedded</returns>
        public bool IsEmbedded()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsEmbedded), "Begin");

            bool value = Attributes[IsEmbeddedAttributeName].Value == "1";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsEmbedded), "Finish");

            return value;
        }

        /// <summary>
        /// Sets whether or not the text font is embedded
        /// </summary>
        /// <param name="newEmbedded">whether or not the text font is embedded</param>
        public void SetEmbedded(bool newEmbedded)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEmbedded), "Begin");

            Attributes[IsEmbeddedAttributeName].Value = newEmbedded ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEmbedded), "Finish");
        }


        /// <summary>
        /// Returns the Subtype of a font
        /// </summary>
        /// <returns>the Subtype of a font</returns>
        public string GetFontSubtype()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetFontSubtype), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetFontSubtype), "Finish");

            return Attributes[SubtypeAttributeName].Value;
        }

        /// <summary>
        /// Sets the new Subtype of a font
        /// </summary>
        /// <param name="subtype">the new Subtype of a font</param>
        public void SetFontSubtype(string subtype)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetFontSubtype), "Begin");

            Attributes[SubtypeAttributeName].Value = subtype;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetFontSubtype), "Finish");
        }


        /// <summary>
        /// Returns the ToUnicode of a font
        /// </summary>
        /// <returns>the ToUnicode of a font</returns>
        public string GetToUnicode()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetToUnicode), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetToUnicode), "Finish");

            return Attributes[ToUnicodeAttributeName].Value;
        }

        /// <summary>
        /// Sets the new ToUnicode of a font
        /// </summary>
        /// <param name="toUnicode">the new ToUnicode of a font</param>
        public void SetToUnicode(string toUnicode)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetToUnicode), "Begin");

            Attributes[ToUnicodeAttributeName].Value = toUnicode;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetToUnicode), "Finish");
        }


        /// <summary>
        /// Returns the boolean value of whether or not this is, or the disposition of a Symbolic font
        /// </summary>
        /// <returns>the boolean value of whether or not this is, or the disposition of a Symbolic font</returns>
        public bool IsSymbolic()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsSymbolic), "Begin");

            bool value = Attributes[IsSymbolicAttributeName].Value == "1";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(IsSymbolic), "Finish");

            return value;
        }

        /// <summary>
        /// Sets whether or not this is, or the disposition of a Symbolic font
        /// </summary>
        /// <param name="newSymbolic">whether or not this is, or the disposition of a Symbolic font</param>
        public void SetSymbolic(bool newSymbolic)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSymbolic), "Begin");

            Attributes[IsSymbolicAttributeName].Value = newSymbolic ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSymbolic), "Finish");
        }


        /// <summary>
        /// Returns the Encoding entry type (Name, Dictionary, or Streame) of a font
        /// </summary>
        public string GetEncodingEntryType()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetEncodingEntryType), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetEncodingEntryType), "Finish");

            // Returns the name that GetEncodingEntry uses to choose the deserialisation class.
            return Attributes[EncodingEntryTypeAttributeName].Value;
        }

        /// <summary>
        /// Sets the Encoding entry type (Name, Dictionary, or Streame) of a font
        /// </summary>
        /// <param name="encoding">the new Encoding entry type (Name, Dictionary, or Streame) of a font</param>
        public void SetEncodingEntryType(string encoding)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncodingEntryType), "Begin");

            Attributes[EncodingEntryTypeAttributeName].Value = encoding;

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncodingEntryType), "Finish");
        }


        /// <summary>
        /// Returns the encoding entry dictionary of a font
        /// </summary>
        /// <returns>the encoding entry dictionary of a font</returns>
        public IEncoding GetEncodingEntry()
        {
            // An empty or whitespace-only value means no encoding entry has been stored, so null
            // is returned instead of attempting to deserialise.
            if (Attributes[EncodingEntryAttributeName] == null ||
                string.IsNullOrWhiteSpace(Attributes[EncodingEntryAttributeName].Value))
                return null;

            XmlSerializer xs;
            // The stored type name picks the concrete class to deserialise into. It must equal the
            // ElementType name of NameEncoding, DictionaryEncoding or StreamEncoding. Any other
            // value, including the empty initial one, makes this method return null even when XML
            // is stored.
            var typeName = GetEncodingEntryType();

            if (typeName == ElementType.NameEncoding.ToString())
                xs = new XmlSerializer(typeof(NameEncoding));
            else if (typeName == ElementType.DictionaryEncoding.ToString())
                xs = new XmlSerializer(typeof(DictionaryEncoding));
            else if (typeName == ElementType.StreamEncoding.ToString())
                xs = new XmlSerializer(typeof(StreamEncoding));
            else return null;

            // The XML text is converted as ASCII, so any character outside that range becomes '?'
            // before parsing.
            byte[] xmlBytes = System.Text.Encoding.ASCII.GetBytes(Attributes[EncodingEntryAttributeName].Value);
            // DTD processing is prohibited and no resolver is set, so stored XML that contains a
            // DOCTYPE makes the reader throw rather than load external content.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var m = new MemoryStream(xmlBytes))
                using (var reader = XmlReader.Create(m, settings))
                    return (IEncoding)xs.Deserialize(reader);
        }

        /// <summary>
        /// Sets the encoding entry dictionary of a font
        /// </summary>
        /// <param name="encoding">the new encoding entry dictionary of a font</param>
        public void SetEncodingEntry(IEncoding encoding)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncodingEntry), "Begin");
            
            // Only the serialised XML is written here. The matching type name must be set
            // separately with SetEncodingEntryType, or GetEncodingEntry returns null.
            Attributes[EncodingEntryAttributeName].Value = ModelUtil.SerializeObject<IEncoding>(encoding);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetEncodingEntry), "Finish");
        }

        /// <summary>
        /// Returns the associated FontDescriptor of a font
        /// </summary>
        /// <returns>the assocaited FontDescriptor of a font</returns>
        public IFontDescriptor GetFontDescriptor()
        {
            // An empty or whitespace-only value means no descriptor is stored, so null is
            // returned.
            if (Attributes[FontDescriptorAttributeName] == null ||
                string.IsNullOrWhiteSpace(Attributes[FontDescriptorAttributeName].Value))
                return null;

            // The stored text is HTML-decoded before deserialising. For example "&lt;" becomes
            // "<", so entity-escaped XML is accepted as well as raw XML.
            var xmlData = HttpUtility.HtmlDecode(Attributes[FontDescriptorAttributeName].Value);

            return ModelUtil.DeserializeObject<FontDescriptor>((xmlData));
        }

        /// <summary>
        /// Sets the Font Descriptor of a font
        /// </summary>
        /// <param name="descriptor">the new FontDescriptor of a font</param>
        public void SetFontDescriptor(IFontDescriptor descriptor)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetFontDescriptor), "Begin");

            // A null descriptor leaves the previously stored descriptor unchanged, so passing null
            // does not clear it.
            if (descriptor != null)
                Attributes[FontDescriptorAttributeName].Value = ModelUtil.SerializeObject<IFontDescriptor>(descriptor);
			
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetFontDescriptor), "Finish");
        }


        /// <summary>
        /// Returns the rendered size of the font
        /// </summary>
        /// <returns>the rendered size of the font</returns>
        public float GetSizeAsFloat()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetSizeAsFloat), "Begin");

            // Parsed with XmlConvert, so the text must use a period as the decimal separator. The
            // empty initial value makes this throw.
            float value = XmlConvert.ToSingle(Attributes[SizeFloatAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetSizeAsFloat), "Finish");

            return value;
        }

        /// <summary>
        /// Returns the rendered size of the font
        /// </summary>
        /// <returns>the rendered size of the font</returns>
        public float GetTextMatrixSizeAsFloat()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetTextMatrixSizeAsFloat), "Begin");

            // Same parsing rule as GetSizeAsFloat, so this throws until SetTextMatrixSizeAsFloat
            // has run.
            float value = XmlConvert.ToSingle(Attributes[TextSizeFloatAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetTextMatrixSizeAsFloat), "Finish");

            return value;
        }

        /// <summary>
        /// Returns the size of the font after scaling.
        /// </summary>
        /// <returns>the size of the font after scaling</returns>
        public float GetScaledFontSize()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetScaledFontSize), "Begin");

            // Same parsing rule as GetSizeAsFloat, so this throws until SetScaledFontSize has run.
            float value = XmlConvert.ToSingle(Attributes[ScaledSizeAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(GetScaledFontSize), "Finish");

            return value;
        }

        /// <summary>
        /// Sets the rendered size of the font.
        /// </summary>
        /// <param name="newSize">the rendered size of the font</param>
        public void SetSizeAsFloat(float newSize)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSizeAsFloat), "Begin");

            // The "G9" format keeps enough digits for a float to read back unchanged. For example
            // 0.1f is written as "0.100000001" rather than "0.1".
            Attributes[SizeFloatAttributeName].Value = newSize.ToString("G9", System.Globalization.CultureInfo.InvariantCulture);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetSizeAsFloat), "Finish");
        }

        /// <summary>
        /// Sets the rendered size of the font.
        /// </summary>
        /// <param name="newSize">the rendered size of the font</param>
        public void SetTextMatrixSizeAsFloat(float newSize)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetTextMatrixSizeAsFloat), "Begin");

            // Written with "G9" so GetTextMatrixSizeAsFloat reads back the same float value.
            Attributes[TextSizeFloatAttributeName].Value = newSize.ToString("G9", System.Globalization.CultureInfo.InvariantCulture);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetTextMatrixSizeAsFloat), "Finish");
        }

        /// <summary>
        /// Sets the new size of the font after scaling.
        /// </summary>
        /// <param name="newSize">the new size of the font after scaling</param>
        public void SetScaledFontSize(float newSize)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetScaledFontSize), "Begin");

            // Written with "G9" so GetScaledFontSize reads back the same float value.
            Attributes[ScaledSizeAttributeName].Value = newSize.ToString("G9", System.Globalization.CultureInfo.InvariantCulture);

            ActionLogger.GetInstance.Log("CyviDor", nameof(Font), nameof(SetScaledFontSize), "Finish");
        }

    }
}
