/*
 * Reads document-level metadata out of a PDF through the Acrobat SDK's AS, Cos and PD layers and
 * returns it as managed strings, booleans and flags. Catalog getters look up a key in the catalog
 * or in a nested dictionary, check the Cos type code, and fall back to a default when the type
 * does not match. XMP getters take the packet text that GetXMP returns and pass it to
 * containsMetaKey, which parses it again on each call. Unmanaged buffers from ASmalloc are
 * pre-terminated, filled by the SDK, copied into a managed string and released with ASfree before
 * the method returns. Most methods bracket their work with Begin and Finish log entries.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;

using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Enums;

using LoggerLibrary;

namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil : ModelUtil
    {
        /// <summary>
        /// Builds a new unique identifier string for a session, or returns an empty string when the
        /// SDK reports that generation failed (any result other than 1).
        /// </summary>
        public static string GetSessionID()
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSessionID", "Begin");
            ASUUID sessionUUID = new ASUUID();

            string sessionUUIDString = string.Empty;

            // The UUID struct is filled in place through the ref argument, so it is only valid to
            // format inside this branch.
            if (ASLayer.ASUUIDGenUnique(ref sessionUUID) == 1)
            {
                //Allocate memory to store sessionID in as a string buffer.
                IntPtr CStringMem = ASLayer.ASmalloc(41);

                ASLayer.ASUUIDToCString(CStringMem, ref sessionUUID);
                // Forces a terminator at offset 40 of the 41-byte buffer, so the ANSI read below
                // stops within the allocation and yields at most 40 characters.
                Marshal.WriteByte(CStringMem, 40, 0);
                // The managed string is a copy, which is why the unmanaged buffer can be freed
                // right after this line.
                sessionUUIDString = Marshal.PtrToStringAnsi(CStringMem);

                ASLayer.ASfree(CStringMem);
                
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSessionID", "Finish");

                return sessionUUIDString;
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSessionID", "Finish");
            return string.Empty;
        }

        /// <summary>
        /// Returns true only when the catalog's Metadata entry is a stream; a missing key or any
        /// other object type gives false.
        /// </summary>
        public static bool HasXMP(OPAQUE_64_BITS catalogDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasXMP", "Begin");
            OPAQUE_64_BITS metadata = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Metadata"));

            if (CosLayer.CosObjGetType(metadata) == 8 /* CosStream */)
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasXMP", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasXMP", "Finish");
            return false;
        }

        /// <summary>
        /// Returns the document's full XMP packet as UTF-16 text, or null when the document yields
        /// no XAP metadata object; null and empty must be told apart by callers before they parse
        /// the result.
        /// </summary>
        public static String GetXMP(IntPtr pdDoc)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetXMP", "Begin"); 
            // Get all the Document Metadata even if we don't have a CosObj version
            String xmpString = null;
            // Retrieve an owning XAP object with all of the document metadata
            IntPtr xmpObj = PDLayer.PDDocGetXAPMetadata(pdDoc);
            // NULL is the class's own null-pointer value, compared against the handle the SDK
            // returns.
            if (xmpObj != NULL)
            {
                IntPtr xmpUnicode = ASLayer.ASTextGetUnicode(xmpObj);
                // Copies the text into managed memory before the owning object is destroyed;
                // reversing these two steps would read freed memory.
                xmpString = Marshal.PtrToStringUni(xmpUnicode);
                // Dispose of our owning XAP object.
                ASLayer.ASTextDestroy(xmpObj);
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetXMP", "Finish");
            return xmpString;
        }

        /// <summary>
        /// Parses the XMP text and looks up key under the XPath in path, first as a child element
        /// and then as an attribute, writing what it finds into value. A malformed packet makes
        /// LoadXml throw, and the exception is not caught here. A null xmp fails when the
        /// StringReader is built. When nothing matches, value keeps whatever the caller passed in.
        /// The one exception is an element found with empty text, which sets value to that empty
        /// text.
        /// </summary>
        public static bool containsMetaKey(string xmp, string path, string key, ref string value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "containsMetaKey", "Begin");
            // The reader exists to supply a name table, which the namespace manager and the
            // document then share.
            XmlReader xmpReader = XmlReader.Create(new System.IO.StringReader(xmp));
            XmlNamespaceManager manager = new XmlNamespaceManager(xmpReader.NameTable);
            manager.AddNamespace("x", "adobe:ns:meta/");
            manager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
            manager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            manager.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
            manager.AddNamespace("pdf", "http://ns.adobe.com/pdf/1.3/");
            manager.AddNamespace(PdfUAPrefix, PdfUANameSpace);
            manager.AddNamespace("pdfx", "http://ns.adobe.com/pdfx/1.3/");
            XmlDocument doc = new XmlDocument(manager.NameTable);
            // With no resolver, DTDs and external entities referenced by the packet are not
            // fetched while it loads.
            doc.XmlResolver = null;

            doc.LoadXml(xmp);

            // For example path "//rdf:Description" and key "xmp:CreatorTool" select the first
            // CreatorTool element, in document order, under any Description node.
            XmlNode node = doc.SelectSingleNode(path + "/" + key, manager);
            if (node == null)
            {
                // Falls back to the compact RDF form, where the property sits as an attribute,
                // e.g. "//rdf:Description[@xmp:CreatorTool]".
                node = doc.SelectSingleNode(path + "[@" + key + "]", manager);
                if (node != null)
                {
                    // GetNamedItem matches on the qualified name, so the packet must use the same
                    // prefix as key even though the XPath match above is by namespace.
                    XmlNode attribute = node.Attributes.GetNamedItem(key);
                    if (attribute != null)
                    {
                        value = attribute.InnerText;
                        ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "containsMetaKey", "Finish");
                        return true;
                    }
                }
            }
            else
            {
                // An element that is present but empty returns false, and the attribute form is
                // not tried in that case; an attribute match returns true even if its value is
                // empty.
                value = node.InnerText;
                if (!string.IsNullOrEmpty(value))
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "containsMetaKey", "Finish");
                    return true;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "containsMetaKey", "Finish");
            return false;
        }

        /// <summary>
        /// Returns the xmp:CreatorTool value from the first matching Description node, or an empty
        /// string when it is absent or empty.
        /// </summary>
        public static string GetDocumentSource(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDocumentSource", "Begin");
            string xPath = "//rdf:Description";
            string key = "xmp:CreatorTool";
            string value = null;

            bool containsKey = containsMetaKey(xmp, xPath, key, ref value);

            if (containsKey)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDocumentSource", "Finish");
                    return value;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDocumentSource", "Finish");
            return string.Empty;
        }

        /// <summary>
        /// Treats the document as PDF/UA only when the part property exists and parses as an
        /// integer: "1" gives true, while "one" or an empty value gives false.
        /// </summary>
        public static bool IsPDFUACompliant(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsPDFUACompliant", "Begin");
            string xPath = "//rdf:Description";
            string key = PdfUAPrefix + ":part";
            string value = null;

            bool containsKey = containsMetaKey(xmp, xPath, key, ref value);

            if (containsKey)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    int part;
                    // TryParse allows surrounding whitespace, so " 1 " also counts; the parsed
                    // number itself is not checked against any range.
                    if (int.TryParse(value, out part))
                    {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsPDFUACompliant", "Finish");
                        return true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsPDFUACompliant", "Finish");
            return false;
        }

        /// <summary>
        /// Maps the semicolon-separated list in pdfx:NCCL_Standard to a combination of
        /// StandardCompliant flags, starting from None.
        /// </summary>
        public static StandardCompliant IsStandardCompliant(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsStandardCompliant", "Begin");
            string xPath = "//rdf:Description";
            string key = "pdfx:NCCL_Standard";
            string value = null;

            StandardCompliant standard = StandardCompliant.None;
            bool containsKey = containsMetaKey(xmp, xPath, key, ref value);
            if (containsKey)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Empty pieces are dropped, so "Section 508;;WCAG 2.0 AA" still yields two
                    // entries and sets Section508 and WCAG2.
                    string[] standards = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in standards)
                    {
                        string standardString = s.Trim();
                        // Each check is an independent, case-sensitive substring test, so one
                        // entry such as "PDF/UA and WCAG 2.1 AA" can set more than one flag. "WCAG
                        // 2.1 AA" does not contain "WCAG 2.0 AA", so the WCAG versions do not
                        // overlap.
                        if (standardString.IndexOf("Section 508") >= 0)
                            standard |= StandardCompliant.Section508;
                        if (standardString.IndexOf("WCAG 2.0 AA") >= 0)
                            standard |= StandardCompliant.WCAG2;
                        // An entry naming OBNERIA sets OBNERIA2018 if it names the 2018 regulations,
                        // otherwise plain OBNERIA, never both from the same entry.
                        if (standardString.IndexOf("OBNERIA") >= 0)
                            standard |= standardString.IndexOf("OBNERIA (2018 Regulations)") >= 0 ? StandardCompliant.OBNERIA2018 : StandardCompliant.OBNERIA;
                        if (standardString.IndexOf("PDF/UA") >= 0)
                            standard |= StandardCompliant.PdfUA;
                        if (standardString.IndexOf("WCAG 2.1 AA") >= 0)
                            standard |= StandardCompliant.WCAG2_1;
                        if (standardString.IndexOf("WCAG 2.2 AA") >= 0)
                            standard |= StandardCompliant.WCAG2_2;
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsStandardCompliant", "Finish");
            return standard;
        }

        /// <summary>
        /// Copies the optional-content configuration's Name, only when it is a string, and whether
        /// an AS entry exists, into occ. When there is no usable name, HasName is left as it was
        /// rather than set to false. HasAutoState depends only on the AS key being present,
        /// whatever its type.
        /// </summary>
        public static void PopulateOptionalContentConfigValues(OPAQUE_64_BITS configDict, IOptionalContentConfig occ)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "PopulateOptionalContentConfigValues", "Begin");
            //Populate name value if it exists
            OPAQUE_64_BITS configName = CosLayer.CosDictGet(configDict, ASLayer.ASAtomFromString("Name"));
            if (CosLayer.CosObjGetType(configName) == 5 /* CosString */) 
            {
                occ.SetHasName(true);
                occ.SetName(GetString(configName));
            }

            //Populate AutoState boolean value
            occ.SetHasAutoState(CosLayer.CosDictKnown(configDict, ASLayer.ASAtomFromString("AS")) == 1);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "PopulateOptionalContentConfigValues", "Finish");
        }

        /// <summary>
        /// InnerText of dc:title joins the text of all its descendants, so a title wrapped in an
        /// rdf:Alt list of rdf:li items still counts as present.
        /// </summary>
        public static bool HasDCTitle(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasDCTitle", "Begin");
            string xPath = "//rdf:Description";
            string key = "dc:title";
            string value = null;

            bool containsKey = containsMetaKey(xmp, xPath, key, ref value);

            if (containsKey)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasDCTitle", "Finish");
                    return true;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "HasDCTitle", "Finish");
            return false;
        }

        /// <summary>
        /// Returns null, not an empty string, when Lang is missing or is not a Cos string, so
        /// callers can tell "not set" apart from an empty language.
        /// </summary>
        public static string GetLanguage(OPAQUE_64_BITS catalogDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetLanguage", "Begin");
            // Retrieve the value of the Lang key in the Document Catalog
            OPAQUE_64_BITS language = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Lang"));
            if (CosLayer.CosObjGetType(language) == 5 /* CosString */)
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetLanguage", "Finish");
                return GetString(language);
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetLanguage", "Finish");
            return null;
        }

        /// <summary>
        /// Reads ViewerPreferences/DisplayDocTitle. A missing dictionary, a missing key or a
        /// non-boolean value all give false, the same as an explicit false.
        /// </summary>
        public static bool GetDisplayDocTitleValue(OPAQUE_64_BITS catalogDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDisplayDocTitleValue", "Begin");
            OPAQUE_64_BITS viewerPreferences = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("ViewerPreferences"));
            int viewerType = CosLayer.CosObjGetType(viewerPreferences);

            if (viewerType == 6 /* CosDict */)
            {
                OPAQUE_64_BITS displayDocTitle = CosLayer.CosDictGet(viewerPreferences, ASLayer.ASAtomFromString("DisplayDocTitle"));
                int displayDocTitleType = CosLayer.CosObjGetType(displayDocTitle);

                if (displayDocTitleType == 3 /* CosBoolean */)
                {
                    bool result = CosLayer.CosBooleanValue(displayDocTitle) == 1;
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDisplayDocTitleValue", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDisplayDocTitleValue", "Finish");
            return false;
        }

        /// <summary>
        /// Reads MarkInfo/Suspects with the same rule: only a boolean true there gives true.
        /// </summary>
        public static bool GetSuspectsValue(OPAQUE_64_BITS catalogDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSuspectsValue", "Begin");
            OPAQUE_64_BITS markInfo = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("MarkInfo"));
            int viewerType = CosLayer.CosObjGetType(markInfo);
            if (viewerType == 6 /* CosDict */)
            {
                OPAQUE_64_BITS suspects = CosLayer.CosDictGet(markInfo, ASLayer.ASAtomFromString("Suspects"));
                int suspectsType = CosLayer.CosObjGetType(suspects);

                if (suspectsType == 3 /* CosBoolean */)
                {
                    bool result = CosLayer.CosBooleanValue(suspects) == 1;
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSuspectsValue", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetSuspectsValue", "Finish");
            return false;
        }

        /// <summary>
        /// Reads MarkInfo/Marked and returns its boolean value. Any other shape of catalog gives
        /// false.
        /// </summary>
        public static bool GetIsMarkedValue(OPAQUE_64_BITS cosCatalog)
        {
            OPAQUE_64_BITS markInfo = CosLayer.CosDictGet(cosCatalog, ASLayer.ASAtomFromString("MarkInfo"));

            if (CosLayer.CosObjGetType(markInfo) == 6 /* CosDict */)
            {
                OPAQUE_64_BITS isMarked = CosLayer.CosDictGet(markInfo, ASLayer.ASAtomFromString("Marked"));
                if (CosLayer.CosObjGetType(isMarked) == 3 /* CosBoolean */)
                {
                    bool result = CosLayer.CosBooleanValue(isMarked) == 1;
                    ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocTagged", "Finish");
                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string when the SDK reports no pending exception code. Otherwise the
        /// code is turned into text by GetErrorStringFromErrorCode.
        /// </summary>
        public static string GetAcrobatLastErrorString()
        {
            // Fetches the last error from Acrobat for this thread/process

            // Retrieve the exception error code
            int errorCodeAcrobat = ASLayer.ASGetExceptionErrorCode();  
            // 0 indicates no error in ASGetExceptionErrorCode
            if (errorCodeAcrobat == 0)
            {
                return string.Empty;
            }
            
            return GetErrorStringFromErrorCode(errorCodeAcrobat);
        }

        /// <summary>
        /// Asks the SDK for the message text of errorCode in a buffer of
        /// AcrobatErrorStringBufferSize bytes, then copies it out and frees the buffer.
        /// </summary>
        public static string GetErrorStringFromErrorCode(int errorCode)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetErrorStringFromErrorCode", "Begin");
            // Allocate unmanaged memory buffer to hold the error message.
            IntPtr ptrBuffer = ASLayer.ASmalloc((uint) InternalModelUtil.AcrobatErrorStringBufferSize);
            // Zeroes the first bytes so that the buffer reads as an empty string if the SDK writes
            // nothing into it.
            Marshal.WriteInt32(ptrBuffer, 0, 0);

            ASLayer.ASGetErrorString(errorCode, ptrBuffer, InternalModelUtil.AcrobatErrorStringBufferSize);

            // Extract string from unmanaged memory.
            string errorString = Marshal.PtrToStringAnsi(ptrBuffer);

            // Free the memory required to store the error string.
            ASLayer.ASfree(ptrBuffer);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetErrorStringFromErrorCode", "Finish");

            return errorString;
        }

        /// <summary>
        /// Reads a document Info entry by key. For the Keywords key it may also append the XMP
        /// dc:subject items. The result is an empty string when neither source has anything.
        /// </summary>
        public static string GetMetaDataKeyValue(IntPtr pdDoc, string key)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetMetaDataKeyValue", "Begin");
            StringBuilder str = new StringBuilder();

            // A call with a null buffer and zero size only reports the length, which sizes the
            // allocation for the second call.
            int keywordsLength = PDLayer.PDDocGetInfo(pdDoc, key, InternalModelUtil.NULL, 0);
            if (keywordsLength > 0)
            {
                // For a length of 10, this allocates 13 bytes. The write below zeroes offsets 9 to
                // 12, and the fill call is given a size of 12, so a terminator lies inside the
                // allocation.
                var pszKeywords = ASLayer.ASmalloc((uint)keywordsLength + 3);
                Marshal.WriteInt32(pszKeywords, keywordsLength - 1, 0);
                PDLayer.PDDocGetInfo(pdDoc, key, pszKeywords, keywordsLength + 2);

                string keywordsString = GetString(pszKeywords);
                ASLayer.ASfree(pszKeywords);

                str.Append(keywordsString);
            }

            //If there are no semicolons or commas in the keywords check the metadata for dc:subject keywords
            if (key == InternalModelUtil.Keywords)
            {
                // The subject items are merged only when the Info keywords contain no ';' or ','.
                // An already delimited list is returned as it stands.
                if (!str.ToString().Contains(";") && !str.ToString().Contains(","))
                {
                    if(keywordsLength > 0)
                        str.Append(", ");
                    IntPtr dcText = ASLayer.ASTextFromPDText("http://purl.org/dc/elements/1.1/");
                    IntPtr subjectText = ASLayer.ASTextFromPDText("subject");
                    // The namespace and property are passed as SDK text objects. The count sets
                    // how many 1-based indices the loop below reads.
                    int subjectCount = PDLayer.PDDocCountXAPMetadataArrayItems(pdDoc, dcText, subjectText);

                    for (int i = 1; i <= subjectCount; i++)
                    {
                        IntPtr subjectObj = PDLayer.PDDocGetXAPMetadataArrayItem(pdDoc, dcText, subjectText, i);
                        IntPtr unicode = ASLayer.ASTextGetUnicode(subjectObj);
                        string unicodeStr = Marshal.PtrToStringUni(unicode);
                        ASLayer.ASTextDestroy(subjectObj);

                        // Blank items are skipped, and so is any item already found as a substring
                        // of the text so far. With Info "alpha" and subjects "beta", "gamma", the
                        // result is "alpha, beta, gamma", while a subject "alp" would be dropped.
                        if (!string.IsNullOrWhiteSpace(unicodeStr) && !str.ToString().Contains(unicodeStr))
                        {
                            str.Append(unicodeStr);

                            if (i != subjectCount)
                                str.Append(", ");
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetMetaDataKeyValue", "Finish");
            return str.ToString();
        }

        /// <summary>
        /// Fills the caller's destination object in place and returns that same object. Fit and
        /// unrecognised types set only the page number and the fit type. Each coordinate is rounded
        /// from the SDK's fixed-point value to an integer.
        /// </summary>
        public static IDestination GetViewDestinationAsDestination(OPAQUE_64_BITS pdViewDest, IDestination destination)
        {
            /// IMPORTANT: The format of specific destination types can be found by referring to tables 8.2 -8.6 of the PDF spec.
            /// The various destination types map directly into Acrobat's PDViewDest type.
            /// 
            /// XYZ - a destination of [page /XYZ left top zoom]
            /// Fit - a destination of [page /Fit] (entire page)
            /// FitH - a destination of [page /FitH top] (maximal width)
            /// FitV - a destination of [page /FitV left] (maximal height)
            /// FitBH - a destination of [page /FitBH top] (maximal width of bounding box)
            /// FitBV - a destination of [page /FitBV left] (maximal height of bounding box)
            /// FitR - a destination of [page /FitR left bottom right top] (rectangle that fills the largest area of the window)
            /// 
            /// PDViewDestGetAttr - retrieves all attributes of the view destination (type, page number, coordinates, zoom)
            /// 
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsDestination", "Begin");
            int pageNumber = 0;
            int zoomFactor = 0;
            UInt16 type = 0;
            ASFixedRect viewPort = new ASFixedRect();

            // One call returns every attribute through ref parameters. Fields that a given fit
            // type does not use keep whatever the call leaves in them, so they are read only in
            // the matching branch.
            PDLayer.PDViewDestGetAttr(pdViewDest, ref pageNumber, ref type, ref viewPort, ref zoomFactor);

            destination.SetPageNumber(pageNumber);
            destination.SetFitType(GetString(type));

            // [ page /XYZ left top zoom ]
            if (type == ASLayer.ASAtomFromString("XYZ"))
            {
                // The zoom stays fractional: a fixed-point zoom of 1.5 becomes 1.5f, while the
                // left and top positions are rounded to whole units.
                destination.SetLeft(ASLayer.ASFixedRoundToInt32(viewPort.left));
                destination.SetTop(ASLayer.ASFixedRoundToInt32(viewPort.top));
                destination.SetZoom((float)ASLayer.ASFixedToFloat(zoomFactor));
            }
            // [ page/FitH top] || [ page /FitBH top ] 
            else if (type == ASLayer.ASAtomFromString("FitH") ||
                    type == ASLayer.ASAtomFromString("FitBH"))
            {
                destination.SetTop(ASLayer.ASFixedRoundToInt32(viewPort.top));
            }
            // [ page /FitV left] || [ page /FitBV left ]
            else if (type == ASLayer.ASAtomFromString("FitV") || 
                    type == ASLayer.ASAtomFromString("FitBV"))
            {
                destination.SetLeft(ASLayer.ASFixedRoundToInt32(viewPort.left));
            }
            // [ page /FitR left bottom right top ]
            else if (type == ASLayer.ASAtomFromString("FitR"))
            {
                // The setters take FitR's four edges in the order left, top, right, bottom. The
                // string form below instead follows the PDF array order of left, bottom, right,
                // top.
                destination.SetLeft(ASLayer.ASFixedRoundToInt32(viewPort.left));
                destination.SetTop(ASLayer.ASFixedRoundToInt32(viewPort.top));
                destination.SetRight(ASLayer.ASFixedRoundToInt32(viewPort.right));
                destination.SetBottom(ASLayer.ASFixedRoundToInt32(viewPort.bottom));
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsDestination", "Finish");
            return destination;
        }

        /// <summary>
        /// Renders the destination in PDF array syntax with page and rounded coordinates, and
        /// returns an empty string for any fit type not listed.
        /// </summary>
        public static string GetViewDestinationAsString(OPAQUE_64_BITS pdViewDest)
        {
            /// IMPORTANT: The format of specific destination types can be found by referring to tables 8.2 -8.6 of the PDF spec.
            /// The various destination types map directly into Acrobat's PDViewDest type.
            /// 
            /// XYZ - a destination of [page /XYZ left top zoom]
            /// Fit - a destination of [page /Fit] (entire page)
            /// FitH - a destination of [page /FitH top] (maximal width)
            /// FitV - a destination of [page /FitV left] (maximal height)
            /// FitBH - a destination of [page /FitBH top] (maximal width of bounding box)
            /// FitBV - a destination of [page /FitBV left] (maximal height of bounding box)
            /// FitR - a destination of [page /FitR left bottom right top] (rectangle that fills the largest area of the window)
            /// 
            /// PDViewDestGetAttr - retrieves all attributes of the view destination (type, page number, coordinates, zoom)
            /// 
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Begin");
            int pageNumber = 0;
            int zoomFactor = 0;
            UInt16 type = 0;
            ASFixedRect viewPort = new ASFixedRect();

            PDLayer.PDViewDestGetAttr(pdViewDest, ref pageNumber, ref type, ref viewPort, ref zoomFactor);

            // [ page /XYZ left top zoom ]
            if (type == ASLayer.ASAtomFromString("XYZ"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                // The "{3,4:F}" item right-aligns the zoom in four characters with the culture's
                // default decimals. A page of 0, left 72, top 720 and zoom 1.0 print as "[0 /XYZ
                // 72 720 1.00]" under an English culture. The current culture also chooses the
                // decimal separator.
                return String.Format("[{0} /XYZ {1} {2} {3,4:F}]", pageNumber, ASLayer.ASFixedRoundToInt32(viewPort.left), ASLayer.ASFixedRoundToInt32(viewPort.top), ASLayer.ASFixedToFloat(zoomFactor));
            }
            // [ page /Fit ]
            else if (type == ASLayer.ASAtomFromString("Fit"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /Fit]", pageNumber);
            }
            // [ page /FitH top ]
            else if (type == ASLayer.ASAtomFromString("FitH"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /FitH {1}]", pageNumber, ASLayer.ASFixedRoundToInt32(viewPort.top));
            }
            // [ page /FitV left ]
            else if (type == ASLayer.ASAtomFromString("FitV"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /FitV {1}]", pageNumber, ASLayer.ASFixedRoundToInt32(viewPort.left));
            }
            // [ page /FitR left bottom right top ]
            else if (type == ASLayer.ASAtomFromString("FitR"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                // The arguments are ordered to match the PDF array layout, so bottom comes before
                // right here.
                return String.Format("[{0} /FitR {1} {2} {3} {4}]",
                                    pageNumber,
                                    ASLayer.ASFixedRoundToInt32(viewPort.left),
                                    ASLayer.ASFixedRoundToInt32(viewPort.bottom),
                                    ASLayer.ASFixedRoundToInt32(viewPort.right),
                                    ASLayer.ASFixedRoundToInt32(viewPort.top));
            }
            // [ page /FitB ]
            else if (type == ASLayer.ASAtomFromString("FitB"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /FitB]", pageNumber);
            }
            // [ page /FitBH top ]
            else if(type == ASLayer.ASAtomFromString("FitBH"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /FitBH {1}]", pageNumber, ASLayer.ASFixedRoundToInt32(viewPort.top));
            }
            // [ page /FitBV left ]
            else if (type == ASLayer.ASAtomFromString("FitBV"))
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                return String.Format("[{0} /FitBV {1}]", pageNumber, ASLayer.ASFixedRoundToInt32(viewPort.left));
            }
            else
	        {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetViewDestinationAsString", "Finish");
                // Callers get an empty string rather than an exception for fit types this method
                // does not format.
                return string.Empty;
	        }
        }

        /// <summary>
        /// Reads the stream's data through the decrypt filter and returns it as Base64 text built
        /// chunk by chunk, or an empty string when the stream cannot be opened.
        /// </summary>
        public static string GetStreamAsUUEncodedString(OPAQUE_64_BITS streamCos)
        {
            StringBuilder streamStr = new StringBuilder();

            IntPtr cosStm = CosLayer.CosStreamOpenStm(streamCos, 2 /* kCosDecryptStreamFilter */);
            if (cosStm != IntPtr.Zero)
            {
                // Each read asks for bufSize - 1 = 4095 bytes. That is a multiple of 3, so a full
                // read encodes to exactly 5460 characters with no '=' padding.
                const int bufSize = 4096;
                var pBuf = ASLayer.ASmalloc(bufSize + 3);
                Marshal.WriteInt32(pBuf, bufSize - 1, 0);

                int cnt1 = 0;
                // The loop stops when a read returns zero or less. The buffer is freed and the
                // stream closed only on this path, after the loop.
                while ((cnt1 = ASLayer.ASStmRead(pBuf, 1, bufSize - 1, cosStm)) > 0)
                {
                    if (cnt1 < bufSize - 1)
                    {
                        Marshal.WriteInt32(pBuf, cnt1, 0);
                    }
                    // The array is cnt1 long and all cnt1 bytes are copied, so each chunk's
                    // Base64 text encodes exactly the bytes read; e.g. a 3-byte read encodes to
                    // 4 characters.
                    byte[] data = new byte[cnt1];
                    Marshal.Copy(pBuf, data, 0, cnt1);
                    string base64String = System.Convert.ToBase64String(data);
                    streamStr.Append(base64String);
                }

                ASLayer.ASfree(pBuf);
                ASLayer.ASStmClose(cosStm);
            }

            return streamStr.ToString();
        }
    }
}
