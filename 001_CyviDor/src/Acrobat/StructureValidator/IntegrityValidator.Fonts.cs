/*
 * Checks and repairs PDF font dictionaries and structure-tree name trees in place, writing every
 * fix straight into the Cos objects through the CosLayer and PDLayer calls. For one font,
 * ValidateAndFixFontObject is the entry point: it checks Subtype, corrects a TrueType Encoding,
 * removes a mistyped ToUnicode entry, then for a Type0 font aligns the descendant's CIDSystemInfo
 * with the Encoding CMap and normalises the descendant's CIDToGIDMap. The name-tree helpers share
 * instance state: the two enumeration callbacks set _lastEntryInParentTree, _bInvalidParentTree
 * and _bInvalidIDTree. UpdateParentTreeNextKey writes _lastEntryInParentTree, so it reflects the
 * data only after the parent-tree enumeration has filled that field.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
        #region Private Functions
        /// <summary>
        /// Returns a usable name tree stored under treeName in the structure tree root, rebuilding
        /// it if needed, or CosNull if no valid tree can be made. Callers must test for CosNull
        /// before using the result.
        /// </summary>
        private OPAQUE_64_BITS EnsureNameTreeExists(UInt16 treeName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNameTreeExists", "Begin");

            // A missing key comes back as a null object, which fails the dictionary test below the
            // same way a wrong-typed entry does.
            var idTree = CosLayer.CosDictGet(_pdsStructTreeRoot, treeName);
            if (CosLayer.CosObjGetType(idTree) != (int)eCosType.CosDict)
            {
                // try to create an IDTree
                CosLayer.CosDictRemove(_pdsStructTreeRoot, treeName);
                // The stale document-level tree is dropped as well as the root entry, so
                // PDDocCreateNameTree starts from nothing rather than returning the broken object.
                PDLayer.PDDocRemoveNameTree(_pdDoc, treeName);
                Log("Invalid IDTree, creating a new one", "Debug", "Low");
                // The new tree is checked again because creation can itself fail and yield a
                // non-dictionary.
                idTree = PDLayer.PDDocCreateNameTree(_pdDoc, treeName);
                if (CosLayer.CosObjGetType(idTree) != (int)eCosType.CosDict)
                {
                    Log("Failed to create a new IDTree. Bailing out.", "Exception", "High");
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNameTreeExists", "Finish");
                    return CosNull;
                }
            }

            // A dictionary can still be a malformed name tree, so the structural check runs even
            // on a tree that was just created above.
            if (PDLayer.PDNameTreeIsValid(idTree) != 1)
            {
                Log("IDTree is not valid, creating a new one.", "Debug", "Low");
                // need to create a new tree
                PDLayer.PDDocRemoveNameTree(_pdDoc, treeName);
                idTree = PDLayer.PDDocCreateNameTree(_pdDoc, treeName);
                // Both a null result and a tree that still fails validation count as failure here.
                if ((CosLayer.CosObjEqual(idTree, CosNull) == 1) || (PDLayer.PDNameTreeIsValid(idTree) != 1))
                {
                    Log("Failed to create a new IDTree. Bailing out.", "Exception", "High");
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNameTreeExists", "Finish");
                    return CosNull;
                }
            }
            // update the structure tree root dictionary with the tree
            CosLayer.CosDictPut(_pdsStructTreeRoot, treeName, idTree);

            // Reaching this point means idTree was stored back under treeName in the root
            // dictionary, so the root always names the tree that is returned.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNameTreeExists", "Finish");
            return idTree;
        }

        /// <summary>
        /// Writes the next free parent-tree key into the structure tree root, one past the highest
        /// integer key seen so far.
        /// </summary>
        private void UpdateParentTreeNextKey()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "UpdateParentTreeNextKey", "Begin");

            // For example, if the largest key found was 7, the stored value is 8. After an invalid
            // tree the field is -1, so 0 is written.
            CosLayer.CosDictPut(_pdsStructTreeRoot, ParentTreeNextKey, CosLayer.CosNewInteger(_cosDoc, 0, _lastEntryInParentTree + 1));

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "UpdateParentTreeNextKey", "Finish");
        }

        /// <summary>
        /// Called once per entry while a parent tree is enumerated. It keeps the running maximum
        /// integer key and flags the tree as invalid when a value has the wrong type. clientData is
        /// not read.
        /// </summary>
        private UInt16 CosObjEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjEnumProcCallback", "Begin");

            try
            {
                // if key is an integer then update count it
                if (CosLayer.CosObjGetType(keyObj) == (int)eCosType.CosInteger)
                {
                    // Entries whose key is not an integer are not counted and do not fail on their
                    // own.
                    Int32 k = CosLayer.CosIntegerValue(keyObj);
                    // Keys can arrive in any order, so only a larger key replaces the stored
                    // maximum. Keys 3, 9 and 5 leave it at 9.
                    if (_lastEntryInParentTree < k)
                        _lastEntryInParentTree = k;

                }

                // if value is not an array or a dictionary it is invalid
                var type = CosLayer.CosObjGetType(value);
                // The key is counted before the value is checked, but a bad value resets the
                // maximum below, so the counted key has no lasting effect.
                if (type != (int)eCosType.CosArray && type != (int)eCosType.CosDict)
                {
                    _bInvalidParentTree = true;
                    // -1 marks the maximum as meaningless, which makes UpdateParentTreeNextKey
                    // write 0.
                    _lastEntryInParentTree = -1;

                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjEnumProcCallback", "Finish");
                    // Returning 0 rather than 1 reports this entry as bad to the enumerating call.
                    return 0;
                }

                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjEnumProcCallback", "Finish");
                return 1;
            }
            catch
            {
                // An exception from any Cos call is handled the same way as an invalid value, so
                // it does not escape the native enumeration.
                _bInvalidParentTree = true;
                _lastEntryInParentTree = -1;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjEnumProcCallback", "Finish");
                return 0;
            }
        }

        /// <summary>
        /// Checks one ID tree entry: the key must be a Cos string and the value a dictionary. Any
        /// other combination, or an exception, sets _bInvalidIDTree and returns 0. Unlike the
        /// parent-tree callback, it tracks no maximum.
        /// </summary>
        private UInt16 CosObjNameEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjNameEnumProcCallback", "Begin");
            try
            {
                // if key is not a string 
                if (CosLayer.CosObjGetType(keyObj) != (int)eCosType.CosString)
                {
                    // Once set, the flag is never cleared in this callback, so a single bad entry
                    // marks the whole tree as invalid.
                    _bInvalidIDTree = true;
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjNameEnumProcCallback", "Finish");
                    return 0;
                }

                // if value is not a Dictionary
                var type = CosLayer.CosObjGetType(value);
                if (type != (int)eCosType.CosDict)
                {
                    _bInvalidIDTree = true;
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjNameEnumProcCallback", "Finish");
                    return 0;
                }

                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjNameEnumProcCallback", "Finish");
                return 1;
            }
            catch
            {
                _bInvalidIDTree = true;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjNameEnumProcCallback", "Finish");
                return 0;
            }
        }
        #endregion
        #region Private Functions For Fonts
        /// <summary>
        /// For a Type0 font with an Encoding CMap stream, copies the Encoding's Registry and
        /// Ordering into the first descendant's CIDSystemInfo wherever they differ. It returns
        /// false only when the DescendantFonts array, its first entry or CIDSystemInfo has the
        /// wrong type.
        /// </summary>
        private bool ValidateAndFixEncodingEntry(OPAQUE_64_BITS cosFont)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixEncodingEntry", "Begin");
            var pdFont = PDLayer.PDFontFromCosObj(cosFont);
            var fontinfo = new InternalModelUtil.FontInfo();
            fontinfo.fontName = InternalModelUtil.GetString(pdFont, new InternalModelUtil.GetSizedStringDelegate<IntPtr>(PDLayer.PDFontGetName));

            // fontinfo now holds both sides of the comparison below: registry and ordering for the
            // descendant font, and encRegistry and encOrdering for the Encoding dictionary.
            fontinfo = InternalModelUtil.GetType0Properties(pdFont, fontinfo, true);

            if (fontinfo.hasEncodingDictionary)
            {
                OPAQUE_64_BITS cosEncoding = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("Encoding"));

                // A named Encoding such as Identity-H has no Registry or Ordering to compare, so
                // only a stream-valued Encoding is checked.
                if (CosLayer.CosObjGetType(cosEncoding) == (int)eCosType.CosStream)
                {
                    OPAQUE_64_BITS cosDescendantFonts = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("DescendantFonts"));

                    if (CosLayer.CosObjGetType(cosDescendantFonts) != (int)eCosType.CosArray)
                    {
                        Log("Invalid DescendantFonts entry for a Type0 Font; value not an Array.", "Error", "High");
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixEncodingEntry", "Finish");
                        return false;
                    }

                    // A Type0 font has a single descendant in the PDF format, so only index 0 is
                    // examined.
                    OPAQUE_64_BITS cosDescendant = CosLayer.CosArrayGet(cosDescendantFonts, 0);
                    if (CosLayer.CosObjGetType(cosDescendant) != (int)eCosType.CosDict)
                    {
                        Log("Invalid DescendantFont entry as the first item in the DescendantFonts array; value not a Dictionary.", "Error", "High");
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixEncodingEntry", "Finish");
                        return false;
                    }

                    OPAQUE_64_BITS cosCIDSystemInfo = CosLayer.CosDictGet(cosDescendant, ASLayer.ASAtomFromString("CIDSystemInfo"));
                    if (CosLayer.CosObjGetType(cosCIDSystemInfo) != (int)eCosType.CosDict)
                    {
                        Log("Invalid CIDSystemInfo entry for a Type0 Font; value not a Dictionary.", "Error", "High");
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixEncodingEntry", "Finish");
                        return false;
                    }

                    // A blank Encoding value never overwrites the descendant. If the Encoding says
                    // "Adobe" and the descendant says something else, the descendant's Registry
                    // becomes "Adobe".
                    if (!string.IsNullOrWhiteSpace(fontinfo.encRegistry) &&
                        fontinfo.encRegistry != fontinfo.registry)
                    {
                        int len = 0;
                        string msg = "In Font " + fontinfo.fontName + " CIDSystemInformation value for Registry is "
                            + fontinfo.registry + " in DescendantFont while it is " + fontinfo.encRegistry +
                            " in the Encoding dictionary. Setting the value in DescendantFont to " + fontinfo.encRegistry;
                        Log(msg, "Error", "Low");
                        // len receives the buffer length used by CosNewString. The buffer is
                        // released with ASfree once the string has been put.
                        IntPtr pdtextBuffer = InternalModelUtil.GetPDTextBuffer(fontinfo.encRegistry, ref len);
                        CosLayer.CosDictPut(cosCIDSystemInfo, ASLayer.ASAtomFromString("Registry"), CosLayer.CosNewString(_cosDoc, 0, pdtextBuffer, len));
                        ASLayer.ASfree(pdtextBuffer);
                    }

                    // Works the same way as the Registry case above, but on Ordering. Each key is
                    // handled on its own, so one can change while the other stays as it is.
                    if (!string.IsNullOrWhiteSpace(fontinfo.encOrdering) &&
                        fontinfo.encOrdering != fontinfo.ordering)
                    {
                        int len = 0;
                        string msg = "In Font " + fontinfo.fontName + " CIDSystemInformation value for Ordering is "
                            + fontinfo.ordering + " in DescendantFont while it is " + fontinfo.encOrdering + " in the Encoding dictionary. " +
                            "Setting the value in DescendantFont to " + fontinfo.encOrdering;
                        Log(msg, "Error", "Low");
                        IntPtr pdtextBuffer = InternalModelUtil.GetPDTextBuffer(fontinfo.encOrdering, ref len);
                        CosLayer.CosDictPut(cosCIDSystemInfo, ASLayer.ASAtomFromString("Ordering"), CosLayer.CosNewString(_cosDoc, 0, pdtextBuffer, len));
                        ASLayer.ASfree(pdtextBuffer);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixEncodingEntry", "Finish");
            return true;
        }

        /// <summary>
        /// Method will check if toUnicode mapping exists.
        /// For non-embedded fonts, status of symbolic non-symbolic is determined by the Encoding entry.
        /// For TrueType fonts, if the embedded status and Encoding key match we are good. 
        /// Otherwise, it's an issue. If it's Symbolic, the entry should be removed.
        /// </summary>       
        private bool ValidateAndFixToUnicodeEntry(OPAQUE_64_BITS cosFont, string subType)
        {
            // Every path returns true. The checks only repair entries or leave the font unchanged.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixToUnicodeEntry", "Begin");

            bool bSymbolic = false;
            bool bNonEmbedded = false;

            // Only TrueType fonts are classified. For other subtypes both flags stay false, so the
            // symbolic branch and the early non-embedded exit below are both skipped.
            if (subType == "TrueType")
            {
                var font = PDLayer.PDFontFromCosObj(cosFont);
                PDFontMetrics metrics = new PDFontMetrics();
                PDLayer.PDFontGetMetrics(font, ref metrics, (UInt32)Marshal.SizeOf(typeof(PDFontMetrics)));

                // A TrueType font without the PD_PI flag takes the non-embedded path, and one with
                // the flag takes the symbolic path. No other test sets these flags.
                if ((metrics.flags & Sdk.Util.FontFlags.PD_PI) != Sdk.Util.FontFlags.PD_PI)
                    bNonEmbedded = true;
                else
                    bSymbolic = true;
            }

            OPAQUE_64_BITS cosEncoding = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("Encoding"));

            // A symbolic font keeps no Encoding entry. Resetting cosEncoding keeps the later name
            // test from reading the removed object.
            if (bSymbolic)
            {
                if (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosNull)
                {
                    Log("Removing Encoding entry in Symbolic TrueType font", "Error", "Low");
                    CosLayer.CosDictRemove(cosFont, ASLayer.ASAtomFromString("Encoding"));
                    cosEncoding = CosNull;
                }
            }
            else
            {
                // Name, stream and dictionary are the only Encoding types accepted. A missing
                // entry, which reads as null, fails this test too.
                if ((CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosName) &&
                    (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosStream) &&
                    (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosDict))
                {
                    // Only TrueType fonts get a WinAnsiEncoding fallback. Other subtypes with a
                    // bad Encoding fall through unchanged.
                    if (subType == "TrueType")
                    {
                        Log("Invalid Encoding value in Font, setting the Encoding to WinAnsiEncoding", "Error", "Low");
                        CosLayer.CosDictPut(cosFont, ASLayer.ASAtomFromString("Encoding"),
                            CosLayer.CosNewName(_cosDoc, 0, ASLayer.ASAtomFromString("WinAnsiEncoding")));
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixToUnicodeEntry", "Finish");
                        return true;
                    }
                }
            }

            // nothing else to be done, toUnicode mapping not required
            if (bNonEmbedded)
            {
                // This is the TrueType path without the PD_PI flag, where the Encoding is fixed
                // and nothing more is checked.
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixToUnicodeEntry", "Finish");
                return true;
            }

            // The three standard names are recognised here, but every other Encoding reaches the
            // same true result at the end.
            if (CosLayer.CosObjGetType(cosEncoding) == (int)eCosType.CosName)
            {
                UInt16 encoding = CosLayer.CosNameValue(cosEncoding);
                if (encoding == ASLayer.ASAtomFromString("MacRomanEncoding") ||
                    encoding == ASLayer.ASAtomFromString("MacExpertEncoding") ||
                    encoding == ASLayer.ASAtomFromString("WinAnsiEncoding"))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixToUnicodeEntry", "Finish");
                    return true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixToUnicodeEntry", "Finish");
            return true;
        }

        /// <summary>
        /// Returns false only when the descendant's Subtype is not a name. Descendants other than
        /// CIDFontType2 pass unchanged.
        /// </summary>
        private bool ValidateAndFixDescendantFontObject(OPAQUE_64_BITS desFont)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDescendantFontObject", "Begin");
            OPAQUE_64_BITS cosSubtype = CosLayer.CosDictGet(desFont, ASLayer.ASAtomFromString("Subtype"));
            if (CosLayer.CosObjGetType(cosSubtype) != (int)eCosType.CosName)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDescendantFontObject", "Finish");
                return false;
            }

            // CIDToGIDMap is checked only for CIDFontType2 descendants. A CIDFontType0 descendant
            // returns true here without further checks.
            if (CosLayer.CosNameValue(cosSubtype) != ASLayer.ASAtomFromString("CIDFontType2"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDescendantFontObject", "Finish");
                return true;
            }

            OPAQUE_64_BITS cosCIDToGIDMap = CosLayer.CosDictGet(desFont, ASLayer.ASAtomFromString("CIDToGIDMap"));

            bool bModify = false;
            // A missing entry reads as null and so falls into this case as well.
            if ((CosLayer.CosObjGetType(cosCIDToGIDMap) != (int)eCosType.CosName) &&
                (CosLayer.CosObjGetType(cosCIDToGIDMap) != (int)eCosType.CosStream))
            {
                bModify = true;
                // neither a name nor a stream - set identity
            }

            // A named map is accepted only when it is Identity. For example, a map named /Foo is
            // replaced with /Identity, while a stream map is kept as it is.
            if (CosLayer.CosObjGetType(cosCIDToGIDMap) == (int)eCosType.CosName)
            {
                if (CosLayer.CosNameValue(cosCIDToGIDMap) != ASLayer.ASAtomFromString("Identity"))
                    bModify = true;
            }

            // The log message and the repair are the same for all three cases: a missing map, a
            // wrongly typed map and a map with a wrong name.
            if (bModify)
            {
                Log("Entry in CIDToGIDMap is NULL or invalid, setting value to Identity.", "Error", "Low");
                // invalid entry
                CosLayer.CosDictPut(desFont, ASLayer.ASAtomFromString("CIDToGIDMap"), CosLayer.CosNewName(_cosDoc, 0, ASLayer.ASAtomFromString("Identity")));
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDescendantFontObject", "Finish");
            return true;
        }


        /// <summary>
        /// Method will update an Encoding entry for a TrueType font
        /// </summary> 
        private bool ValidateAndFixTrueTypeEncoding(OPAQUE_64_BITS cosFont)
        {
            // Unlike ValidateAndFixToUnicodeEntry, this check sets only bSymbolic. A font without
            // PD_PI goes to the Encoding repair branch.
            bool bSymbolic = false;
            var font = PDLayer.PDFontFromCosObj(cosFont);
            PDFontMetrics metrics = new PDFontMetrics();
            PDLayer.PDFontGetMetrics(font, ref metrics, (UInt32)Marshal.SizeOf(typeof(PDFontMetrics)));

            // The flag comes from the metrics the SDK reports for the font object, not from the
            // font's Flags entry read directly.
            if ((metrics.flags & Sdk.Util.FontFlags.PD_PI) == Sdk.Util.FontFlags.PD_PI)
                bSymbolic = true;

            OPAQUE_64_BITS cosEncoding = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("Encoding"));
            if (bSymbolic)
            {
                // A symbolic font with no Encoding falls through to the final return unchanged.
                if (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosNull)
                {
                    Log("Removing Encoding entry in Symbolic TrueType font", "Error", "Low");
                    CosLayer.CosDictRemove(cosFont, ASLayer.ASAtomFromString("Encoding"));
                    cosEncoding = CosNull;
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixTrueTypeEncoding", "Finish");
                    return true;
                }
            }
            else
            {
                // A missing or wrongly typed Encoding is replaced with /WinAnsiEncoding. A name or
                // stream Encoding is left alone, and a dictionary goes on to the BaseEncoding
                // check.
                if ((CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosName) &&
                    (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosStream) &&
                    (CosLayer.CosObjGetType(cosEncoding) != (int)eCosType.CosDict))
                {
                    Log("Invalid Encoding value in Font, setting the Encoding to WinAnsiEncoding", "Error", "Low");
                    // Removing the entry before the put leaves only the new name value in the
                    // dictionary.
                    CosLayer.CosDictRemove(cosFont, ASLayer.ASAtomFromString("Encoding"));
                    CosLayer.CosDictPut(cosFont, ASLayer.ASAtomFromString("Encoding"), CosLayer.CosNewName(_cosDoc, 0, ASLayer.ASAtomFromString("WinAnsiEncoding")));
                    return true;
                }
                else if (CosLayer.CosObjGetType(cosEncoding) == (int)eCosType.CosDict)
                {
                    // Only a dictionary Encoding can carry BaseEncoding. Its Differences array and
                    // any other keys are left as they are.
                    OPAQUE_64_BITS cosBaseEncoding = CosLayer.CosDictGet(cosEncoding, ASLayer.ASAtomFromString("BaseEncoding"));
                    // A missing BaseEncoding reads as null and is treated like a wrongly typed
                    // one, so a BaseEncoding is always added.
                    if (CosLayer.CosObjGetType(cosBaseEncoding) != (int)eCosType.CosName)
                    {
                        CosLayer.CosDictRemove(cosEncoding, ASLayer.ASAtomFromString("BaseEncoding"));
                        CosLayer.CosDictPut(cosEncoding, ASLayer.ASAtomFromString("BaseEncoding"),
                            CosLayer.CosNewName(_cosDoc, 0, ASLayer.ASAtomFromString("WinAnsiEncoding")));
                        Log("Invalid BaseEncoding value in Font, setting the Encoding to WinAnsiEncoding", "Error", "Low");
                    }
                    else
                    {
                        UInt16 nameAtom = CosLayer.CosNameValue(cosBaseEncoding);
                        string val = InternalModelUtil.GetString(nameAtom);
                        // For example, /StandardEncoding is not one of the three accepted names,
                        // so it is replaced with /WinAnsiEncoding.
                        if (val != "WinAnsiEncoding" && val != "MacRomanEncoding" && val != "MacExpertEncoding")
                        {
                            CosLayer.CosDictRemove(cosEncoding, ASLayer.ASAtomFromString("BaseEncoding"));
                            CosLayer.CosDictPut(cosEncoding, ASLayer.ASAtomFromString("BaseEncoding"),
                                CosLayer.CosNewName(_cosDoc, 0, ASLayer.ASAtomFromString("WinAnsiEncoding")));
                            Log("Invalid BaseEncoding value in Font, setting the Encoding to WinAnsiEncoding", "Error", "Low");
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixTrueTypeEncoding", "Finish");
            return true;
        }

        /// <summary>
        /// Method to validate a font object.
        /// 
        /// </summary>
        /// <param name="cosFont">CosObj sent in by Acrobat</param>
        /// <returns> true if successful else false</returns>
        private bool ValidateAndFixFontObject(OPAQUE_64_BITS cosFont)
        {
            // Subtype decides the steps that follow. TrueType fonts get an Encoding repair, every
            // font gets the ToUnicode check, and only Type0 fonts continue to the CID checks.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Begin");
            OPAQUE_64_BITS cosSubtype = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("Subtype"));
            // Without a name Subtype the font cannot be classified, so no repair is tried.
            if (CosLayer.CosObjGetType(cosSubtype) != (int)eCosType.CosName)
            {
                Log("The Subtype entry in the font is invalid, font corrupt beyond repair", "Error", "Fatal");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
                return false;
            }

            UInt16 type = CosLayer.CosNameValue(cosSubtype);
            // This runs before the ToUnicode check so that ValidateAndFixToUnicodeEntry sees the
            // corrected Encoding. Its result is not tested.
            if (type == ASLayer.ASAtomFromString("TrueType"))
                ValidateAndFixTrueTypeEncoding(cosFont);
            // ValidateAndFixToUnicodeEntry compares subtype against "TrueType" as a string, so the
            // atom is turned into text here.
            string subtype = InternalModelUtil.GetString(type);
            // check if toUnicode mapping exists
            OPAQUE_64_BITS cosToUnicode = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("ToUnicode"));
            // A ToUnicode stream is accepted without further checks. Only a missing or wrongly
            // typed entry leads to the Encoding checks.
            if (CosLayer.CosObjGetType(cosToUnicode) != (int)eCosType.CosStream)
            {
                // A missing entry reads as null and has nothing to remove. Any other non-stream
                // value is removed before the follow-up checks.
                if (CosLayer.CosObjGetType(cosToUnicode) != (int)eCosType.CosNull)
                {
                    Log("Invalid toUnicode object removing entry", "Error", "High");
                    CosLayer.CosDictRemove(cosFont, ASLayer.ASAtomFromString("ToUnicode"));
                }

                if (!ValidateAndFixToUnicodeEntry(cosFont, subtype))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
                    return false;
                }
            }

            // TrueType, Type1 and other simple fonts are finished at this point.
            if (type != ASLayer.ASAtomFromString("Type0"))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
                return true;
            }

            // The CIDSystemInfo values are brought into line with the Encoding before the
            // descendant's CIDToGIDMap is checked.
            ValidateAndFixEncodingEntry(cosFont);

            OPAQUE_64_BITS cosDescendantFonts = CosLayer.CosDictGet(cosFont, ASLayer.ASAtomFromString("DescendantFonts"));
            if (CosLayer.CosObjGetType(cosDescendantFonts) != (int)eCosType.CosArray)
            {
                Log("Invalid DescendantFonts object", "Error", "Fatal");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
                return false;
            }

            // As in ValidateAndFixEncodingEntry, only the first descendant is checked. An empty
            // array yields a non-dictionary and fails this test.
            OPAQUE_64_BITS cosDesFont = CosLayer.CosArrayGet(cosDescendantFonts, 0);
            if (CosLayer.CosObjGetType(cosDesFont) != (int)eCosType.CosDict)
            {
                Log("Invalid DescendantFonts object", "Error", "Fatal");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
                return false;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixFontObject", "Finish");
            // For a Type0 font that passes the checks above, the overall result is the descendant
            // check's result.
            return ValidateAndFixDescendantFontObject(cosDesFont);
        }
        #endregion Private Functions for Fonts
    }
}
