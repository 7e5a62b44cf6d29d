/*
 * Represents one page of the model as an XML element in the model document. Page number, tab
 * order, the five page boxes, duration, transition flag and rotation are stored as attribute text,
 * and Artifacts and Annotations child elements sit beneath the page. Getters parse that text and
 * setters write it back: boxes go through ASFixedRect.ToString and ModelUtil.ParseBBoxString, and
 * numbers go through XmlConvert or invariant formatting. On a model that is not loading, Init
 * creates every attribute empty and adds both child elements; on a loading model they come from
 * the parsed XML. The accessors assume each attribute exists and that the numeric ones hold a
 * value.
 */
using System;
using System.Xml;
using System.Globalization;
using CyviDor.Model.Impl.Common;
using CyviDor.Acrobat.Sdk.Structs;
using LoggerLibrary;


namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// An xml implementatin of IPage
    /// </summary>
    public class Page : EnumerableModelElement, IPage
    {
        /// <summary>
        /// Passed to the base constructor as the XML local name, so
        /// ModelElement.GetModelElementTypeName, which returns LocalName, yields this same string
        /// for every page.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Page);
        /// <summary>
        /// This and the following names are the XML attribute keys; Init creates each one with an
        /// empty value, and each accessor below reads or writes it through Attributes[name].
        /// </summary>
        public static readonly string PageNumAttributeName = "pageNum";
        public static readonly string TabsAttributeName = "Tabs";
        public static readonly string MediaBoxAttributeName = "mediaBox";
        public static readonly string CropBoxAttributeName = "cropBox";
        public static readonly string BleedBoxAttributeName = "bleedBox";
        public static readonly string ArtBoxAttributeName = "artBox";
        public static readonly string TrimBoxAttributeName = "trimBox";
        public static readonly string DurationAttributeName = "duration";
        public static readonly string HasTransitionAttributeName = "hasTransition";
        public static readonly string OriginalRotateAttributeName = "rotate";


        /// <summary>
        /// The ModelElement constructor calls the virtual Init only when the model is not loading,
        /// so Page.Init runs before this constructor body; on a loading model no attributes or
        /// children are created here.
        /// </summary>
        public Page(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "Page", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Page", "Page", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetElementType", "Finish");
            return ElementType.Page;
        }

        /// <summary>
        /// Runs base.Init first, so the id attribute is set to ModelUtil.NONE_STR before the page
        /// attributes. The page attributes start empty, which makes GetNumber, GetDuration and
        /// GetOriginalRotate throw until their setters have run.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "Init", "Begin");

            base.Init(model);
            this.SetAttribute(PageNumAttributeName, String.Empty);
            this.SetAttribute(TabsAttributeName, String.Empty);
            this.SetAttribute(MediaBoxAttributeName, String.Empty);
            this.SetAttribute(CropBoxAttributeName, String.Empty);
            this.SetAttribute(BleedBoxAttributeName, String.Empty);
            this.SetAttribute(ArtBoxAttributeName, String.Empty);
            this.SetAttribute(TrimBoxAttributeName, String.Empty);
            this.SetAttribute(DurationAttributeName, String.Empty);
            this.SetAttribute(HasTransitionAttributeName, String.Empty);
            this.SetAttribute(OriginalRotateAttributeName, String.Empty);
            // GetArtifacts and GetAnnotations later find these two children by their element
            // names.
            this.SetStructuralElement(ElementType.Artifacts, model);
            this.SetStructuralElement(ElementType.Annotations, model);

            ActionLogger.GetInstance.Log("CyviDor", "Page", "Init", "Finish");
        }

        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetID", "Begin");

            // The base writes the id attribute before SetStructuralChildrenModelElementInfos runs,
            // so anything that call reads through GetID already returns newID.
            base.SetID(newID);
            this.SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetID", "Finish");
        }

        /// <summary>
        /// Gets page number
        /// </summary>
        /// <returns>Page number</returns>
        public int GetNumber()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetNumber", "Begin");

            // XmlConvert.ToInt32 throws a FormatException on the empty value Init leaves, so
            // SetNumber must run first, or the loaded XML must carry a number; for example "12"
            // gives 12.
            int number = XmlConvert.ToInt32(this.Attributes[PageNumAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetNumber", "Finish");
            return number;
        }

        /// <summary>
        /// Sets page number
        /// </summary>
        /// <param name="newNumber">New page number value</param>
        public void SetNumber(int newNumber)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetNumber", "Begin");

            // Assigns to an existing attribute rather than calling SetAttribute; Attributes[name]
            // returns null for a missing attribute, so the assignment needs Init or the loaded XML
            // to have created it. The same holds for every setter below.
            this.Attributes[PageNumAttributeName].Value = newNumber.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetNumber", "Finish");
        }

        /// <summary>
        /// Gets tabs order
        /// </summary>
        /// <returns>Tabs order</returns>
        public string GetTabs()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTabs", "Begin");

            // Returned exactly as stored; after Init this is the empty string, not null.
            string tabs = this.Attributes[TabsAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTabs", "Finish");
            return tabs;
        }

        /// <summary>
        /// Sets tabs order
        /// </summary>
        /// <param name="newTabs">Tabs order value</param>
        public void SetTabs(String newTabs)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTabs", "Begin");

            this.Attributes[TabsAttributeName].Value = newTabs;

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTabs", "Finish");
        }

        /// <summary>
        /// Gets artifacts element for the page
        /// </summary>
        /// <returns>Artifacts element</returns>
        public IArtifacts GetArtifacts()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtifacts", "Begin");

            // XmlNode's string indexer returns the first child element with that name, or null if
            // there is none. A null passes through both casts as null, while a child that does not
            // implement IArtifacts throws an InvalidCastException.
            IArtifacts artifacts = (IArtifacts)(object)this[Artifacts.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtifacts", "Finish");
            return artifacts;
        }

        /// <summary>
        /// Gets annotations element for the page
        /// </summary>
        /// <returns>Annotations element</returns>
        public IAnnotations GetAnnotations()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetAnnotations", "Begin");

            // Same lookup as GetArtifacts, by the Annotations element name.
            IAnnotations annotations = (IAnnotations)(object)this[Annotations.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetAnnotations", "Finish");
            return annotations;
        }

        /// <summary>
        /// Gets media box
        /// </summary>
        /// <returns>MediaBox rectangle</returns>
        public ASFixedRect GetMediaBox()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetMediaBox", "Begin");

            // An empty attribute, as Init leaves it, yields InternalModelUtil.EMPTY_BBOX without
            // parsing. Otherwise ParseBBoxString fills the edges in the order left, bottom, right,
            // top, which must match the text that SetMediaBox writes through ASFixedRect.ToString.
            string mediaBoxStr = this.Attributes[MediaBoxAttributeName].Value;
            if (!String.IsNullOrEmpty(mediaBoxStr))
            {
                ASFixedRect rect = new ASFixedRect();
                ModelUtil.ParseBBoxString(mediaBoxStr, ref rect.left, ref rect.bottom, ref rect.right, ref rect.top);
                return rect;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Gets crop box
        /// </summary>
        /// <returns>CropBox rectangle</returns>
        public ASFixedRect GetCropBox()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetCropBox", "Begin");

            // Same empty check and edge order as GetMediaBox, for the crop box attribute.
            string cropBoxStr = this.Attributes[CropBoxAttributeName].Value;
            if (!String.IsNullOrEmpty(cropBoxStr))
            {
                ASFixedRect rect = new ASFixedRect();
                ModelUtil.ParseBBoxString(cropBoxStr, ref rect.left, ref rect.bottom, ref rect.right, ref rect.top);
                return rect;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Gets bleed box
        /// </summary>
        /// <returns>BleedBox rectangle</returns>
        public ASFixedRect GetBleedBox()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetBleedBox", "Begin");

            // Same empty check and edge order as GetMediaBox, for the bleed box attribute.
            string bleedBoxStr = this.Attributes[BleedBoxAttributeName].Value;
            if (!String.IsNullOrEmpty(bleedBoxStr))
            {
                ASFixedRect rect = new ASFixedRect();
                ModelUtil.ParseBBoxString(bleedBoxStr, ref rect.left, ref rect.bottom, ref rect.right, ref rect.top);
                return rect;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Gets art box
        /// </summary>
        /// <returns>ArtBox rectangle</returns>
        public ASFixedRect GetArtBox()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetArtBox", "Begin");

            // Same empty check and edge order as GetMediaBox, for the art box attribute.
            string artBoxStr = this.Attributes[ArtBoxAttributeName].Value;
            if (!String.IsNullOrEmpty(artBoxStr))
            {
                ASFixedRect rect = new ASFixedRect();
                ModelUtil.ParseBBoxString(artBoxStr, ref rect.left, ref rect.bottom, ref rect.right, ref rect.top);
                return rect;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Gets trim box
        /// </summary>
        /// <returns>TrimBox rectangle</returns>
        public ASFixedRect GetTrimBox()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetTrimBox", "Begin");

            // Same empty check and edge order as GetMediaBox, for the trim box attribute.
            string trimBoxStr = this.Attributes[TrimBoxAttributeName].Value;
            if (!String.IsNullOrEmpty(trimBoxStr))
            {
                ASFixedRect rect = new ASFixedRect();
                ModelUtil.ParseBBoxString(trimBoxStr, ref rect.left, ref rect.bottom, ref rect.right, ref rect.top);
                return rect;
            }
            return InternalModelUtil.EMPTY_BBOX;
        }

        /// <summary>
        /// Gets duration
        /// </summary>
        /// <returns>Page duration value</returns>
        public double GetDuration()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetDuration", "Begin");

            double duration = XmlConvert.ToDouble(this.Attributes[DurationAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetDuration", "Finish");
            return duration;
        }

        /// <summary>
        /// Checks whether page has transition
        /// </summary>
        /// <returns>True if page has transition, false otherwise</returns>
        public bool HasTransition()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "HasTransition", "Begin");

            // Only the exact text "1" counts as true; "0", the empty value from Init, or any other
            // text gives false.
            bool hasTransition = this.Attributes[HasTransitionAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Page", "HasTransition", "Finish");
            return hasTransition;
        }

        /// <summary>
        /// Sets media box
        /// </summary>
        /// <param name="mediaBox">MediaBox rectangle value</param>
        public void SetMediaBox(ASFixedRect mediaBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetMediaBox", "Begin");

            // Stored as ASFixedRect.ToString text, which GetMediaBox parses back with
            // ModelUtil.ParseBBoxString.
            this.Attributes[MediaBoxAttributeName].Value = mediaBox.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetMediaBox", "Finish");
        }

        /// <summary>
        /// Sets crop box
        /// </summary>
        /// <param name="cropBox">CropBox rectangle value</param>
        public void SetCropBox(ASFixedRect cropBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetCropBox", "Begin");

            // Stored as ASFixedRect.ToString text for GetCropBox to parse back.
            this.Attributes[CropBoxAttributeName].Value = cropBox.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetCropBox", "Finish");
        }

        /// <summary>
        /// Sets bleed box
        /// </summary>
        /// <param name="bleedBox">BleedBox rectangle value</param>
        public void SetBleedBox(ASFixedRect bleedBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetBleedBox", "Begin");

            // Stored as ASFixedRect.ToString text for GetBleedBox to parse back.
            this.Attributes[BleedBoxAttributeName].Value = bleedBox.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetBleedBox", "Finish");
        }

        /// <summary>
        /// Sets art box
        /// </summary>
        /// <param name="artBox">ArtBox rectangle value</param>
        public void SetArtBox(ASFixedRect artBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetArtBox", "Begin");

            // Stored as ASFixedRect.ToString text for GetArtBox to parse back.
            this.Attributes[ArtBoxAttributeName].Value = artBox.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetArtBox", "Finish");
        }

        /// <summary>
        /// Sets trim box
        /// </summary>
        /// <param name="trimBox">TrimBox rectangle value</param>
        public void SetTrimBox(ASFixedRect trimBox)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTrimBox", "Begin");

            // Stored as ASFixedRect.ToString text for GetTrimBox to parse back.
            this.Attributes[TrimBoxAttributeName].Value = trimBox.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetTrimBox", "Finish");
        }

        /// <summary>
        /// Sets duration
        /// </summary>
        /// <param name="duration">Page duration value</param>
        public void SetDuration(double duration)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetDuration", "Begin");

            // G17 writes up to 17 significant digits, which is enough to read any finite double
            // back unchanged. The invariant culture always uses a period as the decimal separator,
            // so GetDuration can parse the text; for example 0.1 is written as
            // 0.10000000000000001.
            this.Attributes[DurationAttributeName].Value = duration.ToString("G17", CultureInfo.InvariantCulture);

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetDuration", "Finish");
        }

        /// <summary>
        /// Sets whether page has transition
        /// </summary>
        /// <param name="hasTransition">True if page has transition, false otherwise</param>
        public void SetHasTransition(bool hasTransition)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetHasTransition", "Begin");

            // Writes "1" or "0", and HasTransition tests only for "1".
            this.Attributes[HasTransitionAttributeName].Value = hasTransition ? "1" : "0";

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetHasTransition", "Finish");
        }

        public short GetOriginalRotate()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetOriginalRotate", "Begin");

            // XmlConvert.ToInt16 throws a FormatException on the empty value Init leaves and an
            // OverflowException outside -32768 to 32767.
            short originalRotate = XmlConvert.ToInt16(this.Attributes[OriginalRotateAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Page", "GetOriginalRotate", "Finish");
            return originalRotate;
        }

        public void SetOriginalRotate(short originalRotate)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetOriginalRotate", "Begin");

            // Stores the short as decimal text, which GetOriginalRotate parses back with
            // XmlConvert.ToInt16.
            this.Attributes[OriginalRotateAttributeName].Value = originalRotate.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "Page", "SetOriginalRotate", "Finish");
        }
    }
}
