/*
 * Helps the accessibility model work against the Acrobat SDK. It measures page-space boxes for
 * text runs the model has split into parts, maps boxes on rotated pages to unrotated coordinates,
 * and writes or strips XMP metadata properties for subject, keywords, PDF/UA identification and a
 * list of standards. Each metadata setter builds SDK text objects for namespace, prefix, key and
 * value, calls PDDocSetXAPMetadataProperty, then destroys every one of them. The clearing paths
 * instead read the whole XMP packet, delete the property from the XML and write the packet back.
 * The split-run measurement changes the Acrobat text object only for a while: it splits the
 * object, reads the boxes, then removes the added runs and restores the saved characters. The
 * nested classes hold acquired form content and font dictionary data, and the static fields cache
 * marshalled struct sizes and shared values.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Structs;

using static CyviDor.Acrobat.Sdk.Functions.PDSLayer;
using static CyviDor.Acrobat.Sdk.Functions.PDELayer;
using static CyviDor.Acrobat.Sdk.Functions.CosLayer;
using static CyviDor.Acrobat.Sdk.Functions.ASLayer;
using static CyviDor.Acrobat.Sdk.Functions.AVLayer;
using System.Collections.Generic;
using LoggerLibrary;
using System.Xml;
using System.Globalization;
using static CyviDor.Acrobat.Sdk.Functions.PDLayer;
using System.Runtime.InteropServices.ComTypes;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil : ModelUtil
    {


        /// <summary>
        /// Bit flags, so several standards combine in one value; SetStandardCompliant turns each
        /// set bit into a label, e.g. PdfUA | WCAG2_1 is 2 | 32 = 34 and gives "PDF/UA;WCAG 2.1
        /// AA;".
        /// </summary>
        [Flags]
        public enum StandardCompliant
        {
            None = 0, Section508 = 1 << 0, PdfUA = 1 << 1, OBNERIA = 1 << 2, WCAG2 = 1 << 3, OBNERIA2018 = 1 << 4, WCAG2_1 = 1 << 5, WCAG2_2 = 1 << 6
        }

        public static readonly Int32 AcrobatErrorStringBufferSize = 1024;

        /// <summary>
        /// Unmanaged sizes of the SDK structs, computed once at type initialisation with
        /// Marshal.SizeOf so they follow the marshalled layout rather than the managed one, then
        /// cast to UInt32.
        /// </summary>
        public static readonly UInt32 PDEContentAttrsSize = (UInt32)Marshal.SizeOf(typeof(PDEContentAttrs));
        public static readonly UInt32 PDEPSAttrsSize = (UInt32)Marshal.SizeOf(typeof(PDEPSAttrs));
        public static readonly UInt32 PDFontMetricsSize = (UInt32)Marshal.SizeOf(typeof(PDFontMetrics));
        public static readonly UInt32 PDEFontAttrsSize = (UInt32)Marshal.SizeOf(typeof(PDEFontAttrs));
        public static readonly UInt32 PDETextStateSize = (UInt32)Marshal.SizeOf(typeof(PDETextState));
        public static readonly UInt32 PDEGraphicStateSize = (UInt32)Marshal.SizeOf(typeof(PDEGraphicState));
        public static readonly UInt32 PDSMCInfoSize = (UInt32)Marshal.SizeOf(typeof(PDSMCInfo));

        /// <summary>
        /// Same kind of marshalled size as above, but left as Int32.
        /// </summary>
        public static readonly Int32 ASFixedRectSize = Marshal.SizeOf(typeof(ASFixedRect));

        /// <summary>
        /// Keyword text may be separated by either a comma or a semicolon.
        /// </summary>
        public static readonly Char[] KEYWORDS_SEPERATORS = new Char[] { ',', ';' };

        /// <summary>
        /// For each element the model has cut into several text-run parts, splits the parent
        /// Acrobat text at each part's end, reads the box of each resulting run, clips it and
        /// transforms it to page space, and stores it under the part's ID. The parent text is then
        /// put back to one run with its original characters, so the edit does not persist.
        /// </summary>
        private static void BuildSplitTextRunPartsIDToASFixedRectBBox(IInternalModel model,
            PageElementsCollections pageElementsCollections, System.Collections.IDictionary acquiredParentFormXObjPdeContents)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildSplitTextRunPartsIDToAVRectBBox", "Begin");
            // Nothing to measure when there are no leaf elements or no split runs; the method logs
            // and returns.
            if (pageElementsCollections.leafElements.Count == 0 ||
                pageElementsCollections.splitTextRunIDsToParts.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildSplitTextRunPartsIDToASFixedRectBBox", "Finish");
                return;
            }

            // Keys are the IDs of elements that were split; values are the ordered lists of
            // ITextRun parts that replace them.
            var enumerator = pageElementsCollections.splitTextRunIDsToParts.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Int32 elementID = (Int32)enumerator.Key;
                System.Collections.IList partElemInfos = (System.Collections.IList)enumerator.Value;

                IntPtr pdeElement = (IntPtr)pageElementsCollections.elementIDToPdeElement[elementID];

                ModelElementInfo elemInfo = model.GetModelElementInfo(elementID);

                // The parent text object is looked up by the element's Acrobat parent ID; all
                // splitting, measuring and restoring act on it.
                IntPtr pdeTextRun = (IntPtr)pageElementsCollections.elementIDToPdeElement[elemInfo.GetAcrobatParentID()];

                // Clip and transform are read once before any split and applied to every part's
                // box.
                IntPtr clipRect = PDEElementGetClip(pdeTextRun);
                Acrobat.Sdk.Structs.ASFixedMatrix ctm = GetPdeElementTransformationMatrix((ITextRun)elemInfo.modelElement, pageElementsCollections.elementIDToPdeElement, acquiredParentFormXObjPdeContents);
                // Saves the text item's characters so they can be written back after the splits.
                // The buffer has len + 3 bytes, and the four bytes from offset len - 1 are zeroed
                // before the copy of at most len + 2 bytes. For len 10 that clears bytes 9 to 12
                // of a 13-byte buffer.
                UInt32 len = PDETextItemGetTextLen(pdeElement);
                IntPtr buf = ASmalloc(len + 3);
                Marshal.WriteInt32(buf, (Int32)len - 1, 0);
                PDETextItemCopyText(pdeElement, buf, len + 2);
                // thisTextRunIndex is the run's index inside the parent, and backSliceIndex starts
                // at that run's first character offset in the parent text.
                Int32 thisTextRunIndex = elemInfo.GetIndexWithinAcrobatParent();
                Int32 backSliceIndex = PDETextRunGetCharOffset(pdeTextRun, thisTextRunIndex);
                StringInfo curStrInfo = new StringInfo();

                Int32 numPartElementID = partElemInfos.Count;
                Int32 lastIndex = numPartElementID - 1;
                ASFixedRect bbox = new ASFixedRect();
                // Each part except the last moves the split offset forward by its length in text
                // elements and splits there, so the current run ends where the part ends. For
                // example, from offset 20 with parts "ab", "cde" and "f", the splits fall at 22
                // and 25, and the three parts are read from run indices i, i+1 and i+2.
                for (Int32 index = 0; index < numPartElementID; ++index)
                {
                    ITextRun textRun = (ITextRun)partElemInfos[index];
                    if (index != lastIndex)
                    {
                        curStrInfo.String = textRun.GetText();
                        backSliceIndex += curStrInfo.LengthInTextElements;
                        // If splitting at the computed offset throws, it retries one character
                        // earlier. The lowered offset is kept, so later parts are counted from it.
                        try
                        {
                            PDETextSplitRunAt(pdeTextRun, backSliceIndex);
                        }
                        catch (Exception)
                        {
                            --backSliceIndex;
                            PDETextSplitRunAt(pdeTextRun, backSliceIndex);
                        }
                    }
                    // Post-increment moves to the run the previous split created, so the next part
                    // reads its own box.
                    PDETextGetBBox(pdeTextRun, 1, thisTextRunIndex++, ref bbox);
                    bbox = GetPdeElementClippedBBox(clipRect, bbox);
                    // The clipped box is transformed in place by the element's matrix, so the
                    // stored box is in page coordinates.
                    ASFixedMatrixTransformRect(ref bbox, ref ctm, ref bbox);
                    // The indexer overwrites any box already stored for this part ID.
                    pageElementsCollections.elementIDToASFixedRectBBox[textRun.GetID()] = bbox;
                }

                // Restoring the parent: removes the lastIndex runs that follow the first one, then
                // replaces the first run's characters with the saved full text of len characters.
                thisTextRunIndex = elemInfo.GetIndexWithinAcrobatParent();
                PDETextRemove(pdeTextRun, 1, thisTextRunIndex + 1, lastIndex);
                PDETextReplaceChars(pdeTextRun, 1, elemInfo.GetIndexWithinAcrobatParent(), buf, (Int32)len);
                ASfree(buf);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildSplitTextRunPartsIDToASFixedRectBBox", "Finish");
        }
        /// <summary>
        /// Pairs a form XObject element with content acquired from it. Release can first write that
        /// content back into the form, then always releases the content and sets both handles to
        /// NULL.
        /// </summary>
        public class BaseAcquiredPdeFormContent
        {
            public IntPtr pdeForm;
            public IntPtr formPdeContent;

            public BaseAcquiredPdeFormContent(IntPtr pdeForm, IntPtr formPdeContent)
            {
                this.pdeForm = pdeForm;
                this.formPdeContent = formPdeContent;
            }

            /// <summary>
            /// Pass true when the acquired content was edited and the form should take it; with
            /// false the content is only released.
            /// </summary>
            public void Release(Boolean setContent)
            {
                if (setContent)
                {
                    PDEFormSetContent(pdeForm, formPdeContent);
                }
                PDERelease(formPdeContent);
                pdeForm = NULL;
                formPdeContent = NULL;
            }
        }

        /// <summary>
        /// Also keeps the model's form XObject that the acquired content belongs to.
        /// </summary>
        public class AcquiredPdeFormContent : BaseAcquiredPdeFormContent
        {
            public readonly IFormXObject formXObject;

            public AcquiredPdeFormContent(IFormXObject formXObject, IntPtr pdeForm, IntPtr formPdeContent)
                : base(pdeForm, formPdeContent)
            {
                this.formXObject = formXObject;
            }
        }

        /// <summary>
        /// Plain holder for per-text font facts; the size is held both as an Int32 and as a Single.
        /// </summary>
        public class BasicFontInfo
        {
            public Boolean smallCaps;
            public Boolean allCaps;
            public Boolean isSymbolic;
            public String fontName;
            public String fontSubtype;
            public String fontEncoding;
            public String encodingEntryType;
            public Int32 fontSize;
            public Int32 textFontSize;
            public Single fontSizeAsFloat;
            public Single textFontSizeAsFloat;
            public String fontColor;
            public Boolean italic;
            public Boolean bold;
        }

        /// <summary>
        /// Holds font descriptor entries. Many fields are nullable, so a value that was not read
        /// can stay null instead of reading as zero.
        /// </summary>
        public class BasicFontDescriptor
        {
            public String type;
            public String fontName;
            public String fontFamily;
            public String fontStretch;
            public Int32? fontWeight;
            public Int32 flags;
            public DoubleRect fontBBox;
            public Double? italicAngle;
            public Double? ascent;
            public Double? descent;
            public Double? leading;
            public Double? capHeight;
            public Double? xHeight;
            public Double? stemV;
            public Double? stemH;
            public Double? avgWidth;
            public Double? maxWidth;
            public Double? missingWidth;
            public String fontFile;
            public String fontFile2;
            public String fontFile3;
            public String charSet;
        }

        /// <summary>
        /// Adds font dictionary data to the basic info. Widths are nullable per entry, fontBBox is
        /// held as text, and fontDescriptor and descendantFont nest further detail.
        /// </summary>
        public class FontInfo : BasicFontInfo
        {
            public String baseFont;
            public Int32? firstChar;
            public Int32? lastChar;
            public Int32?[] widths;
            public String differences;

            public Boolean isEmbedded;
            public String registry;
            public String ordering;
            public Int32 supplement;

            //EncodingDictionary has stuff in it
            public Boolean hasEncodingDictionary;
            public String encRegistry;
            public String encOrdering;
            public Int32 encSupplement;
            public String descendentFontSubtype;
            public String encodingStream;
            public String toUnicode;
            public String baseEncoding;
            public String charSet;
            public Int32 dictWMode;
            public String useCMap;
            public String charProcs;
            public String fontBBox;
            public String fontMatrix;
            public String resources;
            public IEncoding encoding;
            public BasicFontDescriptor fontDescriptor;
            public DescendantFont descendantFont;

        }

        /// <summary>
        /// Derives from FontInfo, so a descendant font carries every font field plus its CID-to-GID
        /// map data and CID system info.
        /// </summary>
        public class DescendantFont : FontInfo
        {
            public Boolean hasCIDToGIDMap;
            public String CIDToGIDMapType;
            public String CIDToGIDMap;
            public CIDSystemInfo cidSystemInfo;
        }

        /// <summary>
        /// Unlike FontInfo.supplement, this supplement is nullable.
        /// </summary>
        public class CIDSystemInfo
        {
            public String registry;
            public String ordering;
            public Int32? supplement;
        }

        public class DoubleRect
        {
            public Double? left;
            public Double? top;
            public Double? right;
            public Double? bottom;

            /// <summary>
            /// Prints in left, bottom, right, top order, not in field order. A null field prints
            /// empty: left 0, bottom null, right 10, top 5 gives "0,,10,5".
            /// </summary>
            public override String ToString()
            {
                return String.Format("{0},{1},{2},{3}", left, bottom, right, top);
            }
        }

        public struct PDFRect
        {
            public Int32 left;
            public Int32 top;
            public Int32 right;
            public Int32 bottom;

            /// <summary>
            /// Same left, bottom, right, top order as DoubleRect.ToString.
            /// </summary>
            public override String ToString()
            {
                return String.Format("{0},{1},{2},{3}", left, bottom, right, top);
            }
        }

        /// <summary>
        /// Alias for IntPtr.Zero, compared against and assigned to SDK handles, as Release does.
        /// </summary>
        public static readonly IntPtr NULL = IntPtr.Zero;
        public static readonly ASFixedRect EMPTY_BBOX = new ASFixedRect();
        /// <summary>
        /// Made on first use (it calls the host), which also sets pdTextSpaceTextLen, declared in
        /// another part of this class.
        /// </summary>
        public static IntPtr pdTextSpace => _pdTextSpace != IntPtr.Zero ? _pdTextSpace : (_pdTextSpace = GetPDTextBuffer(" ", ref pdTextSpaceTextLen));
        /// <summary>
        /// Zero until pdTextSpace is first read. The property tests this field, so setting it back
        /// to zero makes the next read build a new buffer.
        /// </summary>
        private static IntPtr _pdTextSpace;


        /// <summary>
        /// Returns the element's stored box unchanged when its page's original rotation is 0.
        /// Otherwise it converts the box through the document's page view to the coordinates the
        /// page would have unrotated.
        /// </summary>
        public static ASFixedRect GetLocationASFixedRect(IPageElement pageElement)
        {
            IInternalModel model = (IInternalModel)pageElement.GetModel();
            Int32 pageNumber = pageElement.GetPageNumber();
            IPage page = model.GetPage(pageNumber);
            ePDRotate originalPageRotate = (ePDRotate)page.GetOriginalRotate();
            if (originalPageRotate == ePDRotate.pdRotate0)
            {
                return pageElement.GetBBox();
            }
            else
            {
                return GetLocationASFixedRect(AVDocGetPageView(model.GetAVDoc()), pageNumber, originalPageRotate, pageElement.GetBBox());
            }
        }

        /// <summary>
        /// Maps the box to device space under the page's current rotation, sets the page rotation
        /// to 0, and maps the device box back to page space, which yields unrotated coordinates.
        /// The rotation is then restored before the view goes back to its original page, all inside
        /// a Begin/EndOperation pair.
        /// </summary>
        public static ASFixedRect GetLocationASFixedRect(IntPtr avPageView, Int32 pageNum, ePDRotate originalPageRotation, ASFixedRect bbox)
        {
            if (originalPageRotation == ePDRotate.pdRotate0)
            {
                return bbox;
            }
            else
            {
                AVPageViewBeginOperation(avPageView);
                Int32 originalPageNum = AVPageViewGetPageNum(avPageView);
                // The view must show the target page for the device mapping, so it is switched
                // only if needed and switched back afterwards.
                if (originalPageNum != pageNum)
                {
                    AVPageViewSetPageNum(avPageView, pageNum);
                }
                IntPtr page = AVPageViewGetPage(avPageView);
                AVRect deviceBBox = new AVRect();
                // Copy of the input, because the SDK calls take the rectangle by ref and the
                // result is written into it.
                ASFixedRect pageBBox = bbox;
                AVPageViewRectToDevice(avPageView, ref pageBBox, ref deviceBBox);
                PDPageSetRotate(page, 0);
                AVPageViewDeviceRectToPage(avPageView, ref deviceBBox, ref pageBBox);
                PDPageSetRotate(page, (Int16)originalPageRotation);
                if (originalPageNum != pageNum)
                {
                    AVPageViewSetPageNum(avPageView, originalPageNum);
                }
                AVPageViewEndOperation(avPageView);
                return pageBBox;
            }
        }
        /// <summary>
        /// Writes Subjectvalue as the Subject property under the PdfUANameSpace namespace and
        /// PdfUAPrefix prefix. All four SDK text objects are destroyed after the call.
        /// </summary>
        public static void SetPdfSubject(IntPtr pdDoc, String Subjectvalue)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetPdfSubject", "Begin");
            IntPtr xapPDFNameSpaceURL = ASTextFromPDText(InternalModelUtil.PdfUANameSpace);
            IntPtr xapPDFNameSpacePrefix = ASTextFromPDText(InternalModelUtil.PdfUAPrefix);
            IntPtr metaDataKey = ASTextFromPDText(Subject);
            IntPtr metaDataValue = ASTextFromPDText(Subjectvalue);
            PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, metaDataKey, metaDataValue);
            ASTextDestroy(xapPDFNameSpaceURL);
            ASTextDestroy(xapPDFNameSpacePrefix);
            ASTextDestroy(metaDataKey);
            ASTextDestroy(metaDataValue);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetPdfSubject", "Finish");

        }

        /// <summary>
        /// Despite its name, Subjectvalue holds the keywords here. The same value is written twice:
        /// once under the PDF/UA namespace and once under the "pdf" prefix with the PDF 1.3
        /// namespace.
        /// </summary>
        public static void SetKeywords(IntPtr pdDoc, String Subjectvalue)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetKeywords", "Begin");
            IntPtr xapPDFNameSpaceURL = ASTextFromPDText(InternalModelUtil.PdfUANameSpace);
            IntPtr xapPDFNameSpacePrefix = ASTextFromPDText(InternalModelUtil.PdfUAPrefix);
            IntPtr metaDataKey = ASTextFromPDText(Keywords);
            IntPtr metaDataValue = ASTextFromPDText(Subjectvalue);
            PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, metaDataKey, metaDataValue);
            ASTextDestroy(xapPDFNameSpaceURL);
            ASTextDestroy(xapPDFNameSpacePrefix);
            ASTextDestroy(metaDataKey);
            ASTextDestroy(metaDataValue);

            xapPDFNameSpaceURL = ASTextFromPDText("http://ns.adobe.com/pdf/1.3/");
            xapPDFNameSpacePrefix = ASTextFromPDText("pdf");
            metaDataKey = ASTextFromPDText(Keywords);
            metaDataValue = ASTextFromPDText(Subjectvalue);
            PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, metaDataKey, metaDataValue);

            ASTextDestroy(xapPDFNameSpaceURL);
            ASTextDestroy(xapPDFNameSpacePrefix);
            ASTextDestroy(metaDataKey);
            ASTextDestroy(metaDataValue);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetKeywords", "Finish");
        }

        /// <summary>
        /// With true, sets the PdfUAPath property to "1" under the PDF/UA namespace. With false,
        /// removes that property from the XMP packet and writes the whole packet back.
        /// </summary>
        public static void SetPdfUACompliant(IntPtr pdDoc, Boolean isCompliant)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetPdfUACompliant", "Begin");
            if (isCompliant == true)
            {
                IntPtr xapPDFNameSpaceURL = ASTextFromPDText(PdfUANameSpace);
                IntPtr xapPDFNameSpacePrefix = ASTextFromPDText(PdfUAPrefix);
                IntPtr tagName = ASTextFromPDText(PdfUAPath);
                IntPtr tagValue = ASTextFromPDText("1");
                PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, tagName, tagValue);
                ASTextDestroy(xapPDFNameSpaceURL);
                ASTextDestroy(xapPDFNameSpacePrefix);
                ASTextDestroy(tagName);
                ASTextDestroy(tagValue);
            }
            else
            {
                String xmp = GetXMP(pdDoc);

                // With no XMP, or only white space, there is nothing to remove and the document is
                // left unchanged.
                if (String.IsNullOrWhiteSpace(xmp))
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetPdfUACompliant", "Finish");
                    return;
                }

                // The reader is used only for its NameTable, which the namespace manager and the
                // XmlDocument share so prefixes resolve in the XPath queries.
                XmlReader reader = XmlReader.Create(new StringReader(xmp));

                XmlNamespaceManager manager = new XmlNamespaceManager(reader.NameTable);
                manager.AddNamespace("x", "adobe:ns:meta/");
                manager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                manager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
                manager.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
                manager.AddNamespace("pdf", "http://ns.adobe.com/pdf/1.3/");
                manager.AddNamespace(PdfUAPrefix, PdfUANameSpace);

                XmlDocument doc = new XmlDocument(manager.NameTable);
                // With no resolver, LoadXml does not fetch external DTDs or entities while parsing
                // the packet.
                doc.XmlResolver = null;
                doc.LoadXml(xmp);

                String basePath = "//rdf:Description";
                String key = PdfUAPrefix + ":" + PdfUAPath;
                // An RDF property can appear as a child element of rdf:Description or as an
                // attribute on it. The element form is tried first, then the attribute form, and
                // only the first matching Description is changed.
                XmlNode indetifiers = doc.SelectSingleNode(basePath + "/" + key, manager);
                if (indetifiers == null)
                {
                    indetifiers = doc.SelectSingleNode(basePath + "[@" + key + "]", manager);
                    if (indetifiers != null)
                    {
                        XmlNode indetifiersAttribute = indetifiers.Attributes.GetNamedItem(key);
                        if (indetifiersAttribute != null)
                        {
                            indetifiers.Attributes.RemoveNamedItem(key);
                        }
                    }
                }
                else
                {
                    XmlNode parent = indetifiers.ParentNode;
                    if (parent != null) parent.RemoveChild(indetifiers);
                }

                // Builds a NUL-terminated UTF-16 copy of the edited packet: the extra array slot
                // stays '\0', and the buffer has two bytes per char, so "abc" needs 4 chars and 8
                // bytes.
                xmp = doc.OuterXml;
                char[] chars = new char[xmp.Length + 1];
                xmp.CopyTo(0, chars, 0, xmp.Length);
                IntPtr @base = ASmalloc((UInt32)(chars.Length * 2));
                Marshal.Copy(chars, 0, @base, chars.Length);
                IntPtr xmpASText = ASTextFromUnicode(@base, 1);

                PDDocSetXAPMetadata(pdDoc, xmpASText);

                ASfree(@base);
                ASTextDestroy(xmpASText);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetPdfUACompliant", "Finish");
        }

        /// <summary>
        /// Returns true only if the catalog has a ViewerPreferences dictionary whose
        /// DisplayDocTitle entry is a boolean, whatever its value. A DisplayDocTitle of false still
        /// gives true, and a missing or non-dictionary ViewerPreferences gives false.
        /// </summary>
        public static Boolean GetHasDisplayDocTitleValue(OPAQUE_64_BITS catalogDict)
        {

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetHasDisplayDocTitleValue", "Begin");

            OPAQUE_64_BITS viewerPreferencesValue = CosDictGet(catalogDict, ASAtomFromString("ViewerPreferences"));
            if (CosObjGetType(viewerPreferencesValue) == (Int32)eCosType.CosDict)
            {
                OPAQUE_64_BITS displayDocTitleValue = CosDictGet(viewerPreferencesValue, ASAtomFromString("DisplayDocTitle"));
                if (CosObjGetType(displayDocTitleValue) == (Int32)eCosType.CosBoolean)
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetHasDisplayDocTitleValue", "Finish");
                    return true;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetHasDisplayDocTitleValue", "Finish");
            return false;

        }
        /// <summary>
        /// For any flags other than None, writes three properties under the pdfx prefix:
        /// NCCL_Standard as a semicolon-terminated list, NCCL_App from app, and NCCL_Status as
        /// "Passed" on every such call. For None, removes those three properties from the XMP
        /// packet and writes it back.
        /// </summary>
        public static void SetStandardCompliant(IntPtr pdDoc, StandardCompliant standardCompliant, String app = "PDF")
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetStandardCompliant", "Begin");
            if (standardCompliant != InternalModelUtil.StandardCompliant.None)
            {
                IntPtr xapPDFNameSpaceURL = ASTextFromPDText("http://ns.adobe.com/pdfx/1.3/");

                IntPtr xapPDFNameSpacePrefix = ASTextFromPDText("pdfx");

                // Labels are appended in flag order, not in the order the caller combined them,
                // and each label ends with ';', e.g. Section508 | WCAG2 (value 9) gives "Section
                // 508;WCAG 2.0 AA;".
                String standard = String.Empty;
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.Section508)) standard += "Section 508;";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.PdfUA)) standard += "PDF/UA;";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.OBNERIA)) standard += "OBNERIA;";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.WCAG2)) standard += "WCAG 2.0 AA;";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.OBNERIA2018)) standard += "OBNERIA (2018 Regulations);";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.WCAG2_1)) standard += "WCAG 2.1 AA;";
                if (standardCompliant.HasFlag(InternalModelUtil.StandardCompliant.WCAG2_2)) standard += "WCAG 2.2 AA;";

                IntPtr nccLStandardKey = ASTextFromPDText("NCCL_Standard");

                IntPtr nccLStandardValue = ASTextFromPDText(standard);

                PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, nccLStandardKey, nccLStandardValue);

                IntPtr nccLAppKey = ASTextFromPDText("NCCL_App");

                IntPtr nccLAppValue = ASTextFromPDText(app);

                PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, nccLAppKey, nccLAppValue);

                IntPtr nccLStatusKey = ASTextFromPDText("NCCL_Status");

                IntPtr nccLStatusValue = ASTextFromPDText("Passed");

                PDDocSetXAPMetadataProperty(pdDoc, xapPDFNameSpaceURL, xapPDFNameSpacePrefix, nccLStatusKey, nccLStatusValue);


                // Every SDK text object created above is destroyed only after all three properties
                // are written, because the namespace and prefix objects are shared by all three
                // calls.
                ASTextDestroy(xapPDFNameSpaceURL);
                ASTextDestroy(xapPDFNameSpacePrefix);
                ASTextDestroy(nccLStandardKey);
                ASTextDestroy(nccLStandardValue);
                ASTextDestroy(nccLAppKey);
                ASTextDestroy(nccLAppValue);
                ASTextDestroy(nccLStatusKey);
                ASTextDestroy(nccLStatusValue);
            }
            else
            {
                String xmp = GetXMP(pdDoc);

                // With no XMP there are no properties to remove, so the method logs and returns
                // early.
                if (String.IsNullOrWhiteSpace(xmp))
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetStandardCompliant", "Finish");
                    return;
                }

                XmlReader reader = XmlReader.Create(new StringReader(xmp));

                XmlNamespaceManager manager = new XmlNamespaceManager(reader.NameTable);
                manager.AddNamespace("x", "adobe:ns:meta/");
                manager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                manager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
                manager.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
                manager.AddNamespace("pdf", "http://ns.adobe.com/pdf/1.3/");
                manager.AddNamespace("pdfx", "http://ns.adobe.com/pdfx/1.3/");

                XmlDocument doc = new XmlDocument(manager.NameTable);
                doc.XmlResolver = null;
                doc.LoadXml(xmp);

                String basePath = "//rdf:Description";

                // Each of the three properties is removed separately; a property that is absent
                // leaves the packet unchanged.
                String key = "pdfx:NCCL_Standard";

                RemoveNode(manager, doc, basePath, key);

                key = "pdfx:NCCL_App";

                RemoveNode(manager, doc, basePath, key);

                key = "pdfx:NCCL_Status";

                RemoveNode(manager, doc, basePath, key);

                // Same NUL-terminated UTF-16 conversion as in SetPdfUACompliant before the whole
                // packet is written back.
                xmp = doc.OuterXml;
                char[] chars = new char[xmp.Length + 1];
                xmp.CopyTo(0, chars, 0, xmp.Length);
                IntPtr @base = ASmalloc((UInt32)(chars.Length * 2));
                Marshal.Copy(chars, 0, @base, chars.Length);
                IntPtr xmpASText = ASTextFromUnicode(@base, 1);

                PDDocSetXAPMetadata(pdDoc, xmpASText);

                ASfree(@base);
                ASTextDestroy(xmpASText);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetStandardCompliant", "Finish");

        }

        /// <summary>
        /// Deletes the property key from the first rdf:Description that has it. It first looks for
        /// key as a child element and removes that element from its parent; otherwise it looks for
        /// key as an attribute and removes the attribute. If neither is found, nothing changes.
        /// </summary>
        private static void RemoveNode(XmlNamespaceManager manager, XmlDocument doc, String path, String key)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "RemoveNode", "Begin");
            XmlNode node = doc.SelectSingleNode(path + "/" + key, manager);
            if (node == null)
            {
                node = doc.SelectSingleNode(path + "[@" + key + "]", manager);
                if (node != null)
                {
                    XmlNode nodeAttribute = node.Attributes.GetNamedItem(key);
                    if (nodeAttribute != null)
                    {
                        node.Attributes.RemoveNamedItem(key);
                    }
                }
            }
            else
            {
                XmlNode parent = node.ParentNode;
                if (parent != null) parent.RemoveChild(node);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "RemoveNode", "Finish");
        }
    }
}
