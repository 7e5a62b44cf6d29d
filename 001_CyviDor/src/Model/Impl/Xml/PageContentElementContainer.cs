/*
 * Stores a page number, an optional flag and a bounding box as string attributes on a container
 * element, converting them to and from int, bool and ASFixedRect. Init creates all three
 * attributes empty. The getters and setters rely on that, because they index Attributes by name
 * without checking whether the attribute is there.
 */
using System.Xml;
using CyviDor.Acrobat.Sdk.Structs;

using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public abstract class PageContentElementContainer : ModelElementContainer
    {
        protected PageContentElementContainer(string localName, IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "PageContentModelElementContainer", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "PageContentModelElementContainer", "Finish");
        }

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "Init", "Begin");
            // Base setup runs first, then the three attributes are added with empty values so that
            // later lookups by name find them.
            base.Init(model);
            SetAttribute(PageElement.PageNumAttributeName, string.Empty);
            SetAttribute(PageElement.OptionalAttributeName, string.Empty);
            SetAttribute(PageElement.BBoxAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "Init", "Finish");
        }

        /// <inheritdoc />
        public int GetPageNumber()
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "GetPageNumber", "Begin");
            // XmlConvert.ToInt32 rejects the empty value left by Init, so SetPageNumber must have
            // run before this is called.
            var result = XmlConvert.ToInt32(Attributes[PageElement.PageNumAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "GetPageNumber", "Finish");
            return result;
        }

        public void SetPageNumber(int newNumber)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetPageNumber", "Begin");
            Attributes[PageElement.PageNumAttributeName].Value = newNumber.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetPageNumber", "Finish");
        }

        /// <inheritdoc />
        public bool IsOptional()
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "IsOptional", "Begin");
            // Only the exact string "1" counts as true; both the empty value from Init and "0"
            // read as false.
            var result = Attributes[PageElement.OptionalAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "IsOptional", "Finish");
            return result;
        }

        public void SetOptional(bool optional)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetOptional", "Begin");
            Attributes[PageElement.OptionalAttributeName].Value = optional ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetOptional", "Finish");
        }

        /// <inheritdoc />
        public ASFixedRect GetBBox()
        {
            var bBoxString = Attributes[PageElement.BBoxAttributeName].Value;
            // An empty value means no box has been set, so the shared EMPTY_BBOX is returned
            // instead of parsing.
            if (!string.IsNullOrEmpty(bBoxString))
            {
                ASFixedRect result = default(ASFixedRect);
                // Starts from a zeroed rectangle, and the parser fills its fields in the order
                // left, bottom, right, top.
                ModelUtil.ParseBBoxString(bBoxString, ref result.left, ref result.bottom, ref result.right, ref result.top);
                return result;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        public void SetBBox(ASFixedRect newBBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetBoundingBox", "Begin");
            // The stored text comes from ASFixedRect.ToString, so GetBBox can read it back only as
            // far as that format matches what ModelUtil.ParseBBoxString expects.
            Attributes[PageElement.BBoxAttributeName].Value = newBBox.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElementContainer", "SetBoundingBox", "Finish");
        }
    }
}
