using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
#pragma warning disable 1591

    /// <summary>
    /// This class represently a tagged PDF Type 0.
    /// </summary>
    internal class Type0Font : Font, IType0Font
    {
        #region Required Attribute Info
        /// <summary>
        /// The three "enc" names hold the encoding dictionary's registry, ordering and supplement.
        /// They are kept separate from the CIDSystemInfo names below.
        /// </summary>
        public static readonly string EncodingRegistryAttributeName = "encRegistry";
        /// <summary>
        /// This name pairs with _encOrdering.
        /// </summary>
        public static readonly string EncodingOrderingAttributeName = "encOrdering";
        /// <summary>
        /// This name pairs with _encSupplement, whose initial value -1 means unset.
        /// </summary>
        public static readonly string EncodingSupplementAttributeName = "encSupplement";
        /// <summary>
        /// The CIDSystemInfo registry is stored in _registry, separately from the encoding
        /// registry.
        /// </summary>
        public static readonly string RegistryAttributeName = "registry";
        /// <summary>
        /// The CIDSystemInfo ordering is stored in _ordering.
        /// </summary>
        public static readonly string OrderingAttributeName = "ordering";
        /// <summary>
        /// This name pairs with _supplement, whose initial value -1 means unset.
        /// </summary>
        public static readonly string SupplementAttributeName = "supplement";
        /// <summary>
        /// This name pairs with the subtype string of the descendant CIDFont, not with the
        /// descendant font object.
        /// </summary>
        public static readonly string DescendantSubtypeAttributeName = "descendantSubtype";
        /// <summary>
        /// This name pairs with the encoding stream, which is kept as a string.
        /// </summary>
        public static readonly string EncodingStreamAttributeName = "encodingStream";
        /// <summary>
        /// No field or accessor in this class uses this name. It is listed among the required
        /// attribute names.
        /// </summary>
        public static readonly string BaseFontAttributeName = "baseFont";
        #endregion

        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Type0Font);

        /// <summary>
        /// True when the font has an encoding dictionary.
        /// </summary>
        private bool _hasEncodingDictionary = false;

        /// <summary>
        /// Encoding registry.
        /// </summary>
        private string _encRegistry = string.Empty;

        /// <summary>
        /// Encoding ordering.
        /// </summary>
        private string _encOrdering = string.Empty;

        /// <summary>
        /// Encoding supplement.
        /// </summary>
        private int _encSupplement = -1;

        /// <summary>
        /// Character name registry.
        /// </summary>
        private string _registry = string.Empty;

        /// <summary>
        /// Character name ordering.
        /// </summary>
        private string _ordering = string.Empty;

        /// <summary>
        /// Character name supplement.
        /// </summary>
        private int _supplement = -1;

        /// <summary>
        /// /DescendantFonts array descendant CIDFont Subtype name.
        /// </summary>
        private string _descendantSubtype = string.Empty;

        /// <summary>
        /// Descendant CIDFonts.
        /// </summary>
        private IDescendantCIDFont _descendantCidFont = null;

        /// <summary>
        /// Character encoding data stream available from EncodingStream.
        /// </summary>
        private string _encodingStream = string.Empty;

