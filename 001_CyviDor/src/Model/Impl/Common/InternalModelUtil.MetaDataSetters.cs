/*
 * Reads and writes document-level PDF metadata through the Acrobat Cos and PD layers: catalog
 * flags (DisplayDocTitle, MarkInfo Suspects and Marked), the catalog Lang entry, Info dictionary
 * entries, named-destination tree entries and keyword lists. Keywords are kept both in the Info
 * dictionary and in the XMP packet. Keyword strings go through GetKeywordsParts, which splits them
 * on KEYWORDS_SEPERATORS but keeps quoted segments whole. The parts then feed either the XMP DOM
 * rewrite in SetKeywordsInPDFXMP or the per-item calls in SetKeywordsInXMP. Native buffers from
 * GetPDTextBuffer and ASmalloc are freed after the Cos or PD call that uses them, and most methods
 * log Begin and Finish entries.
 */
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using LoggerLibrary;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil : ModelUtil
    {
        /// <summary>
        /// Appends to headerIDs the entries of the attribute dictionary's Headers array, without
        /// clearing the list first. String items are added as their text, name items as the name's
        /// text, and items of any other type are skipped. If Headers is absent or is not an array,
        /// the list is left unchanged.
        /// </summary>
        public static void GetDirectlyAssociatedLinkedHeaderIDs(OPAQUE_64_BITS pdsAttrObjDict, IList headerIDs)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetDirectlyAssociatedLinkedHeaderIDs), "Begin");

            OPAQUE_64_BITS headers = CosLayer.CosDictGet(pdsAttrObjDict, ASLayer.ASAtomFromString("Headers"));
            if (CosLayer.CosObjGetType(headers) == (int)eCosType.CosArray)
            {
                int count = CosLayer.CosArrayLength(headers);
                for (int i = 0; i < count; i++)
                {
                    OPAQUE_64_BITS header = CosLayer.CosArrayGet(headers, i);
                    // The type is read again in the else-if. Each array item can be either a
                    // string or a name, and both are accepted as header IDs.
                    if (CosLayer.CosObjGetType(header) == (int)eCosType.CosString)
                    {
                        string linkedHeaderId = InternalModelUtil.GetString(header);
                        headerIDs.Add(linkedHeaderId);
                    }
                    else if(CosLayer.CosObjGetType(header) == (int)eCosType.CosName)
                    {
                        string linkedHeaderId = InternalModelUtil.GetString(CosLayer.CosNameValue(header));
                        headerIDs.Add(linkedHeaderId);
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetDirectlyAssociatedLinkedHeaderIDs), "Finish");
        }

        /// <summary>
        /// Writes DisplayDocTitle into the catalog's ViewerPreferences dictionary and creates that
        /// dictionary when the catalog has none.
        /// </summary>
        public static void SetDisplayDocTitleValue(IntPtr cosDoc, OPAQUE_64_BITS catalogDict, bool displayDocTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetDisplayDocTitleValue), "Begin");
            ushort viewerPreferencesAtom = ASLayer.ASAtomFromString("ViewerPreferences");
            OPAQUE_64_BITS viewerPreferencesDict = CosLayer.CosDictGet(catalogDict, viewerPreferencesAtom);

            // A missing key yields a Cos null object, so this check is what triggers creating the
            // dictionary and linking it into the catalog before it is written to.
            if (CosLayer.CosObjGetType(viewerPreferencesDict) == (int)eCosType.CosNull)
            {
                viewerPreferencesDict = CosLayer.CosNewDict(cosDoc, 1, 3);
                CosLayer.CosDictPut(catalogDict, viewerPreferencesAtom, viewerPreferencesDict);
            }
            // If ViewerPreferences exists but is not a dictionary, nothing is written and the
            // existing entry is left as it is.
            if (CosLayer.CosObjGetType(viewerPreferencesDict) == (int)eCosType.CosDict)
            {
                CosLayer.CosDictPut(viewerPreferencesDict, ASLayer.ASAtomFromString("DisplayDocTitle"), CosLayer.CosNewBoolean(cosDoc, 0, displayDocTitle ? (ushort)1 : (ushort)0));
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetDisplayDocTitleValue), "Finish");
        }

        /// <summary>
        /// Sets MarkInfo/Suspects in the catalog. A MarkInfo dictionary is created only when
        /// suspects is true. With false and no MarkInfo, nothing is written, so no dictionary is
        /// added just to hold a false flag.
        /// </summary>
        public static void SetSuspectsValue(IntPtr cosDoc, OPAQUE_64_BITS catalogDict, bool suspects)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetSuspectsValue), "Begin");
            ushort markInfoAtom = ASLayer.ASAtomFromString("MarkInfo");
            OPAQUE_64_BITS markInfoDict = CosLayer.CosDictGet(catalogDict, markInfoAtom);

            if (suspects && CosLayer.CosObjGetType(markInfoDict) == (int)eCosType.CosNull)
            {
                markInfoDict = CosLayer.CosNewDict(cosDoc, 1, 2);      
                CosLayer.CosDictPut(catalogDict, markInfoAtom, markInfoDict);
            }

            // This runs both for a MarkInfo that already existed and for one just created above.
            // An existing MarkInfo receives an explicit false when suspects is false.
            if (CosLayer.CosObjGetType(markInfoDict) == (int)eCosType.CosDict)
            {
                CosLayer.CosDictPut(markInfoDict, ASLayer.ASAtomFromString("Suspects"), CosLayer.CosNewBoolean(cosDoc, 0, suspects ? (ushort)1 : (ushort)0));
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetSuspectsValue), "Finish");
        }

        /// <summary>
        /// Sets MarkInfo/Marked with the same rule as SetSuspectsValue: MarkInfo is created only
        /// when value is true, and an existing MarkInfo dictionary gets the flag written either
        /// way.
        /// </summary>
        public static bool SetIsMarkedValue(IntPtr cosDoc, OPAQUE_64_BITS catalogDict, bool value)
        {
            ushort markInfoAtom = ASLayer.ASAtomFromString("MarkInfo");
            OPAQUE_64_BITS markInfoDict = CosLayer.CosDictGet(catalogDict, markInfoAtom);

            if (value && CosLayer.CosObjGetType(markInfoDict) == (int)eCosType.CosNull)
            {
                markInfoDict = CosLayer.CosNewDict(cosDoc, 1, 2);
                CosLayer.CosDictPut(catalogDict, markInfoAtom, markInfoDict);
            }

            if (CosLayer.CosObjGetType(markInfoDict) == (int)eCosType.CosDict)
            {
                CosLayer.CosDictPut(markInfoDict, ASLayer.ASAtomFromString("Marked"), CosLayer.CosNewBoolean(cosDoc, 0, value ? (ushort)1 : (ushort)0));
            }
            return false;
        }

        /// <summary>
        /// Sets the catalog Lang entry. A non-empty language is encoded with GetPDTextBuffer; an
        /// empty string stores a zero-length string rather than removing the key.
        /// </summary>
        public static void SetMetaDataLanguageValue(IntPtr cosDoc, OPAQUE_64_BITS catalogDict, string langauage)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetMetaDataLanguageValue), "Begin");
            ushort langAtom = ASLayer.ASAtomFromString("Lang");
            if (langauage != String.Empty)
            {
                int byteCount = 0;
                IntPtr languagePtr = GetPDTextBuffer(langauage, ref byteCount);

                CosLayer.CosDictPut(catalogDict, langAtom, CosLayer.CosNewString(cosDoc, 0, languagePtr, byteCount));

                // The text buffer is released only after CosNewString has been built from it.
                ASLayer.ASfree(languagePtr);
            }
            else
            {
                CosLayer.CosDictPut(catalogDict, langAtom, CosLayer.CosNewString(cosDoc, 0, NULL, 0));
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetMetaDataLanguageValue), "Finish");
        }

        /// <summary>
        /// Builds one name-tree pair for a named destination. name receives the destination's name
        /// as a PDText string. value receives a destination array of the form [pageDict /FitType
        /// params...].
        /// </summary>
        public static void CreateDestTreeEntry(INamedDestination namedDestination, IntPtr cosDoc, ref OPAQUE_64_BITS name, ref OPAQUE_64_BITS value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(CreateDestTreeEntry), "Begin");
            int byteCount = 0;
            IntPtr namedDestinationName = InternalModelUtil.GetPDTextBuffer(namedDestination.GetName(), ref byteCount);
            name = CosLayer.CosNewString(cosDoc, 0, namedDestinationName, byteCount);
            ASLayer.ASfree(namedDestinationName);
            // The page is acquired only to reach its Cos dictionary for element 0 of the array,
            // and it is released at the end of the method.
            IntPtr pdPage = PDLayer.PDDocAcquirePage((namedDestination.GetModel() as IInternalModel).GetPDDoc(), namedDestination.GetPageNumber());
            OPAQUE_64_BITS pageDict = PDLayer.PDPageGetCosObj(pdPage);
            // For XYZ the array is [page /XYZ left top zoom]. Coordinates are truncated by the int
            // cast, so a left of 72.9 is stored as 72. Zoom is converted to fixed point. A missing
            // value becomes a Cos null, which the PDF destination syntax treats as leaving that
            // parameter unchanged.
            if (namedDestination.GetFitType() == "XYZ")
            {
                value = CosLayer.CosNewArray(cosDoc, 0, 5);
                CosLayer.CosArrayPut(value, 0, pageDict);
                CosLayer.CosArrayPut(value, 1, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(namedDestination.GetFitType())));
                CosLayer.CosArrayPut(value, 2, !namedDestination.GetLeft().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetLeft().Value)));
                CosLayer.CosArrayPut(value, 3, !namedDestination.GetTop().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetTop().Value)));
                CosLayer.CosArrayPut(value, 4, !namedDestination.GetZoom().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewFixed(cosDoc, 0, ASLayer.ASFloatToFixed(namedDestination.GetZoom().Value)));
            }
            else if (namedDestination.GetFitType() == "Fit" || namedDestination.GetFitType() == "FitB")
            {
                value = CosLayer.CosNewArray(cosDoc, 0, 2);
                CosLayer.CosArrayPut(value, 0, pageDict);
                CosLayer.CosArrayPut(value, 1, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(namedDestination.GetFitType())));           
            }
            else if (namedDestination.GetFitType() == "FitH" || namedDestination.GetFitType() == "FitBH")
            {
                value = CosLayer.CosNewArray(cosDoc, 0, 3);
                CosLayer.CosArrayPut(value, 0, pageDict);
                CosLayer.CosArrayPut(value, 1, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(namedDestination.GetFitType())));
                CosLayer.CosArrayPut(value, 2, !namedDestination.GetTop().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetTop().Value)));
            }
            else if (namedDestination.GetFitType() == "FitV" || namedDestination.GetFitType() == "FitBV")
            {
                value = CosLayer.CosNewArray(cosDoc, 0, 3);
                CosLayer.CosArrayPut(value, 0, pageDict);
                CosLayer.CosArrayPut(value, 1, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(namedDestination.GetFitType())));
                CosLayer.CosArrayPut(value, 2, !namedDestination.GetLeft().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetLeft().Value)));

            }
            // FitR stores the rectangle in PDF order: left, bottom, right, top. For a fit type not
            // matched by any branch, value keeps whatever the caller passed in.
            if (namedDestination.GetFitType() == "FitR")
            {
                value = CosLayer.CosNewArray(cosDoc, 0, 6);
                CosLayer.CosArrayPut(value, 0, pageDict);
                CosLayer.CosArrayPut(value, 1, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(namedDestination.GetFitType())));
                CosLayer.CosArrayPut(value, 2, !namedDestination.GetLeft().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetLeft().Value)));
                CosLayer.CosArrayPut(value, 3, !namedDestination.GetBottom().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetBottom().Value)));
                CosLayer.CosArrayPut(value, 4, !namedDestination.GetRight().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetRight().Value)));
                CosLayer.CosArrayPut(value, 5, !namedDestination.GetTop().HasValue ? CosLayer.CosNewNull() : CosLayer.CosNewInteger(cosDoc, 0, (int)(namedDestination.GetTop().Value)));
            }
            PDLayer.PDPageRelease(pdPage);
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(CreateDestTreeEntry), "Finish");
        }

        /// <summary>
        /// Rewrites the keywords in the document's XMP packet through an XmlDocument. It replaces
        /// the pdf:Keywords attribute and rebuilds dc:subject as an rdf:Bag with one rdf:li per
        /// keyword, then stores the serialized XML back with PDDocSetXAPMetadata. value must be
        /// non-null, because GetKeywordsParts calls IndexOfAny on it.
        /// </summary>
        public static void SetKeywordsInPDFXMP(IntPtr pdDoc, string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsInPDFXMP), "Begin");
            string xmp = GetXMP(pdDoc);
            // A document without an XMP packet is left untouched. No packet is created here.
            if (string.IsNullOrWhiteSpace(xmp))
            {
                ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsInPDFXMP), "Finish");
                return;
            }
            XmlReader rdr = XmlReader.Create(new StringReader(xmp));
            // The namespace manager shares the reader's name table with the XmlDocument below, so
            // the prefixes registered here resolve in the XPath queries.
            XmlNamespaceManager nsMngr = new XmlNamespaceManager(rdr.NameTable);
            nsMngr.AddNamespace("x", "adobe:ns:meta/");
            nsMngr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
            nsMngr.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            nsMngr.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
            nsMngr.AddNamespace("pdf", "http://ns.adobe.com/pdf/1.3/");
            nsMngr.AddNamespace(PdfUAPrefix, PdfUANameSpace);

            XmlDocument soureceXMPDoc = new XmlDocument(nsMngr.NameTable);
            // With no resolver, the loader does not fetch external resources referenced by the
            // packet.
            soureceXMPDoc.XmlResolver = null;
            soureceXMPDoc.LoadXml(xmp);
            string rdfDescNodeXPath = "//rdf:Description";
            string nodeName = "pdf:Keywords";
            // Only the first rdf:Description that already has a pdf:Keywords attribute is updated.
            // If no description has that attribute, no pdf:Keywords is added.
            XmlNode xNode = soureceXMPDoc.SelectSingleNode(String.Format("{0}[@{1}]", rdfDescNodeXPath, nodeName), nsMngr);
            if (xNode != null)
            {
                if (xNode.Attributes != null)
                {
                    XmlNode att = xNode.Attributes.GetNamedItem(nodeName);
                    if (att != null)
                    {
                        xNode.Attributes.RemoveNamedItem(nodeName);
                    }
                    // The attribute is re-added with the trimmed full string only when value is
                    // non-empty. A null or empty value leaves pdf:Keywords removed.
                    if (!String.IsNullOrEmpty(value))
                    {
                        XmlAttribute newAttribute = soureceXMPDoc.CreateAttribute(nodeName, "http://ns.adobe.com/pdf/1.3/");
                        newAttribute.Value = value.Trim();
                        xNode.Attributes.Append(newAttribute);
                    }
                }
            }

            nodeName = "dc:subject";
            // The first dc:subject under any rdf:Description is reused after its children are
            // cleared. Otherwise a new dc:subject element is appended to the first rdf:Description
            // in the packet.
            xNode = soureceXMPDoc.SelectSingleNode(String.Format("{0}/{1}", rdfDescNodeXPath, nodeName), nsMngr);
            if (xNode != null)
            {
                xNode.RemoveAll();
            }
            else
            {
                XmlNode dcNode = soureceXMPDoc.SelectSingleNode(String.Format("{0}", rdfDescNodeXPath), nsMngr);

                xNode = soureceXMPDoc.CreateNode("element", "dc:subject", "http://purl.org/dc/elements/1.1/");
                dcNode.AppendChild(xNode);
            }

            // The rdf prefix in this fragment resolves because the document already declares it,
            // so this yields an empty rdf:Bag in the RDF namespace.
            xNode.InnerXml = "<rdf:Bag></rdf:Bag>";

            // The Bag is looked up again by path because InnerXml replaced the children and left
            // no handle to the new element.
            xNode = soureceXMPDoc.SelectSingleNode(String.Format("{0}/{1}/rdf:Bag", rdfDescNodeXPath, nodeName), nsMngr);
            string[] keywordsParts = GetKeywordsParts(value);
            foreach (var keyword in keywordsParts)
            {
                if (string.IsNullOrWhiteSpace(keyword))
                    continue;

                //while creating we need to manually remove the double quotes as the parser doesn't do automatically
                //but on metadata fetch it considers double quotes as normal attached characters so while
                //creation we need to trim it manually. for ex, "keyword with spaces"
                XmlNode nd = soureceXMPDoc.CreateNode("element", "rdf:li", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
                // Quotes that GetKeywordsParts kept around a grouped keyword are removed here. For
                // example, "big data" is stored as big data.
                nd.InnerText = keyword.Trim().Replace("\"", String.Empty);
                xNode.AppendChild(nd);
            }

            xmp = soureceXMPDoc.OuterXml;

            // The extra zero char at the end terminates the UTF-16 text passed to
            // ASTextFromUnicode. The allocation size is two bytes per char, so 10 chars plus the
            // terminator take 22 bytes.
            char[] xmpCharArray = new char[xmp.Length + 1];
            xmp.CopyTo(0, xmpCharArray, 0, xmp.Length);

            int size = xmpCharArray.Length * 2;
            IntPtr xmpPtr = ASLayer.ASmalloc((uint)size);
            Marshal.Copy(xmpCharArray, 0, xmpPtr, xmpCharArray.Length);
            IntPtr xmpASText = ASLayer.ASTextFromUnicode(xmpPtr, 1);
            PDLayer.PDDocSetXAPMetadata(pdDoc, xmpASText);
            // The raw buffer and the ASText are both released after PDDocSetXAPMetadata has been
            // called with the text.
            ASLayer.ASfree(xmpPtr);
            ASLayer.ASTextDestroy(xmpASText);

            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsInPDFXMP), "Finish");
        }

        /// <summary>
        /// Splits a keyword string on KEYWORDS_SEPERATORS, but first hides any ';' or ',' inside
        /// double-quoted segments behind U+003B and U+002C placeholders. The placeholders are
        /// restored in each part, and the quotes themselves stay in the parts. With ';' and ',' as
        /// separators, red; "a;b", blue gives red, "a;b" and blue.
        /// </summary>
        public static string[] GetKeywordsParts(string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetKeywordsParts), "Begin");
            string[] keywordsParts;

            int splitIndex = value.IndexOfAny(KEYWORDS_SEPERATORS);
            // Splitting happens only when a separator occurs after position 0. A string with no
            // separator, or one whose first separator is its first character, comes back whole as
            // a single part.
            if (splitIndex > 0)
            {
                foreach (string item in Regex.Matches(value, @"""([^""]*)""").Cast<Match>().Select(match => match.ToString()))
                {
                    value = value.Replace(item, item.Replace(";", "U+003B").Replace(",", "U+002C"));
                }
                // RemoveEmptyEntries drops the empty pieces produced by adjacent separators.
                // Whitespace-only pieces are kept, and the callers skip them.
                keywordsParts = value.Split(KEYWORDS_SEPERATORS, StringSplitOptions.RemoveEmptyEntries).Select(part => part.Replace("U+003B", ";").Replace("U+002C", ",")).ToArray<string>();
            }
            else
            {
                keywordsParts = new string[] { value };
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetKeywordsParts), "Finish");

            return keywordsParts;
        }

        /// <summary>
        /// Writes the keywords as dc:subject array items through the PD XAP metadata calls instead
        /// of an XML rewrite. Each non-blank trimmed part becomes one item, indexed from 0.
        /// </summary>
        public static string SetKeywordsInXMP(IntPtr pdDoc, string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsInXMP), "Begin");

            string[] keywordsParts = GetKeywordsParts(value);
            int index = 0;
            IntPtr namespaceText = ASLayer.ASTextFromPDText("http://purl.org/dc/elements/1.1/");
            IntPtr prefixText = ASLayer.ASTextFromPDText("dc");
            IntPtr arrayNameText = ASLayer.ASTextFromPDText("subject");
            int arrayItemsCount = PDLayer.PDDocCountXAPMetadataArrayItems(pdDoc, namespaceText, arrayNameText);

            //Reset all
            for (int i = 0; i < arrayItemsCount; i++)
            {
                IntPtr emptyTextPtr = ASLayer.ASTextFromPDText(String.Empty);

                PDLayer.PDDocSetXAPMetadataArrayItem(pdDoc, namespaceText, prefixText, arrayNameText, i, emptyTextPtr);
                ASLayer.ASTextDestroy(emptyTextPtr);
            }

            foreach (string keyword in keywordsParts)
            {
                string trimmedKeyword = keyword.Trim();
                // index is advanced only for keywords that are written, so blank parts leave no
                // gaps in the item indices.
                if (string.IsNullOrWhiteSpace(trimmedKeyword))
                    continue;

                // The buffer is built the same way as in SetKeywordsInPDFXMP: UTF-16 chars plus a
                // terminating zero char, two bytes each.
                char[] xmpCharArray = new char[trimmedKeyword.Length + 1];
                trimmedKeyword.CopyTo(0, xmpCharArray, 0, trimmedKeyword.Length);

                int size = xmpCharArray.Length * 2;
                IntPtr keywordPtr = ASLayer.ASmalloc((uint)size);
                Marshal.Copy(xmpCharArray, 0, keywordPtr, xmpCharArray.Length);
                IntPtr keywords = ASLayer.ASTextFromUnicode(keywordPtr, (short)1);
                try
                {
                    PDLayer.PDDocSetXAPMetadataArrayItem(pdDoc, namespaceText, prefixText, arrayNameText, index, keywords);
                }
                catch
                {

                }
                ASLayer.ASfree(keywordPtr);
                ASLayer.ASTextDestroy(keywords);
                ++index;
            }
            // The namespace, prefix and array-name texts are shared by every item call above and
            // are destroyed only after the loop.
            ASLayer.ASTextDestroy(namespaceText);
            ASLayer.ASTextDestroy(prefixText);
            ASLayer.ASTextDestroy(arrayNameText);

            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsInXMP), "Finish");

            return string.Empty;
        }

        /// <summary>
        /// Writes the whole keyword string, unsplit, as the Info dictionary's Keywords entry
        /// through the Cos layer. A null or empty value removes the entry.
        /// </summary>
        public static void SetKeywordsDirectly(IntPtr pdDoc, string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsDirectly), "Begin");
            ushort keywordsAtom = ASLayer.ASAtomFromString(Keywords);
            IntPtr cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
            OPAQUE_64_BITS docInfoDict = CosLayer.CosDocGetInfoDict(cosDoc);
            if (!string.IsNullOrEmpty(value))
            {
                int byteCount = 0;
                IntPtr keywordPtr = GetPDTextBuffer(value, ref byteCount);

                CosLayer.CosDictPut(docInfoDict, keywordsAtom, CosLayer.CosNewString(cosDoc, 0, keywordPtr, byteCount));
                ASLayer.ASfree(keywordPtr);
            }
            else
            {
                CosLayer.CosDictRemove(docInfoDict, keywordsAtom);
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetKeywordsDirectly), "Finish");
        }

        /// <summary>
        /// Sets an Info entry through PDDocSetInfo and, for the Keywords key, also updates XMP. The
        /// key is cleared first, so a blank value leaves it unset.
        /// </summary>
        public static void SetMetaDataKeyValue(IntPtr pdDoc, string key, string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetMetaDataKeyValue), "Begin");
            PDLayer.PDDocSetInfo(pdDoc, key, NULL, 0);
            if (!string.IsNullOrWhiteSpace(value))
            {
                int byteCount = 0;
                string valueToSet = value;
                if (key == Keywords)
                    valueToSet = GetKeywordsParts(value)[0];
                IntPtr keywordPtr = GetPDTextBuffer(valueToSet, ref byteCount);
                PDLayer.PDDocSetInfo(pdDoc, key, keywordPtr, byteCount);
                ASLayer.ASfree(keywordPtr);

                if (key == Keywords)
                {
                    SetKeywordsInPDFXMP(pdDoc, value);
                }
            }
            else if (key == Keywords)
            {
                // For a blank Keywords value the XMP keywords are still rewritten. null is turned
                // into an empty string so GetKeywordsParts does not receive null.
                SetKeywordsInPDFXMP(pdDoc, value ?? String.Empty);
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(SetMetaDataKeyValue), "Finish");
        }

        /// <summary>
        /// Removes a key from a Cos dictionary and then destroys its former value when it is a
        /// dictionary, stream, array or string. Other types, such as names, numbers and booleans,
        /// are only unlinked.
        /// </summary>
        public static void DestroyCosObjEntryInDictionary(OPAQUE_64_BITS cosDict, ushort key)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(DestroyCosObjEntryInDictionary), "Begin");
            // The value must be fetched before CosDictRemove, or there is no handle left to
            // destroy.
            OPAQUE_64_BITS value = CosLayer.CosDictGet(cosDict, key);
            CosLayer.CosDictRemove(cosDict, key);

            eCosType cosType = (eCosType)CosLayer.CosObjGetType(value);
            switch (cosType)
            {
                case eCosType.CosDict:
                case eCosType.CosStream:
                case eCosType.CosArray:
                case eCosType.CosString:
                    CosLayer.CosObjDestroy(value);
                    break;
                default:
                    break;
            }
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(DestroyCosObjEntryInDictionary), "Finish");
        }

        /// <summary>
        /// Turns a tag type name into an atom by passing ASAtomFromString a null-terminated UTF-8
        /// copy of the name.
        /// </summary>
        public static ushort GetPdsElementTypeAtomFromString(string tagTypeName)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetPdsElementTypeAtomFromString), "Begin");
            int byteCount = UTF8_Encoding.GetByteCount(tagTypeName);
            byte[] bytes = UTF8_Encoding.GetBytes(tagTypeName);
            // The new array is zero-filled, so its extra last byte is the terminator. "Span" takes
            // 4 bytes plus 1, giving a 5-byte buffer.
            byte[] buffer = new byte[byteCount + 1];
            bytes.CopyTo(buffer, 0);

            IntPtr intptr = ASLayer.ASmalloc((uint)buffer.Length);
            Marshal.Copy(buffer, 0, intptr, buffer.Length);
            ushort result = ASLayer.ASAtomFromString(intptr);
            // The native copy is freed once the atom has been obtained, and only the atom value is
            // returned.
            ASLayer.ASfree(intptr);
            ActionLogger.GetInstance.Log("CyviDor", nameof(InternalModelUtil), nameof(GetPdsElementTypeAtomFromString), "Finish");
            return result;
        }
    }
}
