/*
 * Reads font properties from PDF font objects through the Acrobat SDK's PD, PDE and Cos layers and
 * copies them into FontInfo and BasicFontInfo records that the caller supplies. GetType0Properties
 * fills the composite font's CID system data and its Encoding CMap stream, then calls
 * GetType0DescendantFontProperties, which builds a DescendantFont and hands its descriptor to
 * PopulateFontDescriptor. GetBasicTextRunFontInfoAndRenderMode first fills name, subtype, encoding
 * entry kind, caps flags and styles through GetBasicFontInfoFieldValues and GetFontStyles. It then
 * adds sizes, color, render mode and orientation from the text item's state and matrix. Smaller
 * helpers each read one entry such as WMode, UseCMap, BaseEncoding or Differences and return a
 * sentinel when the entry is missing or has another type.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil:ModelUtil
    {
        #region font utility methods
        /// <summary>
        /// Reads a Cos stream chunk by chunk and concatenates the chunks as text. If the stream
        /// cannot be opened, the result is an empty string.
        /// </summary>
        public static string GetStreamAsString(OPAQUE_64_BITS streamCos)
        {
            //global model logger start
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetStreamAsString", "Begin");

            StringBuilder sb = new StringBuilder();

            // A zero handle means the stream could not be opened, and the whole read and free
            // block is skipped.
            IntPtr asStm = CosLayer.CosStreamOpenStm(streamCos, 2);

            if (asStm != IntPtr.Zero)
            {
                int bufferLength = 4096;

                // Three spare bytes past bufferLength let the four-byte zero written at offset
                // bufferLength - 1 fit inside the allocation: 4095 + 4 = 4099 bytes.
                IntPtr buffer = ASLayer.ASmalloc((UInt32)(bufferLength + 3));
                // Reads request at most bufferLength - 1 bytes, so offsets 0..4094 are filled and
                // this terminator at 4095 is never overwritten. A full chunk of 4095 bytes
                // therefore still ends in a zero.
                Marshal.WriteInt32(buffer, bufferLength - 1, 0);

                int count = 0;
                // Reads one-byte items until ASStmRead returns 0, so count is a byte count. For
                // example, a 5000-byte stream is read as 4095 bytes and then 905 bytes.
                while ((count = ASLayer.ASStmRead(buffer, 1, bufferLength - 1, asStm)) > 0)
                {
                    // A short read leaves bytes from the previous chunk after the new data, so a
                    // zero is written at count to cut them off before GetString reads the buffer.
                    if (count < bufferLength - 1)
                    {
                        Marshal.WriteInt32(buffer, count, 0);
                    }

                    string s = InternalModelUtil.GetString(buffer);
                    sb.Append(s);
                }

                // The buffer is freed and the stream closed only inside this branch, which is the
                // only place they were obtained.
                ASLayer.ASfree(buffer);
                ASLayer.ASStmClose(asStm);
            }

            //global model logger finish
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetStreamAsString", "Finish");

            return sb.ToString();
        }
        #endregion

        #region Type3

        #region GetType3 Properties
        /// <summary>
        /// Records only whether the Type3 entries CharProcs, FontBBox, FontMatrix and Resources
        /// exist with the expected Cos type. The fixed marker strings are stored, not the contents.
        /// A missing or mistyped entry leaves the existing field value untouched. The same FontInfo
        /// instance is returned.
        /// </summary>
        public static FontInfo GetType3Properties(IntPtr pdFont, FontInfo fontInfo)
        {
            OPAQUE_64_BITS pdFontCosObj = PDLayer.PDFontGetCosObj(pdFont);

            OPAQUE_64_BITS charProcs = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("CharProcs"));
            if (CosLayer.CosObjGetType(charProcs) == (int)eCosType.CosDict)
            {
                fontInfo.charProcs = "DictionaryValue";
            }

            OPAQUE_64_BITS fBbox = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("FontBBox"));

            if (CosLayer.CosObjGetType(fBbox) == (int)eCosType.CosArray)
            {
                fontInfo.fontBBox = "ArrayValue";
            }

            OPAQUE_64_BITS fMatrix = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("FontMatrix"));
            if (CosLayer.CosObjGetType(fMatrix) == (int)eCosType.CosArray)
            {
                fontInfo.fontMatrix = "ArrayValue";
            }

            OPAQUE_64_BITS resources = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("Resources"));
            if (CosLayer.CosObjGetType(resources) == (int)eCosType.CosDict)
            {
                fontInfo.resources = "DictionaryValue";
            }

            return fontInfo;
        }
        #endregion
        #endregion

        #region TYPE0
        #region GetType0 Properties
        /// <summary>
        /// Fills CID registry, ordering and supplement, then the Encoding CMap details when
        /// Encoding is a stream, and finally the descendant font fields. loadFontFile is passed
        /// through to the descriptor population step.
        /// </summary>
        public static FontInfo GetType0Properties(IntPtr pdFont, FontInfo fontInfo, bool loadFontFile = true)
        {

            //global model logger start
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetType0Properties", "Begin");

            ushort u_cidSystemInfo = PDLayer.PDFontGetCIDSystemInfo(pdFont);
            // The SDK gives the CID system info as an atom. Its text is expected in
            // Registry-Ordering form: "Adobe-Japan1" splits into registry "Adobe" and ordering
            // "Japan1".
            string s_cidSystemInfo = InternalModelUtil.GetString(u_cidSystemInfo);
            if (!string.IsNullOrEmpty(s_cidSystemInfo))
            {
                if (s_cidSystemInfo.Contains("-"))
                {
                    string[] systeminfos = s_cidSystemInfo.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    // A value with more than one hyphen, such as "A-B-C", gives three parts and
                    // leaves registry and ordering unset. RemoveEmptyEntries turns "Adobe-" into a
                    // single part, so that value is skipped too.
                    if (systeminfos.Length == 2)
                    {
                        fontInfo.registry = systeminfos[0];
                        fontInfo.ordering = systeminfos[1];
                    }
                }
            }

            fontInfo.supplement = PDLayer.PDFontGetCIDSystemSupplement(pdFont);

            OPAQUE_64_BITS pdFontCosObj = PDLayer.PDFontGetCosObj(pdFont);

            OPAQUE_64_BITS encoding = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("Encoding"));
            // Only an embedded CMap stream is examined here. A named predefined encoding leaves
            // hasEncodingDictionary and the enc* fields as they were.
            if (CosLayer.CosObjGetType(encoding) == (int)eCosType.CosStream)
            {
                fontInfo.hasEncodingDictionary = true;

                // The CIDSystemInfo of the CMap sits in the stream's own dictionary, not in the
                // font dictionary.
                OPAQUE_64_BITS encodingStreamDict = CosLayer.CosStreamDict(encoding);

                OPAQUE_64_BITS encodingCISSystemInfo = CosLayer.CosDictGet(encodingStreamDict, ASLayer.ASAtomFromString("CIDSystemInfo"));
                if (CosLayer.CosObjGetType(encodingCISSystemInfo) == (int)eCosType.CosDict)
                {
                    OPAQUE_64_BITS encRegistry = CosLayer.CosDictGet(encodingCISSystemInfo, ASLayer.ASAtomFromString("Registry"));
                    if (CosLayer.CosObjGetType(encRegistry) == (int)eCosType.CosString) fontInfo.encRegistry = InternalModelUtil.GetString(encRegistry);

                    OPAQUE_64_BITS encOrdering = CosLayer.CosDictGet(encodingCISSystemInfo, ASLayer.ASAtomFromString("Ordering"));
                    if (CosLayer.CosObjGetType(encOrdering) == (int)eCosType.CosString) fontInfo.encOrdering = InternalModelUtil.GetString(encOrdering);

                    OPAQUE_64_BITS encSupplement = CosLayer.CosDictGet(encodingCISSystemInfo, ASLayer.ASAtomFromString("Supplement"));
                    if (CosLayer.CosObjGetType(encSupplement) == (int)eCosType.CosInteger) fontInfo.encSupplement = CosLayer.CosIntegerValue(encSupplement);
                }

                // encodingStream value printing as Uuencoding
                fontInfo.encodingStream = InternalModelUtil.GetStreamAsUUEncodedString(encoding);
            }
            // Runs whether or not Encoding was a stream, so descendant data is always attempted.
            InternalModelUtil.GetType0DescendantFontProperties(pdFont, fontInfo, loadFontFile);
            //global model logger finish
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetType0Properties", "Finish");
            return fontInfo;
        }

        /// <summary>
        /// Works on the first descendant CIDFont of a Type0 font. With no descendant, fontInfo is
        /// left entirely unchanged. Otherwise a new DescendantFont replaces any earlier one and is
        /// filled from that CIDFont's Cos dictionary.
        /// </summary>
        public static void GetType0DescendantFontProperties(IntPtr pdFont, FontInfo fontInfo, bool loadFontFile = true)
        {
            IntPtr pdDescendantFont = PDLayer.PDFontGetDescendant(pdFont);
            if (pdDescendantFont != IntPtr.Zero)
            {
                //descendent font subtype
                ushort i_descendentFontSubtype = PDLayer.PDFontGetSubtype(pdDescendantFont);
                fontInfo.descendentFontSubtype = InternalModelUtil.GetString(i_descendentFontSubtype);

                fontInfo.descendantFont = new DescendantFont();
                // The subtype is kept both on fontInfo and on the descendant record. Both copies
                // come from the same PDFontGetSubtype atom.
                fontInfo.descendantFont.fontSubtype = fontInfo.descendentFontSubtype;

                OPAQUE_64_BITS pdFontCosObj = PDLayer.PDFontGetCosObj(pdDescendantFont);

                OPAQUE_64_BITS CIDSystemInfo = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("CIDSystemInfo"));

                if (CosLayer.CosObjGetType(CIDSystemInfo) == (int)eCosType.CosDict)
                {

                    // A fresh CIDSystemInfo is created only when the dictionary exists. Otherwise
                    // cidSystemInfo stays as the new DescendantFont left it.
                    fontInfo.descendantFont.cidSystemInfo = new InternalModelUtil.CIDSystemInfo();

                    OPAQUE_64_BITS descendantRegistry = CosLayer.CosDictGet(CIDSystemInfo, ASLayer.ASAtomFromString("Registry"));
                    if (CosLayer.CosObjGetType(descendantRegistry) == (int)eCosType.CosString) fontInfo.descendantFont.cidSystemInfo.registry = InternalModelUtil.GetString(descendantRegistry);

                    OPAQUE_64_BITS descendantOrdering = CosLayer.CosDictGet(CIDSystemInfo, ASLayer.ASAtomFromString("Ordering"));
                    if (CosLayer.CosObjGetType(descendantOrdering) == (int)eCosType.CosString) fontInfo.descendantFont.cidSystemInfo.ordering = InternalModelUtil.GetString(descendantOrdering);

                    OPAQUE_64_BITS descendantSupplement = CosLayer.CosDictGet(CIDSystemInfo, ASLayer.ASAtomFromString("Supplement"));
                    // A non-integer or missing Supplement is stored as null, so supplement must be
                    // a nullable field. Registry and ordering are simply left unset in the same
                    // case.
                    if (CosLayer.CosObjGetType(descendantSupplement) == (int)eCosType.CosInteger) fontInfo.descendantFont.cidSystemInfo.supplement = CosLayer.CosIntegerValue(descendantSupplement);
                    else fontInfo.descendantFont.cidSystemInfo.supplement = null;
                }

                OPAQUE_64_BITS CIDToGIDMap = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("CIDToGIDMap"));

                Int32 restype = CosLayer.CosObjGetType(CIDToGIDMap);

                // A missing key comes back as a Cos null object, so only that type counts as
                // absent. Any other type, even an unexpected one, sets hasCIDToGIDMap.
                if (restype != ((int)eCosType.CosNull))
                {
                    fontInfo.descendantFont.hasCIDToGIDMap = true;

                    if (restype == (int)eCosType.CosName)
                    {
                        fontInfo.descendantFont.CIDToGIDMapType = "name";
                        // Only the name form keeps a value. For a stream, just the type label
                        // "stream" is recorded and the mapping data is not read.
                        fontInfo.descendantFont.CIDToGIDMap = InternalModelUtil.GetString(CosLayer.CosNameValue(CIDToGIDMap));
                    }
                    else if (restype == (int)eCosType.CosStream)
                    {
                        fontInfo.descendantFont.CIDToGIDMapType = "stream";
                    }
                    else
                    {
                        fontInfo.descendantFont.CIDToGIDMapType = "unknown";
                    }
                }
                else
                {
                    fontInfo.descendantFont.hasCIDToGIDMap = false;
                }

                OPAQUE_64_BITS fontBaseFont = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("BaseFont"));

                if (CosLayer.CosObjGetType(fontBaseFont) == (int)eCosType.CosName) fontInfo.descendantFont.baseFont = InternalModelUtil.GetString(CosLayer.CosNameValue(fontBaseFont));

                OPAQUE_64_BITS fontDescriptor = CosLayer.CosDictGet(pdFontCosObj, ASLayer.ASAtomFromString("FontDescriptor"));

                // A missing or non-dictionary FontDescriptor explicitly clears the field instead
                // of leaving a stale value.
                if (CosLayer.CosObjGetType(fontDescriptor) == (int)eCosType.CosDict)
                {
                    PopulateFontDescriptor(fontInfo.descendantFont, fontDescriptor,loadFontFile);
                }
                else
                {
                    fontInfo.descendantFont.fontDescriptor = null;
                }
            }

        }
        #endregion
        #endregion

        #region Internal model state

        /// <summary>
        /// Returns the integer WMode from a CMap stream dictionary, or -1 when the object is not a
        /// stream or WMode is absent or not an integer. Callers can tell "not given" apart from the
        /// valid values 0 and 1.
        /// </summary>
        public static int GetDictionaryWMode(OPAQUE_64_BITS encodingStream)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDictionaryWMode", "Begin");

            Int32 wmode = -1;
            if (CosLayer.CosObjGetType(encodingStream) == (Int32)eCosType.CosStream)
            {
                OPAQUE_64_BITS encodingStreamDict = CosLayer.CosStreamDict(encodingStream);
                if (CosLayer.CosObjGetType(encodingStreamDict) == (Int32)eCosType.CosDict)
                {
                    OPAQUE_64_BITS encodingDictMode = CosLayer.CosDictGet(encodingStreamDict, ASLayer.ASAtomFromString("WMode"));
                    if (CosLayer.CosObjGetType(encodingDictMode) == (Int32)eCosType.CosInteger)
                    {
                        wmode = CosLayer.CosIntegerValue(encodingDictMode);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDictionaryWMode", "Finish");

            return wmode;
        }

        /// <summary>
        /// Returns the UseCMap name of a CMap stream, or an empty string when there is no stream or
        /// UseCMap is not a name. A UseCMap given as a stream also yields an empty string.
        /// </summary>
        public static string GetDictionaryUseCMap(OPAQUE_64_BITS encodingStream)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDictionaryUseCMap", "Begin");

            string useCMap = String.Empty;

            if (CosLayer.CosObjGetType(encodingStream) == (Int32)eCosType.CosStream)
            {
                OPAQUE_64_BITS encodingStreamDict = CosLayer.CosStreamDict(encodingStream);
                if (CosLayer.CosObjGetType(encodingStreamDict) == (Int32)eCosType.CosDict)
                {
                    OPAQUE_64_BITS encodingDictUseCMap = CosLayer.CosDictGet(encodingStreamDict, ASLayer.ASAtomFromString("UseCMap"));
                    if (CosLayer.CosObjGetType(encodingDictUseCMap) == (Int32)eCosType.CosName)
                    {
                        useCMap = InternalModelUtil.GetString(CosLayer.CosNameValue(encodingDictUseCMap));
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDictionaryUseCMap", "Finish");
            return useCMap;
        }

        /// <summary>
        /// Expects an encoding dictionary and returns its BaseEncoding name, or an empty string.
        /// The Finish log entry is written on both return paths.
        /// </summary>
        public static string GetBaseEncoding(OPAQUE_64_BITS encoding)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBaseEncoding", "Begin");

            OPAQUE_64_BITS baseEncodingCOS = CosLayer.CosDictGet(encoding, ASLayer.ASAtomFromString("BaseEncoding"));
            if (CosLayer.CosObjGetType(baseEncodingCOS) == (int)eCosType.CosName)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBaseEncoding", "Finish");
                return InternalModelUtil.GetString(CosLayer.CosNameValue(baseEncodingCOS));
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBaseEncoding", "Finish");
            return string.Empty;
        }

        /// <summary>
        /// Flattens a Differences array into one string by appending integer codes, name text and
        /// string text back to back with no separator. [32 /space /exclam] becomes "32" followed by
        /// the two names. Elements of any other type are skipped. The result is null when
        /// Differences is missing or not an array, and empty for an empty array.
        /// </summary>
        public static string GetDifferences(OPAQUE_64_BITS encoding)
        {
            OPAQUE_64_BITS differences = CosLayer.CosDictGet(encoding, ASLayer.ASAtomFromString("Differences"));

            if (CosLayer.CosObjGetType(differences) == (int)eCosType.CosArray)
            {
                int len = CosLayer.CosArrayLength(differences);

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < len; i++)
                {
                    OPAQUE_64_BITS diff = CosLayer.CosArrayGet(differences, i);

                    if (CosLayer.CosObjGetType(diff) == (Int32)eCosType.CosInteger)
                    {
                        sb.Append(CosLayer.CosIntegerValue(diff).ToString());
                    }
                    else if (CosLayer.CosObjGetType(diff) == (Int32)eCosType.CosName)
                    {
                        sb.Append(InternalModelUtil.GetString(CosLayer.CosNameValue(diff)));
                    }
                    else if (CosLayer.CosObjGetType(diff) == (Int32)eCosType.CosString)
                    {
                        sb.Append(InternalModelUtil.GetString(diff));
                    }
                }

                return sb.ToString();
            }
            else return null;
        }

        /// <summary>
        /// Classifies a text matrix by its terms. Only a matrix with a and d both zero, a quarter
        /// turn, can be vertical. In that case a negative b means clockwise, otherwise a negative c
        /// means anticlockwise. [0 -1 1 0] gives VerticalCW and [0 1 -1 0] gives VerticalACW. Every
        /// other matrix, including a zero-diagonal one with non-negative b and c, is Horizontal.
        /// </summary>
        public static TextOrientation GetTextOrientation(ASFixedMatrix textMatrix)
        {
            if (textMatrix.a == 0 && textMatrix.d == 0)
            {
                if (textMatrix.b < 0)
                {
                    return TextOrientation.VerticalCW;
                }
                else if (textMatrix.c < 0)
                {
                    return TextOrientation.VerticalACW;
                }
            }

            return TextOrientation.Horizontal;
        }

        /// <summary>
        /// Fills name, encoding name, subtype, the kind of Encoding entry, caps and symbolic flags,
        /// then bold and italic through GetFontStyles. Subtype and encodingEntryType are set only
        /// when the font's Cos object is a dictionary.
        /// </summary>
        public static void GetBasicFontInfoFieldValues(IntPtr pdeTextItem, IntPtr pdFont, BasicFontInfo basicFontInfo)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBasicFontInfo", "Begin");

            basicFontInfo.fontName = GetString<IntPtr>(pdFont, new InternalModelUtil.GetSizedStringDelegate<IntPtr>(PDLayer.PDFontGetName));
            basicFontInfo.fontEncoding = InternalModelUtil.GetString(PDLayer.PDFontGetEncodingName(pdFont));

            OPAQUE_64_BITS pdFontObj = PDLayer.PDFontGetCosObj(pdFont);
            if (CosLayer.CosObjGetType(pdFontObj) == (int)eCosType.CosDict)
            {
                OPAQUE_64_BITS subType = CosLayer.CosDictGet(pdFontObj, ASLayer.ASAtomFromString("Subtype"));
                if (CosLayer.CosObjGetType(subType) == (int)eCosType.CosName)
                {
                    basicFontInfo.fontSubtype = InternalModelUtil.GetString(CosLayer.CosNameValue(subType));
                }

                OPAQUE_64_BITS encoding = CosLayer.CosDictGet(pdFontObj, ASLayer.ASAtomFromString("Encoding"));
                // Encoding may be a stream (embedded CMap), a dictionary (differences) or a name
                // (predefined). A missing entry falls into default and is labelled "unknown".
                switch (CosLayer.CosObjGetType(encoding))
                {
                    case (Int32)eCosType.CosStream:
                        {
                            basicFontInfo.encodingEntryType = "stream";
                        }
                        break;
                    case (Int32)eCosType.CosDict:
                        {
                            basicFontInfo.encodingEntryType = InternalModelUtil.EncodingEntryTypeDictionary;
                        }
                        break;
                    case (Int32)eCosType.CosName:
                        {
                            basicFontInfo.encodingEntryType = "name";
                        }
                        break;
                    default:
                        {
                            basicFontInfo.encodingEntryType = "unknown";
                        }
                        break;
                }
            }

            PDFontMetrics metrics = new PDFontMetrics();
            // The size argument tells the SDK how much of the struct to fill, so PDFontMetricsSize
            // must match the managed layout.
            PDLayer.PDFontGetMetrics(pdFont, ref metrics, InternalModelUtil.PDFontMetricsSize);

            // These masks are the PDF font flag bits: 0x20000 is SmallCap (bit 18), 0x10000 is
            // AllCap (bit 17) and 4 is Symbolic (bit 3).
            basicFontInfo.smallCaps = ((metrics.flags & 0x20000) == 0x20000);
            basicFontInfo.allCaps = ((metrics.flags & 0x10000) == 0x10000);
            basicFontInfo.isSymbolic = ((metrics.flags & 4) == 4);

            // The metrics gathered above are passed on so that GetFontStyles can use the weight
            // and italic flag without a second query.
            InternalModelUtil.GetFontStyles(pdeTextItem, metrics, basicFontInfo);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBasicFontInfo", "Finish");
        }

        /// <summary>
        /// Calls GetBasicFontInfoFieldValues, then adds sizes, color and, through the ref
        /// parameters, the render mode and orientation of the text item's first run. precision is
        /// passed only to GetTextRunFontColor.
        /// </summary>
        public static void GetBasicTextRunFontInfoAndRenderMode(IntPtr pdeTextItem, IntPtr pdFont, BasicFontInfo basicFontInfo, ref int renderMode, ref TextOrientation textOrientation, short precision = 2)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBasicTextRunFontInfoAndRenderMode", "Begin");

            GetBasicFontInfoFieldValues(pdeTextItem, pdFont, basicFontInfo);

            PDETextState textState = new PDETextState();
            PDELayer.PDETextItemGetTextState(pdeTextItem, ref textState, InternalModelUtil.PDETextStateSize);

            // fontSize is the Tf operand from the text state. textFontSize below is the size
            // implied by the text matrix, and the two can differ.
            basicFontInfo.fontSize = ASLayer.ASFixedRoundToInt32(textState.fontSize);
            basicFontInfo.fontSizeAsFloat = (float)ASLayer.ASFixedToFloat(textState.fontSize);

            ASFixedMatrix textMatrix = new ASFixedMatrix();
            PDELayer.PDETextItemGetTextMatrix(pdeTextItem, 0, ref textMatrix);

            basicFontInfo.textFontSize = ASLayer.ASFixedRoundToInt32(textMatrix.d);
            // For rotated text d is 0, so the size comes from |b|. The matrix [0 12 -12 0] rounds
            // d to 0 and then takes |12| = 12. A mirrored matrix with negative d is handled the
            // same way.
            if (basicFontInfo.textFontSize <= 0) basicFontInfo.textFontSize = Math.Abs(ASLayer.ASFixedRoundToInt32(textMatrix.b));

            basicFontInfo.textFontSizeAsFloat = (float)ASLayer.ASFixedToFloat(textMatrix.d);
            // Applies the same d-then-|b| fallback to the unrounded float size. This is computed
            // separately because a small d such as 0.4 rounds to 0 but is still positive as a
            // float.
            if (basicFontInfo.textFontSizeAsFloat <= 0) basicFontInfo.textFontSizeAsFloat = Math.Abs((float)ASLayer.ASFixedToFloat(textMatrix.b));

            basicFontInfo.fontColor = GetTextRunFontColor(pdeTextItem, precision);

            //out
            renderMode = textState.renderMode;
            // Reuses the matrix already read above, so orientation and size come from the same
            // matrix values.
            textOrientation = GetTextOrientation(textMatrix);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBasicTextRunFontInfoAndRenderMode", "Finish");
        }

        /// <summary>
        /// Only ever sets bold and italic to true, never back to false, so values already set by
        /// the caller survive. Name keywords are tried first, then render mode and weight for bold,
        /// and finally the metrics flag, font attributes and text matrix shear for italic.
        /// </summary>
        public static void GetFontStyles(IntPtr pdeTextItem, PDFontMetrics pdFontMetrics, BasicFontInfo fontInfo)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "getStylesFromFontName", "Begin");

            if (fontInfo.fontName.Length > 0)
            {
                string name = fontInfo.fontName.ToLower();

                // Whole-word hints anywhere in the lowercased name count. "Arial-BoldMT" becomes
                // "arial-boldmt", which contains "bold".
                if (name.Contains("bold") || name.Contains("heavy") || name.Contains("demi") || name.Contains("black"))
                    fontInfo.bold = true;
                else
                {
                    // Abbreviated hints are searched only from the first hyphen onward, so a
                    // family name before the hyphen cannot trigger them. "times-bld" has its
                    // hyphen at 5 and "bld" at 6, which marks it bold.
                    int i = name.IndexOf("-");
                    if (i > 0)
                    {
                        if (name.IndexOf("bld", i) > 0 || name.IndexOf("hvy", i) > 0 || name.IndexOf("dm", i) > 0)
                            fontInfo.bold = true;
                    }
                }

                // IndexOf > 0 means a name that starts with "italic" or "oblique" at position 0 is
                // not counted here.
                if (name.IndexOf("italic") > 0 || name.IndexOf("oblique") > 0)
                    fontInfo.italic = true;
                else
                {
                    int j = name.IndexOf("-");
                    if (j > 0)
                    {
                        // As with bold, the short forms "it" and "ob" are looked for only after
                        // the first hyphen.
                        if (name.IndexOf("it", j) > 0 || name.IndexOf("ob", j) > 0)
                            fontInfo.italic = true;
                    }
                }
            }

            if (!(fontInfo.bold))
            {
                PDETextState textState = new PDETextState();
                PDELayer.PDETextItemGetTextState(pdeTextItem, ref textState, InternalModelUtil.PDETextStateSize);

                // Render mode 2 is fill then stroke, which thickens glyphs, so it is taken as
                // synthetic bold. If the text is not stroked, a weight class of 7 or more in the
                // metrics counts as bold.
                if (textState.renderMode == 2)
                {
                    fontInfo.bold = true;
                }
                else
                {
                    if (pdFontMetrics.style.bWeight >= 7)
                    {
                        fontInfo.bold = true;
                    }
                }
            }

            if (!(fontInfo.italic))
            {
                // 0x40 is the PDF Italic font flag (bit 7) from the PDFont metrics. If it is
                // clear, the PDE font attributes are checked next.
                if ((pdFontMetrics.flags & 0x40) == 0x40)
                {
                    fontInfo.italic = true;
                }
                else
                {
                    PDEFontAttrs fontAttrs = new PDEFontAttrs();

                    IntPtr pdFont = PDELayer.PDETextItemGetFont(pdeTextItem);
                    // The size is taken from the managed struct itself, so the SDK fills exactly
                    // that layout.
                    PDELayer.PDEFontGetAttrs(pdFont, ref fontAttrs, (uint)Marshal.SizeOf(fontAttrs));

                    // Any nonzero italic angle, or the same 0x40 flag in the PDE attributes, marks
                    // italic.
                    if (fontAttrs.italicAngle != 0) fontInfo.italic = true;
                    else if ((fontAttrs.flags & 0x40) == 0x40) fontInfo.italic = true;

                    if (!(fontInfo.italic))
                    {
                        ASFixedMatrix textMatrix = new ASFixedMatrix();
                        PDELayer.PDETextItemGetTextMatrix(pdeTextItem, 0, ref textMatrix);

                        // A nonzero c term in the text matrix shears the glyphs horizontally,
                        // which looks like synthetic oblique text. When a and d are both zero the
                        // matrix is a quarter turn, not a shear.
                        if ((textMatrix.a != 0 || textMatrix.d != 0) && ASLayer.ASFixedToFloat(textMatrix.c) != 0) fontInfo.italic = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "getStylesFromFontName", "Finish");
        }
        #endregion
    }
}
