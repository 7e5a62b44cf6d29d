/*
 * Builds model font elements from the basic font info read for a native font handle, and caches
 * them at two levels so repeated uses share objects. GetFont first finds or creates a FontEntry
 * for the font's identity: name, subtype, encoding, encoding entry type, caps and symbolic flags.
 * It then finds or creates an IFont among that entry's instances by per-use attributes: the four
 * size values, color, bold and italic. When a new instance is needed, the entry's shared FontInfo
 * is overwritten with the current size and style before CreateFont reads it, so that FontInfo
 * holds the style of the most recently built instance. Whether advanced font info and font files
 * are loaded is fixed once, in the constructor, from the model's building config.
 */
using System;
using System.Collections.Generic;

namespace CyviDor.Model.Impl.Common.Builder
{
    public class FontBuilder
    {
        private readonly IInternalModel model;
        private readonly bool loadAdvancedFontInfo;
        private readonly bool loadFontFile;
        /// <summary>
        /// Keyed by font name. Each list holds the entries that share a name but differ in some
        /// other identity field, for example the same name with a different encoding.
        /// </summary>
        private readonly Dictionary<string, List<FontEntry>> fontEntries = new Dictionary<string, List<FontEntry>>();

        public FontBuilder(IInternalModel model)
        {
            this.model = model;
            var modelBuildingConfig = model.GetModelBuildingConfig();
            this.loadAdvancedFontInfo = modelBuildingConfig.loadAdvancedFontInfo;
            // loadFontFile is read only when advanced info is enabled; otherwise it keeps its
            // default of false, so font files are never requested without advanced info.
            if (this.loadAdvancedFontInfo)
                this.loadFontFile = modelBuildingConfig.loadFontFile;
        }

        /// <summary>
        /// Returns a cached font when one matches, otherwise builds one. For example, a call for a
        /// font at size 12 followed by a call for the same font at size 10 creates one entry and
        /// two instances. The second call finds the entry, finds no instance of size 10, rewrites
        /// the entry's sizes to 10 and builds a second font.
        /// </summary>
        internal IFont GetFont(IntPtr pdFont, InternalModelUtil.BasicFontInfo basicFontInfo)
        {
            // The empty list is registered in the dictionary before the search, so an entry added
            // below is stored under this name without a second dictionary write.
            if (!this.fontEntries.TryGetValue(basicFontInfo.fontName, out var fontEntriesForName))
            {
                fontEntriesForName = new List<FontEntry>();
                this.fontEntries.Add(basicFontInfo.fontName, fontEntriesForName);
            }
            var fontEntry = FindFontEntry(fontEntriesForName, basicFontInfo);
            if (fontEntry == null)
            {
                // Advanced info is read only here, from the pdFont of the first call with this
                // identity. Later calls that match the entry reuse it even when they pass a
                // different handle.
                var fontInfo = CreateFontInfo(pdFont, basicFontInfo);
                fontEntry = new FontEntry(fontInfo);
                fontEntriesForName.Add(fontEntry);
            }
            var font = FindFont(fontEntry.fontInstances, basicFontInfo);
            if (font == null)
            {
                // Only the per-use fields are overwritten. The identity fields that FindFontEntry
                // compares stay as they were, so the entry still matches the same lookups after
                // this update.
                fontEntry.fontInfo.fontSize = basicFontInfo.fontSize;
                fontEntry.fontInfo.textFontSize = basicFontInfo.textFontSize;
                fontEntry.fontInfo.fontSizeAsFloat = basicFontInfo.fontSizeAsFloat;
                fontEntry.fontInfo.textFontSizeAsFloat = basicFontInfo.textFontSizeAsFloat;
                fontEntry.fontInfo.fontColor = basicFontInfo.fontColor;
                fontEntry.fontInfo.bold = basicFontInfo.bold;
                fontEntry.fontInfo.italic = basicFontInfo.italic;
                font = CreateFont(fontEntry.fontInfo);
                fontEntry.fontInstances.Add(font);
            }

            return font;
        }