#pragma warning restore 1591

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public Type0Font(Common.IInternalModel model) : base(model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "Type0Font", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "Type0Font", "Finish");
        }

       
        /// <summary>
        /// Determines if the font has an encoding dictionary.
        /// </summary>
        /// <returns>True when the font has an encoding dictionary, false otherwise.</returns>
        public bool HasEncodingDictionary()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "HasEncodingDictionary", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "HasEncodingDictionary", "Finish");
            // This is false unless set explicitly. The encoding values are stored independently of
            // this flag.
            return _hasEncodingDictionary;
        }

        /// <summary>
        /// Returns the encoding dictionary /Registry name value.
        /// </summary>
        /// <returns>The /Registry value.</returns>
        public string GetEncodingRegistry()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingRegistry", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingRegistry", "Finish");
            // This is an empty string when unset.
            return _encRegistry;
        }

        /// <summary>
        /// Returns the encoding dictionary /Ordering name value.
        /// </summary>
        /// <returns>The /Ordering value.</returns>
        public string GetEncodingOrdering()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingOrdering", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingOrdering", "Finish");
            // This is an empty string when unset.
            return _encOrdering;
        }

        /// <summary>
        /// Returns the encoding dictionary /Suppliment attribute value.
        /// </summary>
        /// <returns>The /Suppliment value.</returns>
        public int GetEncodingSupplement()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingSupplement", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingSupplement", "Finish");
            // A value of -1 means unset. It starts at -1.
            return _encSupplement;
        }

        /// <summary>
        /// Returns the CIDSystemInfo dictionary /Registry name value.
        /// </summary>
        /// <returns>The /Registry value.</returns>
        public string GetRegistry()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetRegistry", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetRegistry", "Finish");
            // This is an empty string when unset. It is separate from the encoding registry.
            return _registry;
        }

        /// <summary>
        /// Returns the CIDSystemInfo dictionary /Ordering attribute value.
        /// </summary>
        /// <returns>The /Ordering value.</returns>
        public string GetOrdering()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetOrdering", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetOrdering", "Finish");
            // This is an empty string when unset.
            return _ordering;
        }

        /// <summary>
        /// Returns the CIDSystemInfo dictionary /Suppliment attribute value.
        /// </summary>
        /// <returns>The /Suppliment value.</returns>
        public int GetSupplement()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetSupplement", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetSupplement", "Finish");
            // A value of -1 means unset.
            return _supplement;
        }

        /// <summary>
        /// Sets if the font has an encoding dictionary.
        /// </summary>
        /// <param name="flag">True when the font has an encoding dictionary, false otherwise.</param>
        public void SetHasEncodingDictionary(bool flag)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetHasEncodingDictionary", "Begin");

            // Setting the flag does not clear or fill in the encoding values.
            _hasEncodingDictionary = flag;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetHasEncodingDictionary", "Finish");
        }

        /// <summary>
        /// Sets the /Registry name value.
        /// </summary>
        /// <param name="encRegistry">The /Registry value.</param>
        public void SetEncodingRegistry(string encRegistry)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingRegistry", "Begin");

            // The value is stored without validation.
            _encRegistry = encRegistry;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingRegistry", "Finish");
        }

        /// <summary>
        /// Sets the /Ordering name value.
        /// </summary>
        /// <param name="encOrdering">The /Ordering value.</param>
        public void SetEncodingOrdering(string encOrdering)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingOrdering", "Begin");

            // The value is stored without validation.
            _encOrdering = encOrdering;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingOrdering", "Finish");
        }

        /// <summary>
        /// Sets the /Suppliment value.
        /// </summary>
        /// <param name="encSupplement">The /Suppliment value.</param>
        public void SetEncodingSupplement(int encSupplement)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingSupplement", "Begin");

            // The value is stored as given, including negative values.
            _encSupplement = encSupplement;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingSupplement", "Finish");
        }

        /// <summary>
        /// Sets the /Registry name value.
        /// </summary>
        /// <param name="registry">The /Registry value.</param>
        public void SetRegistry(string registry)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetRegistry", "Begin");

            // This sets the CIDSystemInfo registry, not the encoding registry.
            _registry = registry;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetRegistry", "Finish");
        }

        /// <summary>
        /// Sets the /Ordering name value.
        /// </summary>
        /// <param name="ordering">The /Ordering value.</param>
        public void SetOrdering(string ordering)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetOrdering", "Begin");

            // This sets the CIDSystemInfo ordering, not the encoding ordering.
            _ordering = ordering;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetOrdering", "Finish");
        }

        /// <summary>
        /// Sets the /Suppliment value.
        /// </summary>
        /// <param name="supplement">The /Suppliment value.</param>
        public void SetSupplement(int supplement)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetSupplement", "Begin");

            // This sets the CIDSystemInfo supplement. Negative values are stored as given.
            _supplement = supplement;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetSupplement", "Finish");
        }

        /// <summary>
        /// Returns the CIDFont Subtype name value in /DescendantFonts.
        /// </summary>
        /// <returns>The /Subtype value.</returns>
        public string GetDescendantCIDFontSubtype()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetDescendantCIDFontSubtype", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetDescendantCIDFontSubtype", "Finish");
            // This is an empty string when unset. It is independent of the descendant font object.
            return _descendantSubtype;
        }

        /// <summary>
        /// Sets the CIDFont Subtype name value in /DescendantFonts.
        /// </summary>
        /// <param name="subtype">The /Subtype value.</param>
        public void SetDescendantCIDFontSubtype(string subtype)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetDescendantCIDFontSubtype", "Begin");

            // The subtype string is stored apart from the descendant font object, so the two are
            // not synchronized.
            _descendantSubtype = subtype;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetDescendantCIDFontSubtype", "Finish");
        }

        /// <summary>
        /// Returns the descendant CIDFont in /DescendantFonts.
        /// </summary>
        /// <returns>The descendant CIDFont.</returns>
        public IDescendantCIDFont GetDescendantCIDFont()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetDescendantCIDFont", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetDescendantCIDFont", "Finish");
            // This may be null until SetDescendantCIDFont is called.
            return _descendantCidFont;
        }

        /// <summary>
        /// Sets the descendant CIDFont in /DescendantFonts.
        /// </summary>
        /// <param name="descFont">The descendant CIDFont.</param>
        public void SetDescendantCIDFont(IDescendantCIDFont descFont)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetDescendantCIDFont", "Begin");

            // The reference is stored as given, and null is accepted.
            _descendantCidFont = descFont;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetDescendantCIDFont", "Finish");
        }

        /// <summary>
        /// Returns the /EncodingStream character encoding data stream.
        /// </summary>
        /// <returns>The /EncodingStream value.</returns>
        public string GetEncodingStream()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingStream", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "GetEncodingStream", "Finish");
            // This is an empty string when no stream has been set.
            return _encodingStream;
        }

        /// <summary>
        /// Sets the /EncodingStream character encoding data stream.
        /// </summary>
        /// <param name="stream">The /EncodingStream data string.</param>
        public void SetEncodingStream(string stream)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingStream", "Begin");

            // The stream data is stored as a string, exactly as passed.
            _encodingStream = stream;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Type0Font", "SetEncodingStream", "Finish");
        }
    }
}
