using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Concrete base class that implements <see cref="IPageElement"/>.
    /// </summary>
    public abstract class PageElement : ModelElement, IPageElement
    {
        // Static data.
        /// <summary>
        /// Name of the <c>p</c> attribute.
        /// </summary>
        public static readonly string PageNumAttributeName = Xml.Page.PageNumAttributeName;
        /// <summary>
        /// Name of the <c>BBox</c> attribute.
        /// </summary>
        public static readonly string BBoxAttributeName = "BBox";
        /// <summary>
        /// Name of the <c>optional</c> attribute.
        /// </summary>
        public static readonly string OptionalAttributeName = "optional";

        /// <summary>
        /// Creates a new instance of the class using <paramref name="localName"/>.
        /// </summary>
        /// <param name="localName">Concrete type of the subclass.</param>
        public PageElement(string localName, IInternalModel model)
            : base(localName, model)
        {
            // Any code here will get executed BEFORE base.Init.
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "PageElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "PageElement", "Finish");
        }
        #region Base Class _ModelElement Overrides

        /// <summary>
        /// The page number, bounding box and optional flag start empty. Subclasses call this
        /// through base.Init before adding their own attributes.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "Init", "Begin");
            // Must initialize base class first!
            base.Init(model);

            // The attribute name is taken from Page, so a page and its elements use the same
            // attribute for the page number.
            SetAttribute(PageNumAttributeName, string.Empty);
            SetAttribute(BBoxAttributeName, string.Empty);
            SetAttribute(OptionalAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "Init", "Finish");
        }

        #endregion

        #region Interface _IPageElement Members

        /// <summary>Gets the 0-based page number.</summary>
        public int GetPageNumber()
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "GetPageNumber", "Begin");
            // XmlConvert.ToInt32 throws FormatException on an empty value, so this fails until
            // SetPageNumber has been called. A stored "-1" reads back as -1.
            int pageNum = System.Xml.XmlConvert.ToInt32(Attributes[PageNumAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "GetPageNumber", "Finish");
            return pageNum;
        }

        /// <summary>Sets the page number to <paramref name="newNumber"/>.</summary>
        /// <param name="newNumber">New 0-based page number. Use <c>-1</c> if the
        /// element is not associated with a page.</param>
        public void SetPageNumber(int newNumber)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetPageNumber", "Begin");
            // Stored as decimal text, which GetPageNumber parses back with XmlConvert.
            Attributes[PageNumAttributeName].Value = newNumber.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetPageNumber", "Finish");
        }

        /// <summary>
        /// Gets the bounding box.
        /// </summary>
        /// <returns>The bounding box</returns>
        public ASFixedRect GetBBox()
        {
            // GetBBox does no logging, unlike the other members here.
            string bbox = Attributes[BBoxAttributeName].Value;
            // An empty value, as left by Init, yields InternalModelUtil.EMPTY_BBOX instead of
            // being parsed.
            if (!string.IsNullOrEmpty(bbox))
            {
                ASFixedRect bboxValue = new ASFixedRect();
                // Parses the four values straight into the rectangle's fields, in left, bottom,
                // right, top order.
                ModelUtil.ParseBBoxString(bbox, ref bboxValue.left, ref bboxValue.bottom, ref bboxValue.right, ref bboxValue.top);
                return bboxValue;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Sets the bounding box.
        /// </summary>
        /// <param name="newBBox">The new bounding box value.</param>
        public void SetBBox(ASFixedRect newBBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetBoundingBox", "Begin");
            // GetBBox reads this text back with ModelUtil.ParseBBoxString, so the
            // ASFixedRect.ToString format must stay parseable by it.
            Attributes[BBoxAttributeName].Value = newBBox.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetBoundingBox", "Finish");
        }

        /// <summary>Indicates whether this page content element is optional. This state cannot be
        /// exported to an XML file of a trouble-making PDF file, however if the page content
        /// element is a page content group of page content elements, its children  may be
        /// optional, in this case, the state of a page content element will be determined on
        /// the basis of its parent state.</summary>
        /// <remarks>This attribute is valid only for Tagged PDF files because the attribute is
        /// ignored during the XML export process of a trouble-making PDF file.<br /><br
        /// />However, this attribute can be set using this Interface method and can be
        /// exported to an XML file. Once this XML file is imported, <see cref="ModelType.CAP"/>
        /// can modify, and it is respected in generating an output PDF file.<seealso
        /// cref="PageContentElement.GetForceKeep()"/>.</remarks>
        public bool IsOptional()
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "IsOptional", "Begin");
            // Only the exact string "1" reads as optional; an empty value, as left by Init, reads
            // as false.
            bool isOptional = Attributes[OptionalAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "IsOptional", "Finish");
            return isOptional;
        }

        /// <summary>Sets whether this page element is <paramref name="optional"/>.
        ///
        /// <para>This attribute is valid only for Tagged PDF files because the
        /// attribute is ignored during the XML export process of a trouble-making
        /// PDF file.</para>
        ///
        /// <para>However, this attribute can be set using this Interface method and
        /// can be exported to an XML file. Once this XML file is imported,
        /// <see cref="ModelType.CAP"/> can modify, and it is respected in
        /// generating an output PDF file.</para></summary>
        public void SetOptional(bool optional)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetOptional", "Begin");
            // Writes "1" or "0", the encoding IsOptional tests for.
            Attributes[OptionalAttributeName].Value = optional ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetOptional", "Finish");
        }
        #endregion
    }
}