        /// <summary>
        /// Copies every basic field into a new FontInfo. The advanced fields, such as the
        /// descriptor, widths and descendant font, are filled from the native handle only when the
        /// builder was configured to load them.
        /// </summary>
        private InternalModelUtil.FontInfo CreateFontInfo(IntPtr pdFont, InternalModelUtil.BasicFontInfo basicFontInfo)
        {
            var fontInfo = new InternalModelUtil.FontInfo();
            fontInfo.smallCaps = basicFontInfo.smallCaps;
            fontInfo.allCaps = basicFontInfo.allCaps;
            fontInfo.isSymbolic = basicFontInfo.isSymbolic;
            fontInfo.fontName = basicFontInfo.fontName;
            fontInfo.fontSubtype = basicFontInfo.fontSubtype;
            fontInfo.fontEncoding = basicFontInfo.fontEncoding;
            fontInfo.encodingEntryType = basicFontInfo.encodingEntryType;
            fontInfo.fontSize = basicFontInfo.fontSize;
            fontInfo.textFontSize = basicFontInfo.textFontSize;
            fontInfo.fontSizeAsFloat = basicFontInfo.fontSizeAsFloat;
            fontInfo.textFontSizeAsFloat = basicFontInfo.textFontSizeAsFloat;
            fontInfo.fontColor = basicFontInfo.fontColor;
            fontInfo.bold = basicFontInfo.bold;
            fontInfo.italic = basicFontInfo.italic;
            if (this.loadAdvancedFontInfo)
                InternalModelUtil.GetAdvancedFontInfoFieldValues(pdFont, fontInfo, this.loadFontFile);

            return fontInfo;
        }

        /// <summary>
        /// Linear scan that compares only identity fields. Sizes, color and style are left out so
        /// that one entry can serve every size and style of the same font. Returns null when
        /// nothing matches.
        /// </summary>
        private FontEntry FindFontEntry(List<FontEntry> entriesList, InternalModelUtil.BasicFontInfo basicFontInfo)
        {
            foreach (var fontEntry in entriesList)
            {
                if (fontEntry.fontInfo.smallCaps == basicFontInfo.smallCaps &&
                    fontEntry.fontInfo.allCaps == basicFontInfo.allCaps &&
                    fontEntry.fontInfo.isSymbolic == basicFontInfo.isSymbolic &&
                    fontEntry.fontInfo.fontName == basicFontInfo.fontName &&
                    fontEntry.fontInfo.fontSubtype == basicFontInfo.fontSubtype &&
                    fontEntry.fontInfo.fontEncoding == basicFontInfo.fontEncoding &&
                    fontEntry.fontInfo.encodingEntryType == basicFontInfo.encodingEntryType)
                    return fontEntry;
            }

            return null;
        }

