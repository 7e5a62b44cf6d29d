/*
 * Models a Type0 font as an XML element that keeps all of its font data in ten string attributes:
 * encoding registry, ordering and supplement; CID registry, ordering and supplement; an
 * encoding-dictionary flag; the descendant font's subtype; the descendant CID font itself; and an
 * encoding stream. Init creates every attribute with an empty value, and each accessor afterwards
 * reads or overwrites one of them through the Attributes indexer. Strings pass through unchanged,
 * integers are written with ToString and parsed back with XmlConvert.ToInt32, and the flag is
 * stored as "1" or "0". The descendant CID font is kept as serialized markup: the setter stores
 * the element's OuterXml and the getter parses it back into a new node through the owning
 * document.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Implementation of <code>IType0Font</code> as XML element.
    /// </summary>
    internal class Type0Font : Font, IType0Font
    {
        /// <summary>
        /// The element name passed to the base class, derived from ElementType.Type0Font.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Type0Font);

        /// <summary>
        /// An attribute for setting the encoding's <a href=
        /// "http://www.w3.org/TR/2006/REC-xml-names-20060816/#ns-decl"
        /// >namespace declaration</a>.
        /// </summary>
        public static readonly string EncodingRegistryAttributeName = "encRegistry";

        /// <summary>
        /// An attribute indicating that the <code>IType0Font</code> encoding is an
        /// <a href="http://www.w3.org/TR/REC-xml-names/#ns-qualnames"
        /// >ordering</a>.
        /// </summary>
        public static readonly string EncodingOrderingAttributeName = "encOrdering";

        /// <summary>
        /// An attribute for setting the encoding's supplement id.
        /// </summary>
        public static readonly string EncodingSupplementAttributeName = "encSupplement";

        /// <summary>
        /// An attribute for setting the <code>ICIDFontType0/ICIDFontType2</code>'s <a
        /// href="http://www.w3.org/TR/2006/REC-xml-names-20060816/#ns-decl"
        /// >namespace declaration</a>.
        /// </summary>
        public static readonly string RegistryAttributeName = "registry";

        /// <summary>
        /// An attribute indicating the <code>ICIDFontType0/ICIDFontType2</code>'s <a
        /// href="http://www.w3.org/TR/REC-xml-names/#ns-qualnames"
        /// >ordering</a>.
        /// </summary>
        public static readonly string OrderingAttributeName = "ordering";

        /// <summary>
        /// An attribute for setting the <code>ICIDFontType0/ICIDFontType2</code>'s supplement id.
        /// </summary>
        public static readonly string SupplementAttributeName = "supplement";

        /// <summary>
        /// An attribute indicating whether the <code>IType0Font</code> has an encoding dictionary.
        /// </summary>
        public static readonly string HasEncodingDictionaryAttributeName = "hasEncodingDictionary";

        /// <summary>
        /// An attribute for setting the <code>IType0Font</code>'s descendan font's subtype.
        /// </summary>
        public static readonly string DescendantSubtypeAttibuteName = "descendantSubtype";

        /// <summary>
        /// An attribute for setting the <code>IType0Font</code>'s descendan font's dictionary.
        /// </summary>
        public static readonly string DescendantCIDAttibuteName = "descendantCID";

        /// <summary>
        /// An attribute for setting the encoding's stream.
        /// </summary>
        public static readonly string EncodingStreamAttibuteName = "encodingStream";

        /// <summary>
        /// Passes the Type0 element name and the model to the Font base class; the constructor body
        /// only logs.
        /// </summary>
        public Type0Font(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "Type0Font", 
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "Type0Font",
                "Finish");
        }

        /// <summary>
        /// Returns the fixed type with no logging, unlike the other members.
        /// </summary>
        public override ElementType GetElementType()
        {
            return ElementType.Type0Font;
        }

        /// <summary>
        /// Adds the ten attributes after base initialisation. Every getter and setter below indexes
        /// Attributes by one of these names, so any name renamed or dropped here has to change
        /// there too.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "Init",
                "Begin");
            base.Init(model);

            //set attributes
            SetAttribute(Type0Font.EncodingRegistryAttributeName, string.Empty);
            SetAttribute(Type0Font.EncodingOrderingAttributeName, string.Empty);
            // This attribute and the CID supplement attribute both start empty, which
            // GetEncodingSupplement and GetSupplement cannot parse, so the matching setters must
            // run before those getters.
            SetAttribute(Type0Font.EncodingSupplementAttributeName, string.Empty);
            // An empty flag is neither "1" nor "0", so HasEncodingDictionary reports false until
            // SetHasEncodingDictionary runs.
            SetAttribute(Type0Font.HasEncodingDictionaryAttributeName, string.Empty);
            SetAttribute(Type0Font.RegistryAttributeName, string.Empty);
            SetAttribute(Type0Font.OrderingAttributeName, string.Empty);
            SetAttribute(Type0Font.SupplementAttributeName, string.Empty);
            SetAttribute(Type0Font.DescendantSubtypeAttibuteName, string.Empty);
            // Holds the descendant CID font as markup text rather than as a child element, so that
            // font is not among this element's child nodes.
            SetAttribute(Type0Font.DescendantCIDAttibuteName, string.Empty);
            SetAttribute(Type0Font.EncodingStreamAttibuteName, string.Empty);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "Init",
                "Finish");
        }

        /// <summary>
        /// Only the exact text "1" counts as true; "0", "" and "true" all give false.
        /// </summary>
        public bool HasEncodingDictionary()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "HasEncodingDictionary",
                "Begin");
            bool hasEncDict = this.Attributes[HasEncodingDictionaryAttributeName].Value == "1";
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "HasEncodingDictionary",
                "Finish");
            return hasEncDict;
        }

        public string GetEncodingRegistry()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingRegistry",
                "Begin");
            // Returned exactly as stored, so the empty default from Init comes back as an empty
            // string.
            string encRegistry = this.Attributes[EncodingRegistryAttributeName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingRegistry",
                "Finish");
            return encRegistry;
        }

        public string GetEncodingOrdering()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingOrdering",
                "Begin");
            // Returned as stored; the encoding ordering and the CID ordering are separate
            // attributes and may differ.
            string encOrdering = this.Attributes[EncodingOrderingAttributeName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingOrdering",
                "Finish");
            return encOrdering;
        }

        public int GetEncodingSupplement()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingSupplement",
                "Begin");
            // XmlConvert.ToInt32 throws FormatException on the empty default or any non-integer
            // text, and OverflowException outside the Int32 range; a stored "2" gives 2.
            int encSupplement = XmlConvert.ToInt32(this.Attributes[EncodingSupplementAttributeName].Value);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingSupplement",
                "Finish");
            return encSupplement;
        }

        public string GetRegistry()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetRegistry",
                "Begin");
            // Reads the CID registry, not the encoding registry that GetEncodingRegistry reads.
            string regsitry = this.Attributes[RegistryAttributeName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetRegistry",
                "Finish");
            return regsitry;
        }

        public string GetOrdering()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetOrdering",
                "Begin");
            string ordering = this.Attributes[OrderingAttributeName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetOrdering",
                "Finish");
            return ordering;
        }

        public int GetSupplement()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetSupplement",
                "Begin");
            // Parsed the same way as the encoding supplement, and it fails the same way on the
            // empty default.
            int supplement = XmlConvert.ToInt32(this.Attributes[SupplementAttributeName].Value);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetSupplement",
                "Finish");
            return supplement;
        }

        public void SetHasEncodingDictionary(bool flag)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetHasEncodingDictionary",
                "Begin");
            // Writes the "1"/"0" form that HasEncodingDictionary checks, so a value of true reads
            // back as true.
            this.Attributes[HasEncodingDictionaryAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetHasEncodingDictionary",
                "Finish");
        }

        public void SetEncodingRegistry(string encRegistry)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingRegistry",
                "Begin");
            // Stores the value unchanged; no check is made against the encoding ordering or
            // supplement.
            this.Attributes[EncodingRegistryAttributeName].Value = encRegistry;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingRegistry",
                "Finish");
        }

        public void SetEncodingOrdering(string encOrdering)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingOrdering",
                "Begin");
            this.Attributes[EncodingOrderingAttributeName].Value = encOrdering;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingOrdering",
                "Finish");
        }

        public void SetEncodingSupplement(int encSupplement)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingSupplement",
                "Begin");
            // Stored as decimal text: for example, 3 becomes "3", which GetEncodingSupplement
            // turns back into 3.
            this.Attributes[EncodingSupplementAttributeName].Value = encSupplement.ToString();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingSupplement",
                "Finish");
        }

        public void SetRegistry(string registry)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetRegistry",
                "Begin");
            // The CID registry is separate from the encoding registry, so setting one leaves the
            // other untouched.
            this.Attributes[RegistryAttributeName].Value = registry;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetRegistry",
                "Finish");
        }

        public void SetOrdering(string ordering)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetOrdering",
                "Begin");
            this.Attributes[OrderingAttributeName].Value = ordering;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetOrdering",
                "Finish");
        }

        public void SetSupplement(int supplement)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetSupplement",
                "Begin");
            // Uses the same decimal round trip as SetEncodingSupplement, but for the CID
            // supplement.
            this.Attributes[SupplementAttributeName].Value = supplement.ToString();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetSupplement",
                "Finish");
        }

        public string GetDescendantCIDFontSubtype()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetDescendantCIDFontSubtype",
                "Begin");
            // The subtype is a plain string kept apart from the serialized descendant font, and
            // nothing here checks that the two agree.
            string typeSubtype = this.Attributes[DescendantSubtypeAttibuteName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetDescendantCIDFontSubtype",
                "Finish");
            return typeSubtype;
        }

        public void SetDescendantCIDFontSubtype(string subtype)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetDescendantCIDFontSubtype",
                "Begin");
            // Overwrites only the subtype text; the serialized descendant font kept under
            // DescendantCIDAttibuteName is not touched.
            this.Attributes[DescendantSubtypeAttibuteName].Value = subtype;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetDescendantCIDFontSubtype",
                "Finish");
        }

        /// <summary>
        /// Each call parses the stored text into a new node that ReadNode creates for OwnerDocument
        /// without inserting it into the tree. Edits to the returned font therefore do not change
        /// the stored value until the font is passed back to SetDescendantCIDFont.
        /// </summary>
        public IDescendantCIDFont GetDescendantCIDFont()
        {
            // The stored XML is turned into bytes with ASCII, so any non-ASCII character becomes
            // '?' before parsing. The empty default from Init gives no document, and ReadNode
            // throws.
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(this.Attributes[DescendantCIDAttibuteName].Value);
            // The stream is disposed when the using block ends, including when ReadNode throws.
            using (MemoryStream myST = new MemoryStream(byteArray))
            {
                // The cast throws InvalidCastException if the node that the document creates for
                // this markup does not implement IDescendantCIDFont.
                return (IDescendantCIDFont)OwnerDocument.ReadNode(XmlReader.Create(myST));
            }
        }

        /// <summary>
        /// Stores a snapshot of the font's OuterXml at the time of the call, so later changes to
        /// descFont are not seen here. The cast throws InvalidCastException unless descFont derives
        /// from ModelElement.
        /// </summary>
        public void SetDescendantCIDFont(IDescendantCIDFont descFont)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetDescendantCIDFont",
                "Begin");
            this.Attributes[DescendantCIDAttibuteName].Value = ((ModelElement)descFont).OuterXml;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetDescendantCIDFont",
                "Finish");
        }

        public string GetEncodingStream()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingStream",
                "Begin");
            // Returned exactly as the setter stored it; no decoding takes place.
            string encodingStream = this.Attributes[EncodingStreamAttibuteName].Value;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "GetEncodingStream",
                "Finish");
            return encodingStream;
        }

        public void SetEncodingStream(string stream)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingStream",
                "Begin");
            // The stream content is stored as given and replaces any earlier value.
            this.Attributes[EncodingStreamAttibuteName].Value = stream;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Type0Font", "SetEncodingStream",
                "Finish");
        }
    }
}
