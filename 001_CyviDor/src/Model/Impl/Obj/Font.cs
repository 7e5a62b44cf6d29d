/*
 * Holds the properties of one font as a model element of type Font. These include name, base font,
 * integer and float sizes, several encoding values, style flags, color, embedded and symbolic
 * flags, a ToUnicode string, an encoding entry and a font descriptor. Each property is a private
 * field behind a plain getter and setter, with no validation, conversion or update of related
 * fields, so setting one size leaves the other sizes as they were. The public static strings are
 * attribute names such as "name" and "size". Most methods write Begin and Finish entries to
 * ActionLogger, but the base font and float size accessors write none.
 */
using System;
using LoggerLibrary;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
	public class Font : ModelElement, IFont
	{
		/// <summary>
		/// Computed once, when the type is first used, from ElementType.Font, and passed to the
		/// base constructor as the local name.
		/// </summary>
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Font);
		
		/// <summary>
		/// The attribute names are static readonly rather than const, so they are read at run time
		/// and are not copied into assemblies that use them.
		/// </summary>
		public static readonly string NameAttributeName = "name";

		//Font size in character space
		public static readonly string SizeAttributeName = "size";

		//Font size in text space
		public static readonly string TextSizeAttributeName = "textSize";

        //Font size in character space (float)
        public static readonly string SizeFloatAttributeName = "sizeFloat";

        //Font size in text space (float)
        public static readonly string TextSizeFloatAttributeName = "textSizeFloat";

        //Font size after scaled text space (float)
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

		/// <summary>
		/// The string value is "symbolic", so anything matching on text must use that value, not
		/// the property name.
		/// </summary>
		public static readonly string IsSymbolicAttributeName = "symbolic";

		/// <summary>
		/// The string value is "encodingTypeName", which differs from the constant's own name.
		/// </summary>
		public static readonly string EncodingEntryTypeAttributeName = "encodingTypeName";

		public static readonly string EncodingEntryAttributeName = "encodingEntry";

		public static readonly string FontDescriptorAttributeName = "fontDescriptor";
		
		/// <summary>
		/// The integer sizes start at -1 and keep that value until SetSize or SetTextMatrixSize is
		/// called, so an unset size can be told apart from zero.
		/// </summary>
		private int fonSize = -1;
		private int textFonSize = -1;

        /// <summary>
        /// The float sizes are kept apart from the integer ones and also start at -1. Nothing in
        /// this class converts between the two forms, so each must be set on its own.
        /// </summary>
        private float fonSizeAsFloat = -1;
        private float textFonSizeAsFloat = -1;
        /// <summary>
        /// Like the other sizes, this starts at -1 and is changed only through SetScaledFontSize.
        /// </summary>
        private float scaledFontSize = -1; //The font size is scaled by text matrix (FontPropertiesUpdater)
        
        /// <summary>
        /// The string properties start empty rather than null, but their setters store whatever
        /// they receive, null included.
        /// </summary>
        private string fontName = String.Empty;
        private string fontColor = String.Empty;
        private string fontEncoding = String.Empty;
        private string fontSubtype = String.Empty;
        private string toUnicode = String.Empty;
        private string encodingEntryType = String.Empty;

        /// <summary>
        /// The style flags all start false.
        /// </summary>
        private bool bold = false;
        private bool italic = false;
        private bool smallCaps = false;
        private bool allCaps = false;

        /// <summary>
        /// Both start false until SetEmbedded or SetSymbolic is called.
        /// </summary>
        private bool isEmbedded = false;
        private bool isSymbolic = false;
		
		/// <summary>
		/// These stay null until set, so callers of GetEncodingEntry and GetFontDescriptor must
		/// handle null.
		/// </summary>
		private IEncoding encodingEntry = null;
        private IFontDescriptor descriptor = null;
        /// <summary>
        /// Starts empty. Its accessors are the only string accessors here that write no log
        /// entries.
        /// </summary>
        private string _baseFont = String.Empty;
    

		/// <summary>
		/// The only constructor. It fixes the local name to ModelElementTypeName; every property
		/// keeps its default until a setter runs.
		/// </summary>
		public Font(IInternalModel model) : base(Font.ModelElementTypeName, model)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "Font", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "Font", "Finish");
        }
        public string GetBaseFont()
        {
            return _baseFont;
        }
        public void SetBaseFont(String baseFont)
        {
            _baseFont = baseFont;
        }
		/// <summary>
		/// Always reports ElementType.Font, the same value used to derive ModelElementTypeName.
		/// </summary>
		public override ElementType GetElementType()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetElementType", "Finish");

            return ElementType.Font;
		}
		
		public string GetName()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetName", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetName", "Finish");

            return this.fontName;
		}

		public void SetName(string newName)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetName", "Begin");

            this.fontName = newName;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetName", "Finish");
        }

		/// <summary>
		/// Returns the integer character-space size, or -1 if it was never set; it has no link to
		/// GetSizeAsFloat.
		/// </summary>
		public int GetSize()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetSize", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetSize", "Finish");

            return fonSize;
        }

		/// <summary>
		/// Stores the value as given. Zero or negative sizes are accepted, and the float and scaled
		/// sizes are not touched.
		/// </summary>
		public void SetSize(int newSize)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSize", "Begin");

            fonSize = newSize;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSize", "Finish");
        }

		/// <summary>
		/// Returns the fontEncoding string, one of three encoding values kept here. The others are
		/// the encodingEntryType string and the IEncoding entry, and setting one leaves the others
		/// alone.
		/// </summary>
		public string GetEncoding()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncoding", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncoding", "Finish");

            return fontEncoding;
        }

		public void SetEncoding(string newEncoding)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncoding", "Begin");

            this.fontEncoding = newEncoding;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncoding", "Finish");
        }

		public bool IsBold()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsBold", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsBold", "Finish");

            return bold;
        }

		public void SetBold(bool bold)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetBold", "Begin");

            this.bold = bold;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetBold", "Finish");
        }

		public bool IsItalic()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsItalic", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsItalic", "Finish");

            return italic;
        }

		public void SetItalic(bool italic)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetItalic", "Begin");

            this.italic = italic;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetItalic", "Finish");
        }

		public string GetColor()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetColor", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetColor", "Finish");

            return fontColor;
        }

		/// <summary>
		/// The color is an uninterpreted string; no format is checked.
		/// </summary>
		public void SetColor(string newColor)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetColor", "Begin");

            this.fontColor = newColor;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetColor", "Finish");
        }

		/// <summary>
		/// Returns the integer text-space size, or -1 until SetTextMatrixSize is called.
		/// </summary>
		public int GetTextMatrixSize()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetTextMatrixSize", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetTextMatrixSize", "Finish");

            return textFonSize;
        }

		/// <summary>
		/// Stores the value without checks and without updating the float text-space size.
		/// </summary>
		public void SetTextMatrixSize(int newSize)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetTextMatrixSize", "Begin");

            this.textFonSize = newSize;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetTextMatrixSize", "Finish");
        }

		public bool IsSmallCaps()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsSmallCaps", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsSmallCaps", "Finish");

            return smallCaps;
        }

		public void SetSmallCaps(bool newSmallCaps)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSmallCaps", "Begin");

            this.smallCaps = newSmallCaps;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSmallCaps", "Finish");
        }

		/// <summary>
		/// Stored apart from the small caps flag, so both may be true at once.
		/// </summary>
		public bool IsAllCaps()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsAllCaps", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsAllCaps", "Finish");

            return allCaps;
        }

		public void SetAllCaps(bool newAllCaps)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetAllCaps", "Begin");

            this.allCaps = newAllCaps;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetAllCaps", "Finish");
        }

		public bool IsEmbedded()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsEmbedded", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsEmbedded", "Finish");

            return isEmbedded;
		}

		public void SetEmbedded(bool flag)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEmbedded", "Begin");

            isEmbedded = flag;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEmbedded", "Finish");
        }

		/// <summary>
		/// Returns the subtype string as stored, empty by default.
		/// </summary>
		public string GetFontSubtype()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetFontSubtype", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetFontSubtype", "Finish");

            return fontSubtype;
		}

		public void SetFontSubtype(string subtype)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetFontSubtype", "Begin");

            fontSubtype = subtype;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetFontSubtype", "Finish");
        }

		/// <summary>
		/// Returns the stored ToUnicode string, empty by default; this class does not parse it.
		/// </summary>
		public string GetToUnicode()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetToUnicode", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetToUnicode", "Finish");

            return toUnicode;
		}

		public void SetToUnicode(string toUnicode)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetToUnicode", "Begin");

            this.toUnicode = toUnicode;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetToUnicode", "Finish");
        }

		public bool IsSymbolic()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsSymbolic", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "IsSymbolic", "Finish");

            return isSymbolic;
		}

		public void SetSymbolic(bool flag)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSymbolic", "Begin");

            isSymbolic = flag;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetSymbolic", "Finish");
        }

		/// <summary>
		/// Returns the encodingEntryType string, which changes only through SetEncodingEntryType
		/// and not when an encoding entry is set.
		/// </summary>
		public string GetEncodingEntryType()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncodingEntryType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncodingEntryType", "Finish");

            return encodingEntryType;
		}

		public void SetEncodingEntryType(string encoding)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncodingEntryType", "Begin");

            encodingEntryType = encoding;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncodingEntryType", "Finish");
        }

		public IEncoding GetEncodingEntry()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncodingEntry", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetEncodingEntry", "Finish");

            return this.encodingEntry;
		}

		/// <summary>
		/// Accepts null, which puts the entry back to its default state.
		/// </summary>
		public void SetEncodingEntry(IEncoding encoding)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncodingEntry", "Begin");

            encodingEntry = encoding;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetEncodingEntry", "Finish");
        }

		/// <summary>
		/// Returns null until SetFontDescriptor is called with a value.
		/// </summary>
		public IFontDescriptor GetFontDescriptor()
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetFontDescriptor", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Font", "GetFontDescriptor", "Finish");

            return descriptor;
		}

		public void SetFontDescriptor(IFontDescriptor descriptor)
		{
            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetFontDescriptor", "Begin");

            this.descriptor = descriptor;

            ActionLogger.GetInstance.Log("CyviDor", "Font", "SetFontDescriptor", "Finish");
        }

        /// <summary>
        /// Returns the float character-space size, or -1 if never set. Like the base font
        /// accessors, this writes no log entries.
        /// </summary>
        public float GetSizeAsFloat()
        {
            return fonSizeAsFloat;
        }

        /// <summary>
        /// Returns the float text-space size, or -1 until SetTextMatrixSizeAsFloat is called.
        /// </summary>
        public float GetTextMatrixSizeAsFloat()
        {
            return textFonSizeAsFloat;
        }

        /// <summary>
        /// This class never computes the scaled size; it returns whatever SetScaledFontSize last
        /// stored, or -1.
        /// </summary>
        public float GetScaledFontSize()
        {
            return scaledFontSize;
        }

        public void SetSizeAsFloat(float newSize)
        {
            fonSizeAsFloat = newSize;
        }

        public void SetTextMatrixSizeAsFloat(float newSize)
        {
            textFonSizeAsFloat = newSize;
        }

        /// <summary>
        /// Accepts any float, including negative values and NaN, without checks.
        /// </summary>
        public void SetScaledFontSize(float newSize)
        {
            scaledFontSize = newSize;
        }
    }
}