        /// <summary>
        /// Float sizes are compared with exact equality, so 12.0 and 12.0001 produce separate
        /// instances. Both the integer and the float size pairs must match.
        /// </summary>
        private IFont FindFont(List<IFont> fontList, InternalModelUtil.BasicFontInfo basicFontInfo)
        {
            foreach (var font in fontList)
            {
                if (font.GetSizeAsFloat() == basicFontInfo.fontSizeAsFloat &&
                    font.GetTextMatrixSizeAsFloat() == basicFontInfo.textFontSizeAsFloat &&
                    font.GetSize() == basicFontInfo.fontSize &&
                    font.GetTextMatrixSize() == basicFontInfo.textFontSize &&
                    font.IsBold() == basicFontInfo.bold &&
                    font.IsItalic() == basicFontInfo.italic &&
                    font.GetColor() == basicFontInfo.fontColor)
                {
                    // This "Finish" log entry is written only on a cache hit.
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelBuilder", "GetFont",
                        "Finish");
                    return font;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the FontInfo has no descriptor, and callers pass that null straight to
        /// SetFontDescriptor. Every scalar field is copied as it is, while the bounding box is
        /// stored as its string form and is set only when present.
        /// </summary>
        private IFontDescriptor CreateAndPopulateFontDescriptor(InternalModelUtil.FontInfo fontInfo)
        {
            if (fontInfo.fontDescriptor != null)
            {
                var fd = (IFontDescriptor) this.model.Create(ElementType.FontDescriptor, true);
                fd.SetType(fontInfo.fontDescriptor.type);
                fd.SetCharSet(fontInfo.fontDescriptor.charSet);
                fd.SetFontName(fontInfo.fontDescriptor.fontName);

                fd.SetAscent(fontInfo.fontDescriptor.ascent);
                fd.SetAvgWidth(fontInfo.fontDescriptor.avgWidth);
                fd.SetMaxWidth(fontInfo.fontDescriptor.maxWidth);
                fd.SetMissingWidth(fontInfo.fontDescriptor.missingWidth);
                fd.SetCapHeight(fontInfo.fontDescriptor.capHeight);
                fd.SetDescent(fontInfo.fontDescriptor.descent);

                fd.SetFlags(fontInfo.fontDescriptor.flags);

                fd.SetFontStretch(fontInfo.fontDescriptor.fontStretch);
                fd.SetFontWeight(fontInfo.fontDescriptor.fontWeight);

                fd.SetItalicAngle(fontInfo.fontDescriptor.italicAngle);

                fd.SetLeading(fontInfo.fontDescriptor.leading);

                fd.SetStemH(fontInfo.fontDescriptor.stemH);
                fd.SetStemV(fontInfo.fontDescriptor.stemV);

                if (fontInfo.fontDescriptor.fontBBox != null)
                    fd.SetFontBBox(fontInfo.fontDescriptor.fontBBox.ToString());

                fd.SetFontFamily(fontInfo.fontDescriptor.fontFamily);

                fd.SetFontFile(fontInfo.fontDescriptor.fontFile);
                fd.SetFontFile2(fontInfo.fontDescriptor.fontFile2);
                fd.SetFontFile3(fontInfo.fontDescriptor.fontFile3);

                fd.SetXHeight(fontInfo.fontDescriptor.xHeight);

                return fd;
            }

            return null;
        }

        /// <summary>
        /// Shared by the Type1, TrueType and Type3 branches of CreateFont. It sets the character
        /// range and widths, then attaches a descriptor built from the same FontInfo.
        /// </summary>
        private void PopulateSimpleFont(ISimpleFont font, InternalModelUtil.FontInfo fontInfo)
        {
            font.SetFirstChar(fontInfo.firstChar);
            font.SetLastChar(fontInfo.lastChar);
            font.SetWidths(fontInfo.widths);

            font.SetFontDescriptor(CreateAndPopulateFontDescriptor(fontInfo));
        }

        /// <summary>
        /// Takes the outer FontInfo but reads only its descendantFont, which is itself a FontInfo.
        /// The caller calls this only when descendantFont is non-null. The CID system info element
        /// is created and attached only when that info exists.
        /// </summary>
        private void PopulateCIDFont(IDescendantCIDFont descFont, InternalModelUtil.FontInfo fontInfo)
        {
            if (fontInfo.descendantFont.cidSystemInfo != null)
            {
                var cidsi = (ICIDSystemInfo) this.model.Create(ElementType.CIDSystemInfo, true);
                cidsi.SetRegistry(fontInfo.descendantFont.cidSystemInfo.registry);
                cidsi.SetOrdering(fontInfo.descendantFont.cidSystemInfo.ordering);
                cidsi.SetSupplement(fontInfo.descendantFont.cidSystemInfo.supplement);
                descFont.SetCIDSystemInfo(cidsi);
            }

            descFont.SetFontSubtype(fontInfo.descendantFont.fontSubtype);
            descFont.SetBaseFont(fontInfo.descendantFont.baseFont);
            descFont.SetHasCIDToGIDMap(fontInfo.descendantFont.hasCIDToGIDMap);
            descFont.SetCIDToGIDMapType(fontInfo.descendantFont.CIDToGIDMapType);
            descFont.SetCIDToGIDMap(fontInfo.descendantFont.CIDToGIDMap);

            // The descriptor comes from the descendant's info, not from the outer Type0 font's
            // info.
            descFont.SetFontDescriptor(CreateAndPopulateFontDescriptor(fontInfo.descendantFont));
        }

        /// <summary>
        /// Picks the model element type by exact, case-sensitive match on the subtype string. Any
        /// other subtype, including null, gets a plain Font element with only the common properties
        /// below. The subtype-specific setup runs before the common setters because the stream
        /// encoding case reads the Type0 encoding stream set in the first branch.
        /// </summary>
        private IFont CreateFont(InternalModelUtil.FontInfo fontInfo)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelBuilder", "CreateFont", "Begin");

            IFont font;
            if (fontInfo.fontSubtype == "Type0")
            {
                font = (IType0Font) this.model.Create(ElementType.Type0Font, true);
                var t0font = font as IType0Font;

                // The encoding registry, ordering, supplement and stream are set only when an
                // encoding dictionary exists. The flag itself is always recorded below.
                if (fontInfo.hasEncodingDictionary)
                {
                    t0font.SetEncodingRegistry(fontInfo.encRegistry);
                    t0font.SetEncodingOrdering(fontInfo.encOrdering);
                    t0font.SetEncodingSupplement(fontInfo.encSupplement);
                    t0font.SetEncodingStream(fontInfo.encodingStream);
                }

                t0font.SetBaseFont(fontInfo.baseFont);
                t0font.SetHasEncodingDictionary(fontInfo.hasEncodingDictionary);
                t0font.SetRegistry(fontInfo.registry);
                t0font.SetOrdering(fontInfo.ordering);
                t0font.SetSupplement(fontInfo.supplement);
                t0font.SetDescendantCIDFontSubtype(fontInfo.descendentFontSubtype);
                // The descendant element is always created and attached. When the info has no
                // descendant font, it stays unpopulated instead of being omitted.
                var descFont = (IDescendantCIDFont) this.model.Create(ElementType.DescendantFont, true);
                if (fontInfo.descendantFont != null)
                    PopulateCIDFont(descFont, fontInfo);
                t0font.SetDescendantCIDFont(descFont);
            }
            else if (fontInfo.fontSubtype == "Type1")
            {
                font = (IFont) this.model.Create(ElementType.Type1Font, true);
                var t1font = font as IType1Font;
                t1font.SetBaseFont(fontInfo.baseFont);
                PopulateSimpleFont(t1font, fontInfo);
            }
            else if (fontInfo.fontSubtype == "TrueType")
            {
                font = (IFont) this.model.Create(ElementType.TrueTypeFont, true);
                var ttfont = font as ITrueTypeFont;
                ttfont.SetBaseFont(fontInfo.baseFont);
                PopulateSimpleFont(ttfont, fontInfo);
            }
            else if (fontInfo.fontSubtype == "Type3")
            {
                font = (IFont) this.model.Create(ElementType.Type3Font, true);
                var t3font = font as IType3Font;
                // For Type3, the widths and descriptor are set through the simple-font path before
                // the glyph procedures, bounding box, matrix and resources specific to Type3.
                PopulateSimpleFont(t3font, fontInfo);
                t3font.SetCharProcs(fontInfo.charProcs);
                t3font.SetFontBBox(fontInfo.fontBBox);
                t3font.SetFontMatrix(fontInfo.fontMatrix);
                t3font.SetResources(fontInfo.resources);
            }
            else
                font = (IFont) this.model.Create(ElementType.Font, true);
            

            font.SetName(fontInfo.fontName);
            font.SetEncoding(fontInfo.fontEncoding);

            font.SetItalic(fontInfo.italic);
            font.SetBold(fontInfo.bold);
            font.SetSize(fontInfo.fontSize);
            font.SetTextMatrixSize(fontInfo.textFontSize);
            font.SetSizeAsFloat(fontInfo.fontSizeAsFloat);
            font.SetTextMatrixSizeAsFloat(fontInfo.textFontSizeAsFloat);
            // The effective size is the product of the font size and the text matrix size. For
            // example, a font size of 2 with a text matrix size of 6 gives a scaled size of 12.
            font.SetScaledFontSize(fontInfo.fontSizeAsFloat * fontInfo.textFontSizeAsFloat);
            font.SetColor(fontInfo.fontColor);
            font.SetAllCaps(fontInfo.allCaps);
            font.SetSmallCaps(fontInfo.smallCaps);

            font.SetEmbedded(fontInfo.isEmbedded);

            font.SetFontSubtype(fontInfo.fontSubtype);
            font.SetSymbolic(fontInfo.isSymbolic);

            font.SetToUnicode(fontInfo.toUnicode);

            font.SetEncodingEntryType(fontInfo.encodingEntryType);
            IEncoding encoding = null;
            // Only "name", "dictionary" and "stream" build an encoding element. Any other value
            // leaves the encoding null, so no encoding entry is set, although the raw entry type
            // is still recorded above.
            switch (fontInfo.encodingEntryType)
            {
                case "name":
                    encoding = (INameEncoding) this.model.Create(ElementType.NameEncoding, true);
                    ((INameEncoding) encoding).SetEncodingName(fontInfo.fontEncoding);
                    break;
                case "dictionary":
                    encoding = (IDictionaryEncoding) this.model.Create(ElementType.DictionaryEncoding, true);
                    ((IDictionaryEncoding) encoding).SetBaseEncoding(fontInfo.baseEncoding);
                    ((IDictionaryEncoding) encoding).SetDifferences(fontInfo.differences);
                    break;
                case "stream":
                    encoding = (IStreamEncoding) this.model.Create(ElementType.StreamEncoding, true);
                    // The stream text comes from the Type0 font's encoding stream, which was set
                    // only when it had an encoding dictionary. Stream encodings on other subtypes
                    // get no stream string, only the WMode and the used CMap.
                    if (font is IType0Font)
                        ((IStreamEncoding) encoding).SetStreamString(((IType0Font) font).GetEncodingStream());

                    ((IStreamEncoding) encoding).SetDictionaryWMode(fontInfo.dictWMode);
                    ((IStreamEncoding) encoding).SetUseCMap(fontInfo.useCMap);
                    break;
            }

            if (encoding != null)
            {
                font.SetEncodingEntry(encoding);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelBuilder", "CreateFont", "Finish");

            return font;
        }

        /// <summary>
        /// Holds one identity-level FontInfo and every font instance built from it. The instances
        /// differ only in size, color, bold and italic.
        /// </summary>
        private class FontEntry
        {
            internal readonly InternalModelUtil.FontInfo fontInfo;
            internal readonly List<IFont> fontInstances = new List<IFont>();

            internal FontEntry(InternalModelUtil.FontInfo fontInfo)
            {
                this.fontInfo = fontInfo;
            }
        }
    }
}
