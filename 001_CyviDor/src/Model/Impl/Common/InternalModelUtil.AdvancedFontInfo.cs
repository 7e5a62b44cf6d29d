/*
 * Reads a PDF font's dictionary through the native SDK layers (PD, Cos, AS) and copies its entries
 * into a FontInfo object. It also renders colors and Cos objects as text, resolves link-action
 * destinations, and finds or removes structure attribute objects by owner.
 * GetAdvancedFontInfoFieldValues is the font entry point. It fills the embedded flag, hands Type0
 * and Type3 fonts to their own helpers, and then reads the generic font dictionary keys. Last, it
 * calls PopulateFontDescriptor, which uses GetNumberValueFromDict and GetNumberValueFromCos for
 * the descriptor's numeric metrics. Every method here is static and works only on the handles and
 * objects passed in.
 */
namespace CyviDor.Model.Impl.Common
{
    using CyviDor.Acrobat.Sdk.Enums;
    using CosObjType = CyviDor.Acrobat.Sdk.Enums.eCosType;
    using CyviDor.Acrobat.Sdk.Functions;
    using CyviDor.Acrobat.Sdk.Structs;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Text;

    using LoggerLibrary;

    public partial class InternalModelUtil : ModelUtil
    {
        #region Font Information

        /// <summary>
        /// Fills the remaining fields of fontInfo, which must already carry fontSubtype and
        /// encodingEntryType. The fields come from the native font handle and its underlying Cos
        /// dictionary. loadFontFile is passed on to the Type0 helper and the descriptor reader, and
        /// when it is false, the embedded font program streams are not read. Keys that are missing
        /// or have the wrong type become null for scalar fields. A Widths or ToUnicode entry that
        /// is missing or of the wrong type leaves the field as it was.
        /// </summary>
        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This algorithm is already broken down into different methods. Cannot avoid complexity at this point because of nature of the problem.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Cannot avoid using multiple helper functions.")]
        public static void GetAdvancedFontInfoFieldValues(IntPtr pdFont, InternalModelUtil.FontInfo fontInfo, bool loadFontFile = true)
        {

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetRemainingTextRunFontInfo", "Begin");

            // Starts as true so that Type3 fonts, which skip the native embedded check below, keep
            // this value.
            fontInfo.isEmbedded = true;

            //isEmbedded is not properly determined for type 3 fonts and can only be obtained through the cos object directly
            if (fontInfo.fontSubtype != Type3)
                fontInfo.isEmbedded = PDLayer.PDFontIsEmbedded(pdFont) == 1;

            // The subtype-specific helpers return the FontInfo to use for the rest of this method,
            // so their result replaces the local reference.
            if (fontInfo.fontSubtype == Type0)
            {
                fontInfo = GetType0Properties(pdFont, fontInfo, loadFontFile);
            }
            else if (fontInfo.fontSubtype == Type3)
            {
                fontInfo = GetType3Properties(pdFont, fontInfo);
            }

            // The generic keys below are read only when the font's Cos object really is a
            // dictionary. If it is not, only the embedded flag and the subtype-specific fields are
            // set.
            OPAQUE_64_BITS pdfFontCosObj = PDLayer.PDFontGetCosObj(pdFont);
            if (CosLayer.CosObjGetType(pdfFontCosObj) == (int)CosObjType.CosDict)
            {
                OPAQUE_64_BITS firstCharCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("FirstChar"));
                // Only integer objects are accepted, so a real-valued or missing FirstChar yields
                // null rather than a truncated number.
                if (CosLayer.CosObjGetType(firstCharCos) == (int)CosObjType.CosInteger)
                {
                    fontInfo.firstChar = (int)CosLayer.CosIntegerValue(firstCharCos);
                }
                else
                {
                    fontInfo.firstChar = null;
                }

                OPAQUE_64_BITS lastCharCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("LastChar"));
                if (CosLayer.CosObjGetType(lastCharCos) == (int)CosObjType.CosInteger)
                {
                    fontInfo.lastChar = (int)CosLayer.CosIntegerValue(lastCharCos);
                }
                else
                {
                    fontInfo.lastChar = null;
                }

