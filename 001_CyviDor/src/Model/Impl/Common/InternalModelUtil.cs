/*
 * Static helpers that turn the PDF library's native handles (atoms, Cos objects, PDE content
 * elements, fixed-point rectangles) into managed strings, rectangles and model enum values. Most
 * string readers follow a query-then-fill pattern: the native call is first asked for a byte count
 * with a null buffer, then a slightly larger native buffer is allocated, zero-padded, filled,
 * converted through an ASText into a .NET string and freed. Text item extraction also reports
 * splittability and encoding problems back to the caller through ref flags. Other helpers
 * intersect clip boxes, union boxes over model element trees, check permissions, version and
 * optional content, and add or remove a container's ActualText entry using the shared pdTextSpace
 * buffer and pdTextSpaceTextLen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using System.Collections;
using System.IO;

namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil : ModelUtil
    {
        public const int TextRunInsertionIndexShift = 0;
        public const uint ASFixedToCStringBufferSize = 32;
        public const double IntersectionAreaRatio = 0.8;
        public const string Auto = "Auto";
        public const string Author = "Author";
        public const string Keywords = "Keywords";
        public const string Subject = "Subject";
        public const string Title = "Title";
        public const string Widget = "Widget";
        public const string Link = "Link";
        public const string Bold = "Bold";
        public const string Demi = "Demi";
        public const string Black = "Black";
        public const string Tx = "Tx";
        public const string Btn = "Btn";
        public const string Ch = "Ch";
        public const string Sig = "Sig";
        public const string Text_Field = "Text Field";
        public const string Radio_Button = "Radio Button";
        public const string Push_Button = "Push Button";
        public const string Checkbox = "Checkbox";
        public const string Combobox = "Combobox";
        public const string List = "List";
        public const string Signature = "Signature";

        public const string PdfUANameSpace = "http://www.aiim.org/pdfua/ns/id/";
        public const string PdfUAPrefix = "pdfuaid";
        public const string PdfUAPath = "part";
        public const string PdfUAVersion = "1";

        public const string MapTypeName = "name";
        public const string MapTypeStream = "stream";
        public const string MapTypeUnknown = "unknown";

        public const string EncodingEntryTypeStream = "stream";
        public const string EncodingEntryTypeName = "name";
        public const string EncodingEntryTypeDictionary = "dictionary";
        public const string EncodingEntryTypeUnknown = "unknown";

        /// <summary>
        /// Shared byte length passed with pdTextSpace when UpdatePdeContainerActualTextEntry writes
        /// a new ActualText string, so it must hold the right length before that method is called
        /// with add set to true.
        /// </summary>
        public static int pdTextSpaceTextLen;

        /// <summary>
        /// Converts each of the four fixed-point edges separately, so the result keeps the same
        /// edge order and orientation as the input rectangle.
        /// </summary>
        public static DoubleRect GetFloatRectFromPDFRect(PDFRect rect)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetFloatRectFromPDFRect), "Begin");

            DoubleRect result = new DoubleRect();

            result.left = ASLayer.ASFixedToFloat(rect.left);
            result.top = ASLayer.ASFixedToFloat(rect.top);
            result.right = ASLayer.ASFixedToFloat(rect.right);
            result.bottom = ASLayer.ASFixedToFloat(rect.bottom);

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetFloatRectFromPDFRect), "Finish");

            return result;
        }
        public static string GetPdsElementTypeNameFromAtom(ushort tagTypeAtom)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPdsElementTypeNameFromAtom), "Begin");

            IntPtr tagString = ASLayer.ASAtomGetString(tagTypeAtom);
            // The atom's text is wrapped in an ASText only to read it back as Unicode; the ASText
            // is destroyed after the managed copy is made, so the returned string does not depend
            // on it.
            IntPtr textString = ASLayer.ASTextFromUnicode(tagString, (short)2);
            IntPtr myString = ASLayer.ASTextGetUnicode(textString);
            string str = Marshal.PtrToStringUni(myString);
            ASLayer.ASTextDestroy(textString);

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPdsElementTypeNameFromAtom), "Finish");

            return str;
        }

        /// <summary>
        /// Contract for native getters that report the needed byte count when called with a null
        /// buffer and a size of zero, and fill the buffer up to bufferSize on a second call.
        /// </summary>
        public delegate int GetSizedStringDelegate<in T>(T obj, IntPtr buffer, int bufferSize);

        public static string GetString<T>(T obj, GetSizedStringDelegate<T> getSizedStringDelegate)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Begin");

            // The first call only measures: a count of zero or less means there is nothing to read
            // and the method returns an empty string without allocating.
            int numBytesInString = getSizedStringDelegate.Invoke(obj, NULL, 0);

            string result;
            if (numBytesInString > 0)
            {
                // Three extra bytes leave room for a terminator; for a count of 10 the buffer is
                // 13 bytes and the getter is told it may use 12.
                IntPtr buffer = ASLayer.ASmalloc((uint)(numBytesInString + 3));
                // Writes four zero bytes at offsets count-1 through count+2, so bytes past the
                // getter's output are already zero and the result ends in a two-byte terminator.
                Marshal.WriteInt32(buffer, numBytesInString - 1, 0);
                getSizedStringDelegate.Invoke(obj, buffer, numBytesInString + 2);
                // The filled buffer is read as PDText by the IntPtr overload, and the native
                // buffer is freed only after that managed copy exists.
                result = GetString(buffer);
                ASLayer.ASfree(buffer);

                ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Finish");

                return result;
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Finish");

            return string.Empty;
        }

        /// <summary>
        /// Same measure-then-fill contract as GetSizedStringDelegate, but the getter receives no
        /// size and must fit the count it reported on the first call.
        /// </summary>
        public delegate int GetStringDelegate<in T>(T obj, IntPtr buffer);

        /// <summary>
        /// Uses the same padding as the sized overload; the count returned by the second call is
        /// not checked, so the result depends on the zeroed tail for its terminator.
        /// </summary>
        public static string GetString<T>(T obj, GetStringDelegate<T> getStringDelegate)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Begin");

            int numBytesInString = getStringDelegate.Invoke(obj, NULL);

            if (numBytesInString > 0)
            {
                IntPtr buffer = ASLayer.ASmalloc((uint)(numBytesInString + 3));
                Marshal.WriteInt32(buffer, numBytesInString - 1, 0);
                int charsCopied = getStringDelegate.Invoke(obj, buffer);
                string result = GetString(buffer);
                ASLayer.ASfree(buffer);

                ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Finish");

                return result;
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString) + "<T>", "Finish");

            return string.Empty;
        }

        public static string GetString(ushort asAtom)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Begin");

            // The null atom has no string, so it yields an empty string instead of being looked
            // up.
            if (asAtom != Acrobat.Sdk.Util.ASAtoms.ASAtomNull)
            {
                IntPtr str = ASLayer.ASAtomGetString(asAtom);

                ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

                return GetString(str);
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

            return string.Empty;
        }

        /// <summary>
        /// Treats the pointer as PDText and converts it through a temporary ASText; callers that
        /// own the pointer still have to free it themselves.
        /// </summary>
        public static string GetString(IntPtr pdStr)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Begin");

            IntPtr text = ASLayer.ASTextFromPDText(pdStr);
            IntPtr myString = ASLayer.ASTextGetUnicode(text);
            string result = Marshal.PtrToStringUni(myString);
            ASLayer.ASTextDestroy(text);

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

            return result;
        }

        /// <summary>
        /// Returns an empty string when the key is missing or holds anything other than a Cos
        /// string, such as a name or number.
        /// </summary>
        public static string GetString(OPAQUE_64_BITS cosDict, ushort key)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Begin");

            OPAQUE_64_BITS cosObj = CosLayer.CosDictGet(cosDict, key);
            if ((eCosType)CosLayer.CosObjGetType(cosObj) == eCosType.CosString)
            {
                ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

                return GetString(cosObj);
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

            return string.Empty;
        }

        /// <summary>
        /// CosCopyStringValue hands back a copy the caller owns; it is freed here whether or not it
        /// had content, and a length of zero skips conversion entirely.
        /// </summary>
        public static string GetString(OPAQUE_64_BITS cosString)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Begin");

            int length = 0;
            IntPtr str = CosLayer.CosCopyStringValue(cosString, ref length);
            string result = length == 0 ? string.Empty : GetString(str);
            ASLayer.ASfree(str);

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetString), "Finish");

            return result;
        }

        /// <summary>
        /// Decodes a text item's raw character codes into a managed string, choosing between the
        /// untranslated bytes and a UCS translation according to the font's encoding and ToUnicode
        /// entry. pdFont is always set to the item's font. When the item has text, splittable and
        /// hasUnicodeEncodingIssues may be changed; the flags are only ever raised to true for
        /// issues and set for splittable, never reset otherwise. numChars is the character count
        /// the caller expects the string to hold.
        /// </summary>
        public static string GetStringFromPdeTextItem(IntPtr pdeTextItem, ref IntPtr pdFont, ref Boolean splittable, ref Boolean hasUnicodeEncodingIssues, int numChars)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetStringFromPdeTextItem), "Begin");

            string result = string.Empty;
            bool fSkipUnicodeStringCheck = false;

            IntPtr pdeFont = PDELayer.PDETextItemGetFont(pdeTextItem);
            OPAQUE_64_BITS fontCosObj = CosLayer.CosNewNull();
            PDELayer.PDEFontGetCosObj(pdeFont, ref fontCosObj);

            // The PDE font is mapped back to a PD font through its Cos object because the
            // translation calls below need a PD font.
            pdFont = PDLayer.PDFontFromCosObj(fontCosObj);
            // An empty text item returns an empty string and leaves both ref flags untouched.
            uint textLength = PDELayer.PDETextItemGetTextLen(pdeTextItem);
            if (textLength != 0)
            {
                // Same padding rule as the GetString helpers: textLength + 3 bytes allocated, four
                // zero bytes written from textLength-1, and the copy told it may use textLength +
                // 2.
                IntPtr pdeTextItemString = ASLayer.ASmalloc(textLength + 3);
                Marshal.WriteInt32(pdeTextItemString, (int)(textLength - 1), 0);
                PDELayer.PDETextItemCopyText(pdeTextItem, pdeTextItemString, textLength + 2);

                int numBytesInString = 0;

                // Any exception while reading the encoding name leaves it empty, which sends the
                // item down the plain UCS translation path.
                IntPtr pdEncodingNameObj = PDLayer.PDFontGetEncodingName(pdFont);
                string encodingName = string.Empty;
                try
                {
                    encodingName = GetString(pdEncodingNameObj);
                }
                catch { }

                // For WinAnsiEncoding fonts, the skip flag becomes true when the font object is
                // not a dictionary or has no ToUnicode stream, and false when a ToUnicode stream
                // exists.
                if (encodingName == "WinAnsiEncoding")
                {
                    // the trust here is that the 'difference array will be used to convert character code to Unicode'. http://partners.adobe.com/public/developer/en/acrobat/sdk/pdfl/PDFL_Understanding.djvu  section 4.2.2.1
                    OPAQUE_64_BITS fontDict = PDLayer.PDFontGetCosObj(pdFont);
                    if ((eCosType)CosLayer.CosObjGetType(fontDict) == eCosType.CosDict)
                    {
                        OPAQUE_64_BITS objToUnicode = CosLayer.CosDictGet(fontDict, ASLayer.ASAtomFromString("ToUnicode"));
                        if ((eCosType)CosLayer.CosObjGetType(objToUnicode) == eCosType.CosStream)
                        {
                            fSkipUnicodeStringCheck = false;
                        }
                        else
                            fSkipUnicodeStringCheck = true;
                    }
                    else
                    {
                        fSkipUnicodeStringCheck = true;
                    }
                    // When skipping, XlateToHost is called only to see whether it throws; its
                    // count is not used later because the skip flag routes the result to the raw
                    // bytes.
                    if (fSkipUnicodeStringCheck)
                    {
                        try
                        {
                            // This is possibly a bug in Acrobat. It reports that there is Unicode where there is no Unicode.
                            numBytesInString = PDLayer.PDFontXlateToHost(pdFont, pdeTextItemString, (int)textLength, NULL, 0);
                        }
                        catch (Exception)
                        {
                            // Let's force it to assume that there is no unicode data and thus, use UCS to pull the actual string data.
                            numBytesInString = PDLayer.PDFontXlateToUCS(pdFont, pdeTextItemString, (int)textLength, NULL, 0);
                            fSkipUnicodeStringCheck = false;
                        }
                    }
                    else
                    {
                        numBytesInString = PDLayer.PDFontXlateToUCS(pdFont, pdeTextItemString, (int)textLength, NULL, 0);
                    }
                }
                else
                    numBytesInString = PDLayer.PDFontXlateToUCS(pdFont, pdeTextItemString, (int)textLength, NULL, 0);


                // The bitwise OR evaluates both operands; this branch is taken either when UCS
                // translation returned Int32.MinValue or when the skip flag is still set.
                if (numBytesInString == System.Int32.MinValue | fSkipUnicodeStringCheck)
                {
                    // Only the Int32.MinValue case marks the run unsplittable with encoding
                    // issues; a skipped WinAnsi item is returned as raw bytes with the flags
                    // unchanged.
                    if (!fSkipUnicodeStringCheck)
                    {
                        splittable = false;
                        hasUnicodeEncodingIssues = true;

                        // On PDF 1.7 document the PDEPBEGmcInfo PDEElement's PDETextItem object pdTextSpace/PDFontXlateToUCS did not produce expected length becacuase of unicode in the document.
                    }
                    // Reads the copied character codes as a null-terminated ANSI string, relying
                    // on the zeroed tail written earlier.
                    result = Marshal.PtrToStringAnsi(pdeTextItemString);
                }
                else if (numBytesInString > 0)
                {
                    // The second XlateToUCS call fills a buffer sized from the first call, padded
                    // in the same way, and the UCS bytes are then turned into a managed string
                    // through an ASText.
                    IntPtr pdeTextItemOut = ASLayer.ASmalloc((uint)(numBytesInString + 3));
                    Marshal.WriteInt32(pdeTextItemOut, numBytesInString - 1, 0);
                    PDLayer.PDFontXlateToUCS(pdFont, pdeTextItemString, (int)textLength, pdeTextItemOut, numBytesInString);
                    IntPtr asText = ASLayer.ASTextFromUnicode(pdeTextItemOut, (short)0);
                    IntPtr myString = ASLayer.ASTextGetUnicode(asText);
                    result = Marshal.PtrToStringUni(myString);
                    ASLayer.ASfree(pdeTextItemOut);
                    ASLayer.ASTextDestroy(asText);

                    //As per findings, the TJ Width calculations in Acrobat are based on UTF-16 encoded chars.
                    //Some AGLI-named Glyphs that are split TextRuns at '[:UTF16ContentCharIndexSplitter:]' will be marked Unsplittable if we do not count
                    //accurately the UTF-16 encoded chars.
                    int numCharSplitterCheck = new System.Globalization.StringInfo(result).LengthInTextElements;
                    // Counts text elements rather than UTF-16 units, so a surrogate pair counts
                    // once. With numChars 5, a decoded "hello" gives 5 and stays splittable; 4
                    // elements make it unsplittable and flag issues; 6 elements make it
                    // unsplittable without flagging issues.
                    splittable = (numCharSplitterCheck == numChars);
                    // A U+FFFD replacement character in the result also marks encoding issues,
                    // even when the element count matches.
                    if (numCharSplitterCheck < numChars || result.Contains("�"))
                        hasUnicodeEncodingIssues = true;

                }
                else if (numBytesInString == 0 && textLength != 0)
                {
                    // A zero translated length for non-empty input means nothing could be decoded,
                    // so the result stays empty and the run is marked unsplittable with issues.
                    // Other negative counts leave the result empty and the flags unchanged.
                    splittable = false;
                    hasUnicodeEncodingIssues = true;
                }
                // The raw text buffer is freed on every path once the item had text, after any
                // ANSI read of it.
                ASLayer.ASfree(pdeTextItemString);
            }
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetStringFromPdeTextItem), "Finish");
            return result;
        }

        /// <summary>
        /// Intersects the bounding boxes of all clip elements, starting from the first box and
        /// shrinking it with each later one. A clip with no elements gives an all-zero rect.
        /// </summary>
        public static ASFixedRect GetBBoxForClip(IntPtr pdeClip)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetBBoxForClip), "Begin");

            ASFixedRect bbox = new ASFixedRect();
            int n = PDELayer.PDEClipGetNumElems(pdeClip);
            for (int i = 0; i < n; ++i)
            {
                ASFixedRect localBbox = GetBBox(PDELayer.PDEClipGetElem(pdeClip, i), PDELayer.PDEElementGetBBox);
                // The first element seeds the result; without this the intersection would start
                // from a zero rect and never grow past it.
                if (i == 0)
                {
                    bbox = localBbox;
                }
                else
                {
                    // Keeps the larger left and bottom and the smaller right and top, assuming top
                    // is above bottom. For (left 0, top 100, right 100, bottom 0) and (50, 80,
                    // 150, -10) the result is (50, 80, 100, 0).
                    bbox.left = Math.Max(bbox.left, localBbox.left);
                    bbox.right = Math.Min(bbox.right, localBbox.right);
                    bbox.top = Math.Min(bbox.top, localBbox.top);
                    bbox.bottom = Math.Max(bbox.bottom, localBbox.bottom);
                }
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetBBoxForClip), "Finish");

            return bbox;
        }

        /// <summary>
        /// Contract for native bounding-box getters that write their result into the ref rectangle.
        /// </summary>
        public delegate void GetBBoxDelegate<in T>(T t, ref ASFixedRect bbox);

        /// <summary>
        /// Any exception from the getter is swallowed and the method returns the zero-initialized
        /// rectangle, so callers cannot tell a failure from a true zero box.
        /// </summary>
        public static ASFixedRect GetBBox<T>(T obj, GetBBoxDelegate<T> getBBox)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetBBox) + "<T>", "Begin");

            ASFixedRect bbox = new ASFixedRect();
            try
            {
                getBBox(obj, ref bbox);
            }
            catch (Exception)
            {
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetBBox) + "<T>", "Finish");

            return bbox;
        }

        /// <summary>
        /// Builds one part of a split text run: text, character count and box come from the
        /// arguments, while page, optional flag, font, render mode, encoding-issue flag and
        /// orientation are copied from the parent run. The part is always marked splittable,
        /// whatever the parent's state.
        /// </summary>
        public static void InitSplitTextRunPart(ITextRun textRun, ITextRun splitTextRunPart, string str, int numChars, ASFixedRect bbox)
        {
            splitTextRunPart.SetText(str);
            splitTextRunPart.SetSplittable(true);
            splitTextRunPart.SetPageNumber(textRun.GetPageNumber());
            splitTextRunPart.SetOptional(textRun.IsOptional());
            splitTextRunPart.SetFontID(textRun.GetFontID());
            splitTextRunPart.SetRenderMode(textRun.GetRenderMode());
            splitTextRunPart.SetHasUnicodeEncodingIssues(textRun.HasUnicodeEncodingIssues());
            splitTextRunPart.SetNumOfChars(numChars);
            splitTextRunPart.SetBBox(bbox);
            splitTextRunPart.SetTextOrientation(textRun.GetTextOrientation());
        }

        /// <summary>
        /// Joins the values with commas in left, bottom, right, top order, so (10, 20, 30, 40)
        /// becomes "10,20,30,40".
        /// </summary>
        public static string ToString(int left, int bottom, int right, int top)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(ToString), "Begin");

            string str = string.Format("{0},{1},{2},{3}", left, bottom, right, top);

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(ToString), "Finish");

            return str;
        }

        /// <summary>
        /// Contract for getters that return an optional content membership handle for an object, or
        /// a null pointer when it has none.
        /// </summary>
        public delegate IntPtr GetPDOCMDDelegate<in T>(T t);

        /// <summary>
        /// Reports whether the object has a membership handle whose group list starts with a
        /// non-null entry; no handle or no list gives false.
        /// </summary>
        public static bool IsOptionalContentGroupMember<T>(T obj, GetPDOCMDDelegate<T> getPDOCMDDelegate)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsOptionalContentGroupMember) + "<T>", "Begin");

            IntPtr PDOCMDObject = getPDOCMDDelegate(obj);
            if (PDOCMDObject != NULL)
            {
                // The returned list is read only through its first pointer-sized slot and then
                // freed here, so only the first entry decides the result.
                IntPtr pdOCObject = PDLayer.PDOCMDGetOCGs(PDOCMDObject);
                if (pdOCObject != NULL)
                {
                    IntPtr pdOC = Marshal.ReadIntPtr(pdOCObject);
                    bool result = pdOC != NULL;
                    ASLayer.ASfree(pdOCObject);

                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsOptionalContentGroupMember) + "<T>", "Finish");

                    return result;
                }
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsOptionalContentGroupMember) + "<T>", "Finish");

            return false;
        }

        /// <summary>
        /// Checks the matrix field by field against the identity in fixed point, where a and d must
        /// equal 65536 and b, c, h and v must be zero. Any translation through h or v makes it
        /// non-identity.
        /// </summary>
        public static bool IsIdentityMatrix(ASFixedMatrix matrix)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsIdentityMatrix), "Begin");

            bool result = matrix.a == 65536 && // 1 << 16 | 0x00000000
                   matrix.d == 65536 && // 1 << 16 | 0x00000000
                   matrix.b == 0 &&
                   matrix.c == 0 &&
                   matrix.h == 0 &&
                   matrix.v == 0;

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsIdentityMatrix), "Finish");

            return result;
        }

        /// <summary>
        /// With add set, the container ends up with an ActualText string built from pdTextSpace and
        /// pdTextSpaceTextLen, creating and attaching a dictionary if it had none. With add
        /// cleared, only an existing ActualText that is exactly one space is removed; other values
        /// are kept.
        /// </summary>
        public static void UpdatePdeContainerActualTextEntry(IntPtr cosDoc, IntPtr pdeContainer, bool add)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(UpdatePdeContainerActualTextEntry), "Begin");

            ushort containerType = 0;
            OPAQUE_64_BITS pCosObject = CosLayer.CosNewNull();
            // The returned token tells whether the container already has a dictionary, and that
            // result chooses between creating a dictionary and editing the current one below.
            ushort tokenType = PDELayer.PDEContainerGetDict(pdeContainer, ref pCosObject, ref containerType);

            ushort actualTextAtom = ASLayer.ASAtomFromString("ActualText");

            if (add)
            {
                // The new dictionary is attached to the container before the entry is put, so the
                // ActualText lands in the dictionary the container uses.
                if (tokenType == Acrobat.Sdk.Util.ASBool.FALSE)
                {
                    pCosObject = CosLayer.CosNewDict(cosDoc, 0, 3); // 3 is dictionary capacity, 0 specifies automatic memory management
                    PDELayer.PDEContainerSetDict(pdeContainer, ref pCosObject, 1);
                }
                else
                {
                    // We are updating the ActualText in the existing container dictionary.
                    DestroyCosObjEntryInDictionary(pCosObject, actualTextAtom);
                }
                // The old entry was removed first on the existing-dictionary path, so the
                // dictionary holds a single ActualText value afterwards.
                CosLayer.CosDictPut(pCosObject, actualTextAtom, CosLayer.CosNewString(cosDoc, 0, pdTextSpace, pdTextSpaceTextLen));
            }
            else
            {
                // If the ActualText is a space then remove it from the container entry.
                if (tokenType == Acrobat.Sdk.Util.ASBool.TRUE)
                {
                    // A missing entry or a non-string value leaves the dictionary unchanged.
                    OPAQUE_64_BITS actualTextCosObject = CosLayer.CosDictGet(pCosObject, actualTextAtom);
                    if ((eCosType)CosLayer.CosObjGetType(actualTextCosObject) == eCosType.CosString)
                    {
                        // The comparison is exact, so an ActualText of two spaces or a space with
                        // other characters is kept.
                        if (GetString(actualTextCosObject) == " ")
                        {
                            DestroyCosObjEntryInDictionary(pCosObject, actualTextAtom);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(UpdatePdeContainerActualTextEntry), "Finish");
        }

        /// <summary>
        /// Maps the element's PDE type code to the model's element category; content, last-type and
        /// unknown codes map to None.
        /// </summary>
        public static ElementType GetPDEContentElementType(IntPtr pdeElement)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Begin");

            // The raw type code is turned into the enum without range checking, so an unknown code
            // falls through to the default branch.
            ePDEType pdeType = (ePDEType)Enum.ToObject(typeof(ePDEType), PDELayer.PDEObjectGetType(pdeElement));

            switch (pdeType)
            {
                case ePDEType.kPDEText:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.InternalText;
                case ePDEType.kPDEPath:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.Path;
                case ePDEType.kPDEImage:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ((PDELayer.PDEImageIsCosObj(pdeElement) == (int)Acrobat.Sdk.Util.ASBool.TRUE) ? ElementType.Image : ElementType.Image);
                case ePDEType.kPDEForm:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.FormXObject;
                case ePDEType.kPDEPS:
                    PDEPSAttrs psAttrs = new PDEPSAttrs();
                    PDELayer.PDEPSGetAttrs(pdeElement, ref psAttrs, InternalModelUtil.PDEPSAttrsSize);
                    // Only the lowest bit of the attribute flags decides the category: set gives
                    // Image, clear gives PS.
                    ElementType element = (((psAttrs.flags & 1u) == 1u) ? ElementType.Image : ElementType.PS);

                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return element;
                case ePDEType.kPDEXObject:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.XObject;
                case ePDEType.kPDEShading:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.Shading;
                case ePDEType.kPDESoftMask:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.SoftMask;
                case ePDEType.kPDEContainer:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.MarkedContainer;
                case ePDEType.kPDETextItem:
                    ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

                    return ElementType.TextRun;
                case ePDEType.kPDEContent:
                case ePDEType.kPDELastType:
                default:
                    break;
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPDEContentElementType), "Finish");

            return ElementType.None;
        }

        /// <summary>
        /// Grows bboxUnion to cover the non-zero boxes of all page elements in the collection,
        /// walking nested enumerable elements recursively. With initialization, and if no element
        /// contributes, the rect stays inverted (left at Int32.MaxValue, right at Int32.MinValue),
        /// which callers can use to detect an empty union.
        /// </summary>
        public static void CalculateBBoxUnion(IEnumerable enumerableOfModelElements, ref PDFRect bboxUnion, bool initializeBBoxUnion)
        {
            // Starts each edge at the opposite extreme so the first real box replaces all four
            // values.
            if (initializeBBoxUnion)
            {
                bboxUnion.left = Int32.MaxValue;
                bboxUnion.right = Int32.MinValue;
                bboxUnion.top = Int32.MinValue;
                bboxUnion.bottom = Int32.MaxValue;
            }

            // Recursive calls pass false so the box accumulated so far is kept rather than reset.
            foreach (IModelElement element in enumerableOfModelElements)
            {
                // The enumerable check comes first, so an element that is both a container and a
                // page element contributes only its children's boxes, not its own.
                if (element is IEnumerableModelElement)
                {
                    CalculateBBoxUnion((IEnumerableModelElement)element, ref bboxUnion, false);
                }
                else if (element is IPageElement)
                {
                    ASFixedRect inElementBBox = ((IPageElement)element).GetBBox();
                    // All-zero boxes are skipped so they cannot drag the union toward the origin.
                    if (!inElementBBox.IsZeroRect())
                    {
                        if (inElementBBox.left < bboxUnion.left)
                            bboxUnion.left = inElementBBox.left;
                        if (inElementBBox.top > bboxUnion.top)
                            bboxUnion.top = inElementBBox.top;
                        if (inElementBBox.right > bboxUnion.right)
                            bboxUnion.right = inElementBBox.right;
                        if (inElementBBox.bottom < bboxUnion.bottom)
                            bboxUnion.bottom = inElementBBox.bottom;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when all four document permission requests return 0, checked in order;
        /// the first non-zero result ends the checks and gives false.
        /// </summary>
        public static bool IsAcrobatDocumentModifiable(IntPtr pdDoc)
        {
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsAcrobatDocumentModifiable), "Begin");

            if (PDLayer.PDDocPermRequest(pdDoc, (uint)ePDPermReqObj.PDPermReqObjDoc, 4, NULL) == 0)
            {
                if (PDLayer.PDDocPermRequest(pdDoc, (uint)ePDPermReqObj.PDPermReqObjDoc, 5, NULL) == 0)
                {
                    if (PDLayer.PDDocPermRequest(pdDoc, (uint)ePDPermReqObj.PDPermReqObjDoc, 8, NULL) == 0)
                    {
                        if (PDLayer.PDDocPermRequest(pdDoc, (uint)ePDPermReqObj.PDPermReqObjDoc, 19, NULL) == 0)
                        {
                            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsAcrobatDocumentModifiable), "Finish");

                            return true;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(IsAcrobatDocumentModifiable), "Finish");

            return false;
        }

        /// <summary>
        /// Returns the later of the version read from the document and the Version name in the
        /// catalog dictionary, as a string in whichever form it came.
        /// </summary>
        public static String GetPdfVersion(IntPtr pdDoc, OPAQUE_64_BITS catalogDict)
        {

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPdfVersion), "Begin");

            short pdHeaderVersion = 0;
            short pdMinVersion = 0;
            // The two values are joined in the order they are returned, with a dot between, to
            // form the version string such as "1.4".
            PDLayer.PDDocGetVersion(pdDoc, ref pdMinVersion, ref pdHeaderVersion);
            String expectedPdfVersion = pdMinVersion.ToString() + "." + pdHeaderVersion.ToString();

            // The catalog entry is used only when it is a name; any other type, a missing entry,
            // an empty name or an unparsable value falls back to the document's own version.
            OPAQUE_64_BITS cosObj = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Version"));

            if ((eCosType)CosLayer.CosObjGetType(cosObj) == eCosType.CosName)
            {
                String catalogPdfVersion = GetString(CosLayer.CosNameValue(cosObj));

                if (catalogPdfVersion != string.Empty)
                {
                    double catalogPdfVersionD = 0.0;
                    if (Double.TryParse(catalogPdfVersion, out catalogPdfVersionD))
                    {
                        double expectedPdfVersionD = System.Convert.ToDouble(expectedPdfVersion);
                        // A tie keeps the document's string; for a document version of "1.4" and a
                        // catalog Version of "1.7" the catalog string "1.7" is returned.
                        string pdfversion = expectedPdfVersionD >= catalogPdfVersionD ? expectedPdfVersion : catalogPdfVersion;

                        ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPdfVersion), "Finish");

                        return pdfversion;
                    }
                }
            }

            ActionLogger.GetInstance.Log(Constants.ProductName, nameof(InternalModelUtil), nameof(GetPdfVersion), "Finish");

            return expectedPdfVersion;

        }
    }
}