                OPAQUE_64_BITS baseFontCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("BaseFont"));
                // BaseFont must be a name object, and its atom is turned into text through
                // GetString.
                if (CosLayer.CosObjGetType(baseFontCos) == (int)CosObjType.CosName)
                {
                    fontInfo.baseFont = GetString(CosLayer.CosNameValue(baseFontCos));
                }
                else
                {
                    fontInfo.baseFont = null;
                }

                OPAQUE_64_BITS widthsCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("Widths"));
                // The result array has the same length as the PDF array. Entries that are not
                // integers map to null, so an array of [500 250.5 600] becomes {500, null, 600}
                // and keeps its positions.
                if (CosLayer.CosObjGetType(widthsCos) == (int)CosObjType.CosArray)
                {
                    int widthsLength = CosLayer.CosArrayLength(widthsCos);
                    fontInfo.widths = new int?[widthsLength];
                    for (int i = 0; i < widthsLength; ++i)
                    {
                        OPAQUE_64_BITS widthCos = CosLayer.CosArrayGet(widthsCos, i);
                        int widthCosObjType = CosLayer.CosObjGetType(widthCos);
                        if (widthCosObjType == (int)CosObjType.CosInteger)
                        {
                            fontInfo.widths[i] = (int)CosLayer.CosIntegerValue(widthCos);
                        }
                        else
                        {
                            fontInfo.widths[i] = null;
                        }
                    }
                }

                OPAQUE_64_BITS toUnicodeCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("ToUnicode"));
                // The ToUnicode CMap stream is stored UU-encoded as text. A non-stream value
                // leaves the field untouched.
                if (CosLayer.CosObjGetType(toUnicodeCos) == (int)CosObjType.CosStream)
                {
                    fontInfo.toUnicode = InternalModelUtil.GetStreamAsUUEncodedString(toUnicodeCos);
                }

                // When Encoding is a stream, its WMode and UseCMap are read from it. The raw
                // encoding stream itself is kept for every subtype except Type0.
                if (fontInfo.encodingEntryType == "stream")
                {
                    OPAQUE_64_BITS encodingCosObj = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("Encoding"));
                    fontInfo.dictWMode = GetDictionaryWMode(encodingCosObj);
                    if (fontInfo.fontSubtype != Type0)
                    {
                        fontInfo.encodingStream = InternalModelUtil.GetStreamAsUUEncodedString(encodingCosObj);
                    }
                    fontInfo.useCMap = InternalModelUtil.GetDictionaryUseCMap(encodingCosObj);
                }
                else if (fontInfo.encodingEntryType == InternalModelUtil.EncodingEntryTypeDictionary)
                {
                    OPAQUE_64_BITS encodingCosObj = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("Encoding"));
                    fontInfo.baseEncoding = GetBaseEncoding(encodingCosObj);
                    fontInfo.differences = GetDifferences(encodingCosObj);
                }

                OPAQUE_64_BITS fontDescriptorCos = CosLayer.CosDictGet(pdfFontCosObj, ASLayer.ASAtomFromString("FontDescriptor"));
                // A descriptor that is present but not a dictionary is treated as absent, and the
                // field is cleared.
                if (CosLayer.CosObjGetType(fontDescriptorCos) == (int)CosObjType.CosDict)
                {
                    PopulateFontDescriptor(fontInfo, fontDescriptorCos, loadFontFile);
                }
                else
                {
                    fontInfo.fontDescriptor = null;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetRemainingTextRunFontInfo", "Finish");

        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        private static double? GetNumberValueFromDict(OPAQUE_64_BITS dict, ushort key)
        {
            // The lookup result goes straight to GetNumberValueFromCos, so an absent or null entry
            // yields null and a non-numeric entry yields 0.0.
            OPAQUE_64_BITS numberVal = CosLayer.CosDictGet(dict, key);
            return GetNumberValueFromCos(numberVal);
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static double? GetNumberValueFromCos(OPAQUE_64_BITS cosVal)
        {
            int cosObjType = CosLayer.CosObjGetType(cosVal);
            if (cosObjType == (int)CosObjType.CosNull)
                return null;
            else if (cosObjType == (int)CosObjType.CosFixed)
            {
                return ASLayer.ASFixedToFloat(CosLayer.CosFixedValue(cosVal));
            }
            else if (cosObjType == (int)CosObjType.CosInteger)
            {
                return ((double)CosLayer.CosIntegerValue(cosVal));
            }
            else
                return 0.0;
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static void PopulateFontDescriptor(InternalModelUtil.FontInfo fontInfo, OPAQUE_64_BITS fontDescriptorCos, bool loadFontFile)
        {
            fontInfo.fontDescriptor = new InternalModelUtil.BasicFontDescriptor();

            OPAQUE_64_BITS charSetCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("CharSet"));
            // CharSet is copied to both the font info and the descriptor so the two stay the same.
            if (CosLayer.CosObjGetType(charSetCos) == (int)CosObjType.CosString)
            {
                fontInfo.charSet = InternalModelUtil.GetString(charSetCos);
                fontInfo.fontDescriptor.charSet = fontInfo.charSet;
            }

            OPAQUE_64_BITS fontNameCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontName"));
            if (CosLayer.CosObjGetType(fontNameCos) == (int)CosObjType.CosName)
            {
                fontInfo.fontDescriptor.fontName = GetString(CosLayer.CosNameValue(fontNameCos));
            }

            OPAQUE_64_BITS typeCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("Type"));
            // Type is accepted either as a name or as a string, and both forms end up as plain
            // text.
            if (CosLayer.CosObjGetType(typeCos) == (int)CosObjType.CosName)
            {
                fontInfo.fontDescriptor.type = InternalModelUtil.GetString(CosLayer.CosNameValue(typeCos));
            }
            else if (CosLayer.CosObjGetType(typeCos) == (int)CosObjType.CosString)
            {
                fontInfo.fontDescriptor.type = InternalModelUtil.GetString(typeCos);
            }

            OPAQUE_64_BITS fontFamilyCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontFamily"));
            if (CosLayer.CosObjGetType(fontFamilyCos) == (int)CosObjType.CosName)
            {
                fontInfo.fontDescriptor.fontFamily = InternalModelUtil.GetString(CosLayer.CosNameValue(fontFamilyCos));
            }

            OPAQUE_64_BITS fontStretchCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontStretch"));
            if (CosLayer.CosObjGetType(fontStretchCos) == (int)CosObjType.CosName)
            {
                fontInfo.fontDescriptor.fontStretch = InternalModelUtil.GetString(CosLayer.CosNameValue(fontStretchCos));
            }

            (fontInfo.fontDescriptor as InternalModelUtil.BasicFontDescriptor).fontWeight = (int?)InternalModelUtil.GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("FontWeight"));

            // Flags is taken only when it is an integer. Otherwise the descriptor's default is
            // kept.
            OPAQUE_64_BITS flagsCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("Flags"));
            if (CosLayer.CosObjGetType(flagsCos) == (int)CosObjType.CosInteger)
            {
                fontInfo.fontDescriptor.flags = (int)CosLayer.CosIntegerValue(flagsCos);
            }

            OPAQUE_64_BITS fontBBoxCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontBBox"));
            if (CosLayer.CosObjGetType(fontBBoxCos) == (int)CosObjType.CosArray)
            {
                // The box is set only when the array has exactly four elements. Any other length
                // leaves fontBBox unset.
                if (CosLayer.CosArrayLength(fontBBoxCos) == 4)
                {
                    fontInfo.fontDescriptor.fontBBox = new InternalModelUtil.DoubleRect();
                    // The array order is left, bottom, right, top. Indexes 0 and 2 give the
                    // horizontal edges, and 1 and 3 give the vertical ones.
                    fontInfo.fontDescriptor.fontBBox.left = GetNumberValueFromCos(CosLayer.CosArrayGet(fontBBoxCos, 0));
                    fontInfo.fontDescriptor.fontBBox.top = GetNumberValueFromCos(CosLayer.CosArrayGet(fontBBoxCos, 3));
                    fontInfo.fontDescriptor.fontBBox.right = GetNumberValueFromCos(CosLayer.CosArrayGet(fontBBoxCos, 2));
                    fontInfo.fontDescriptor.fontBBox.bottom = GetNumberValueFromCos(CosLayer.CosArrayGet(fontBBoxCos, 1));
                }
            }
            // Each metric goes through GetNumberValueFromDict. An Ascent given as a name becomes
            // 0.0, while a missing Ascent becomes null.
            fontInfo.fontDescriptor.italicAngle = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("ItalicAngle"));
            fontInfo.fontDescriptor.ascent = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("Ascent"));
            fontInfo.fontDescriptor.descent = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("Descent"));
            fontInfo.fontDescriptor.leading = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("Leading"));
            fontInfo.fontDescriptor.capHeight = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("CapHeight"));
            fontInfo.fontDescriptor.xHeight = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("XHeight"));
            fontInfo.fontDescriptor.stemV = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("StemV"));
            fontInfo.fontDescriptor.stemH = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("StemH"));
            fontInfo.fontDescriptor.avgWidth = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("AvgWidth"));
            fontInfo.fontDescriptor.maxWidth = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("MaxWidth"));
            fontInfo.fontDescriptor.missingWidth = GetNumberValueFromDict(fontDescriptorCos, ASLayer.ASAtomFromString("MissingWidth"));


            // The three font program keys are checked one after another, and each stream that is
            // present is stored UU-encoded. Skipping this block when loadFontFile is false avoids
            // encoding potentially large embedded font data.
            if (loadFontFile)
            {
                OPAQUE_64_BITS fontFileCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontFile"));
                if (CosLayer.CosObjGetType(fontFileCos) == (int)CosObjType.CosStream)
                {
                    fontInfo.fontDescriptor.fontFile = GetStreamAsUUEncodedString(fontFileCos);
                }

                fontFileCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontFile2"));
                if (CosLayer.CosObjGetType(fontFileCos) == (int)CosObjType.CosStream)
                {
                    fontInfo.fontDescriptor.fontFile2 = GetStreamAsUUEncodedString(fontFileCos);
                }

                fontFileCos = CosLayer.CosDictGet(fontDescriptorCos, ASLayer.ASAtomFromString("FontFile3"));
                if (CosLayer.CosObjGetType(fontFileCos) == (int)CosObjType.CosStream)
                {
                    fontInfo.fontDescriptor.fontFile3 = GetStreamAsUUEncodedString(fontFileCos);
                }
            }
        }

        #endregion Font Information

        #region Test Additional Data Generation

        /// <summary>
        /// Gets the text item's graphics state into a managed struct and formats its fill color.
        /// The result is the color space name followed by each component at the given number of
        /// decimal places.
        /// </summary>
        public static string GetTextRunFontColor(IntPtr pdeTextItem, short precision = 2)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetTextRunFontColor", "Begin");
            PDEGraphicState gs = new PDEGraphicState();
            // The struct size is passed so the native call fills exactly one PDEGraphicState.
            PDELayer.PDETextItemGetGState(pdeTextItem, ref gs, InternalModelUtil.PDEGraphicStateSize);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetTextRunFontColor", "Finish");
            return InternalModelUtil.ToString(gs.fillColorSpec, precision);
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static string ToString(OPAQUE_64_BITS cosObj)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ToString", "Begin");
            string cosObjString = String.Format("{0},{1}", cosObj.a, cosObj.b);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ToString", "Finish");
            return cosObjString;
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static string ToString(PDEColorSpec pdeColorSpec, short precision = 2)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ToString", "Begin");
            string pdeColorSpaceType = InternalModelUtil.GetString(PDELayer.PDEColorSpaceGetName(pdeColorSpec.space));
            int pdeColorSpaceNumComponents = PDELayer.PDEColorSpaceGetNumComps(pdeColorSpec.space);
            StringBuilder pdeColorSpecString = new StringBuilder();
            pdeColorSpecString.Append(pdeColorSpaceType);
            pdeColorSpecString.Append(',');
            // One native buffer is reused for every component and freed once after the loop.
            // Passing size minus one to ASFixedToCString leaves room for the terminator.
            IntPtr doubleAsCString = ASLayer.ASmalloc(ASFixedToCStringBufferSize);
            for (int i = 0; i < pdeColorSpaceNumComponents; ++i)
            {
                ASLayer.ASFixedToCString(pdeColorSpec.value.color[i], doubleAsCString, ASFixedToCStringBufferSize - 1, precision);
                string doubleAsString = Marshal.PtrToStringAnsi(doubleAsCString);
                // The text is parsed with invariant culture, so a decimal point is read the same
                // way under any system locale.
                double intensity = double.Parse(doubleAsString, System.Globalization.NumberFormatInfo.InvariantInfo);
                pdeColorSpecString.Append(doubleAsString);
                if (i+1 < pdeColorSpaceNumComponents)
                {
                    pdeColorSpecString.Append(',');
                }
            }
            ASLayer.ASfree(doubleAsCString);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ToString", "Finish");
            return pdeColorSpecString.ToString();
        }

        #endregion Test Additional Data Generation

        #region Link Annotation Reference Data Get Methods 

        /// <summary>
        /// Returns the named action's N entry as text. The result is an empty string when the entry
        /// is absent or not a name.
        /// </summary>
        public static string GetNamedAction(IntPtr pdDoc, OPAQUE_64_BITS pdAction)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetNamedAction", "Begin");
            string namedAction = string.Empty;
            OPAQUE_64_BITS namedActionCos = CosLayer.CosDictGet(pdAction, ASLayer.ASAtomFromString("N"));
            if (CosLayer.CosObjGetType(namedActionCos) == (int)CosObjType.CosName)
            {
                namedAction = String.Format("{0}", InternalModelUtil.GetString(CosLayer.CosNameValue(namedActionCos)));
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetNamedAction", "Finish");
            return namedAction;
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static object GetActionViewDestination(IModel model, IntPtr pdDoc, OPAQUE_64_BITS pdAction)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetActionViewDestination", "Begin");
            OPAQUE_64_BITS pdDest = PDLayer.PDActionGetDest(pdAction);
            int pdDestType = CosLayer.CosObjGetType(pdDest);
            string destKey = null;
            if (pdDestType != (int)CosObjType.CosNull)
            {
                // Name and string destinations are keys into the document's named destinations.
                // They return here whether or not a match is found, so they never reach the
                // explicit-destination path.
                if (pdDestType == (int)CosObjType.CosName || pdDestType == (int)CosObjType.CosString)
                {
                    if (pdDestType == (int)CosObjType.CosName)
                    {
                        destKey = InternalModelUtil.GetString(CosLayer.CosNameValue(pdDest));
                    }
                    else if (pdDestType == (int)CosObjType.CosString)
                    {
                        destKey = InternalModelUtil.GetString(pdDest);
                    }
                    INamedDestinations namedDestinations = model.GetDoc().GetNamedDestinations();
                    INamedDestination actionViewDestination = namedDestinations.GetNamedDestinationForName(destKey);
                    if (actionViewDestination != null)
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetActionViewDestination", "Finish");
                        return actionViewDestination;
                    }
                    else
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetActionViewDestination", "Finish");
                        return String.Empty;
                    }
                }
                // Explicit destinations are resolved against the document before the validity
                // check, and an invalid result falls through to the empty-string return.
                pdDest = PDLayer.PDViewDestResolve(pdDest, pdDoc);
                if (PDLayer.PDViewDestIsValid(pdDest) == 1)
                {
                    // The destination element is created through the model and then filled from
                    // the resolved view destination.
                    IDestination d = (IDestination)model.Create(ElementType.Destination, true);
                    IDestination actionViewDestination = InternalModelUtil.GetViewDestinationAsDestination(pdDest, d);
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetActionViewDestination", "Finish");
                    return actionViewDestination;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetActionViewDestination", "Finish");
            return String.Empty;
        }

        #endregion Link Annotation Reference Data Get Methods

        #region Attribute Object Dictionary Actions

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static bool GetDirectlyAttachedAttributeObjectDictionary(OPAQUE_64_BITS pdsElement, ushort owner, ref OPAQUE_64_BITS pdsAttrObjDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDirectlyAttachedAttributeObjectDictionary", "Begin");
            // A Cos null serves as the starting value for the ref parameter that the native getter
            // fills on each pass.
            OPAQUE_64_BITS pdsAttrObj = CosLayer.CosNewNull();
            int numAttrObjs = PDSLayer.PDSElementGetNumAttrObjs(pdsElement);
            for (int i = 0; i < numAttrObjs; ++i)
            {
                PDSLayer.PDSElementGetAttrObj(pdsElement, i, ref pdsAttrObj);
                if (CosLayer.CosObjGetType(pdsAttrObj) == (int)CosObjType.CosDict)
                {
                    if (PDSLayer.PDSAttrObjGetOwner(pdsAttrObj) == owner)
                    {
                        pdsAttrObjDict = PDSLayer.PDSAttrObjGetCosObj(pdsAttrObj);
                        ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDirectlyAttachedAttributeObjectDictionary", "Finish");
                        return true;
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetDirectlyAttachedAttributeObjectDictionary", "Finish");
            return false;
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static bool RemoveDirectlyAttachedAttributeObjectDictionary(OPAQUE_64_BITS pdsElement, ushort owner)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "RemoveDirectlyAttachedAttributeObjectDictionary", "Begin");
            OPAQUE_64_BITS pdsAttrObj = CosLayer.CosNewNull();
            int numAttrObjs = PDSLayer.PDSElementGetNumAttrObjs(pdsElement);
            for (int i = 0; i < numAttrObjs; ++i)
            {
                PDSLayer.PDSElementGetAttrObj(pdsElement, i, ref pdsAttrObj);
                if (CosLayer.CosObjGetType(pdsAttrObj) == (int)CosObjType.CosDict)
                {
                    if (PDSLayer.PDSAttrObjGetOwner(pdsAttrObj) == owner)
                    {
                        PDSLayer.PDSElementRemoveAttrObj(pdsElement, pdsAttrObj);
                        ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "RemoveDirectlyAttachedAttributeObjectDictionary", "Finish");
                        return true;
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "RemoveDirectlyAttachedAttributeObjectDictionary", "Finish");
            return false;
        }

        [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable", Justification = "Unmanaged code is only being invoked internally through LoadPlugin API.")]
        public static bool GetClassMapAttachedAttributeObjectDictionary(OPAQUE_64_BITS pdsClassMap, OPAQUE_64_BITS pdsElement, ushort owner, ref OPAQUE_64_BITS pdsAttrObjDict)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetClassMapAttachedAttributeObjectDictionary", "Begin");
            // Overwritten by PDSElementGetClass on each pass before it is used.
            ushort classMapNameAtom = 65535;
            OPAQUE_64_BITS pdsAttrObj = CosLayer.CosNewNull();
            int numClasses = PDSLayer.PDSElementGetNumClasses(pdsElement);
            for (int i = 0; i < numClasses; ++i)
            {
                PDSLayer.PDSElementGetClass(pdsElement, i, ref classMapNameAtom);
                // The count is taken per class, so a class with no attribute objects in the map is
                // skipped.
                int numMapAttrObjs = PDSLayer.PDSClassMapGetNumAttrObjs(pdsClassMap, classMapNameAtom);
                for (int ii = 0; ii < numMapAttrObjs; ++ii)
                {
                    PDSLayer.PDSClassMapGetAttrObj(pdsClassMap, classMapNameAtom, ii, ref pdsAttrObj);
                    if (CosLayer.CosObjGetType(pdsAttrObj) == (int)CosObjType.CosDict)
                    {
                        if (PDSLayer.PDSAttrObjGetOwner(pdsAttrObj) == owner)
                        {
                            pdsAttrObjDict = PDSLayer.PDSAttrObjGetCosObj(pdsAttrObj);
                            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetClassMapAttachedAttributeObjectDictionary", "Finish");
                            return true;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetClassMapAttachedAttributeObjectDictionary", "Finish");
            return false;
        }

        #endregion Attribute Object Dictionary Actions

    }

}
