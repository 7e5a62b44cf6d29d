using System.Security.Policy;
using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Enums;
using RGiesecke.DllExport;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Eventing;

namespace CyviDor.Acrobat.Sdk.Enums
{
    /// <summary>
    /// Underlying type is uint so the value keeps the same width as the native parameter it is
    /// passed to. Each member is a distinct bit, so members can be OR-ed together.
    /// </summary>
    public enum ePDPageDrawFlags : uint
    {
        kPDPageDoLazyErase = 0x0000001,
        kPDPageForceGDIPort = 0x0000002,
        kPDPageIsPrintPreviewing = 0x0000004,
        kPDPageIgnoreIsolatedAndKnockoutTransparencyGroup = 0x0000008,
        kPDPageUseAnnotFaces = 0x0000010,
        kPDPageIsPrinting = 0x0000020,
        kPDPageDisplayOverPrintPreview = 0x0000040,
        kPDPageUsePreciseColorConv = 0x0000080,
        kPDPageUseTrapAnnots = 0x0000100,
        kPDPageDirectlyImposed = 0x0000200,
        kPDPageIsPSPrinting = 0x0000400,
        kPDPageEmitPageGroup = 0x0000800,
        kPDPageUsePrinterMarkAnnots = 0x0001000,
        kPDPagePassOPItoAGMPort = 0x0002000,    /* Pass overprint ink info to AGMPort */
        kPDPagePassMetadatatoAGMPort = 0x0004000,   /* Pass any document-level metadata to AGMPort */
        kPDPagePassOCtoAGMPort = 0x0008000,
        kPDPageUseSignatureAnnotsOnly = 0x0010000,
        kPDPageDoNotDownloadFonts = 0x0020000,
        kPDPageWritingToEMF = 0x0040000,
        kPDPageDoNotSubstituteWorkingSpaces = 0x0080000,  /* PSEmitter client needs its original colorspace even if it has a working space associated with it (Gray/RGB/CMYK) */
        kPDPageSwapComponents = 0x0100000,  /* If an edited color is a DeviceN and doesn't have enough components to be converted with the printer's DeviceN color model, swap in RGB values for only the first three components. */
        kPDPageSuppressRasterAlpha = 0x0200000,     /* PDFL will draw on an opaque background if necessary when emitting any buffers with an opacity channel */
        kPDPageWorkingSpacesOnlyForChange = 0x0400000,  /* Convert color trap annot colors to the working spaces only if their color is being changed. */
        kPDPageUseStampAnnotsOnly = 0x0800000,      /* Only draw stamp annots */
        kPDPageNoDither = 0x1000000,                /* Instructs the Core engines to no longer use dither when drawing to a device. */
    }

    /// <summary>
    /// Each member is a distinct bit; kPDPageDrawSmoothText | kPDPageDrawSmoothLineArt gives 3, which
    /// equals no single member.
    /// </summary>
    public enum ePDPageDrawSmoothFlags : uint
    {
        kPDPageDrawSmoothText = 0x001,
        kPDPageDrawSmoothLineArt = 0x002,
        kPDPageDrawSmoothImage = 0x004,
        kPDPageDrawSmoothBicubicImage = 0x008
    }

    /// <summary>
    /// Values come from declaration order starting at 0, so inserting or reordering members changes
    /// what the native side receives.
    /// </summary>
    public enum ePDPageMode : short
    {
        PDDontCare,
        PDUseNone,
        PDUseThumbs,
        PDUseBookmarks,
        PDFullScreen,
        PDContents,
        PDUseOC,
        PDUseAttachments
    }

    /// <summary>
    /// Each member is a distinct bit, so painting and clipping can be combined, e.g. pdPathStroke |
    /// pdPathFill = 6.
    /// </summary>
    public enum ePDPathPaintOp : short
    {
        pdPathNoPaint = 0,
        pdPathOpClose = 1,
        pdPathStroke = 2,
        pdPathFill = 4,
        pdPathEOFill = 8,
        pdPathClip = 0x10,
        pdPathEOClip = 0x20
    }

    /// <summary>
    /// Sequential codes with one operation per segment; they are not meant to be combined.
    /// </summary>
    public enum ePDPathSegmentOp : short
    {
        pdSegMoveTo = 0,
        pdSegLineTo = 1,
        pdSegCurveTo = 2,
        pdSegVCurveTo = 3,
        pdSegYCurveTo = 4,
        pdSegRect = 5,
        pdSegClosePath = 6
    }

    public enum ePDPermReqObj : uint
    {
        PDPermReqObjDoc = 0x001,
        PDPermReqObjPage = 0x002,
        PDPermReqObjLink = 0x003,
        PDPermReqObjBookmark = 0x004,
        PDPermReqObjThumbnail = 0x005,
        PDPermReqObjAnnot = 0x006,
        PDPermReqObjForm = 0x007,
        PDPermReqObjSignature = 0x008,
        /// <summary>
        /// PDPermReqObjLast marks the end of the range; valid objects are below it.
        /// </summary>
        PDPermReqObjLast = 0x009
    }

    public enum ePDPermReqOpr : uint
    {
        PDPermReqOprAll = 0x001,
        PDPermReqOprCreate = 0x002,
        PDPermReqOprDelete = 0x003,
        PDPermReqOprModify = 0x004,
        PDPermReqOprCopy = 0x005,
        PDPermReqOprAccessible = 0x006,
        PDPermReqOprSelect = 0x007,
        PDPermReqOprOpen = 0x008,
        PDPermReqOprSecure = 0x009,
        PDPermReqOprPrintHigh = 0x00A,
        PDPermReqOprPrintLow = 0x00B,
        PDPermReqOprFillIn = 0x00C,
        PDPermReqOprRotate = 0x00D,
        PDPermReqOprCrop = 0x00E,
        PDPermReqOprSummarize = 0x00F,
        PDPermReqOprInsert = 0x010,
        PDPermReqOprReplace = 0x011,
        PDPermReqOprReorder = 0x012,
        PDPermReqOprFullSave = 0x013,
        PDPermReqOprImport = 0x014,
        PDPermReqOprExport = 0x015,
        PDPermReqOprAny = 0x016,
        PDPermReqOprUnknownOpr = 0x017,
        PDPermReqOprSubmitStandalone = 0x018,
        PDPermReqOprSpawnTemplate = 0x019,
        /// <summary>
        /// PDPermReqOprLast marks the end of the range, not a requestable operation.
        /// </summary>
        PDPermReqOprLast = 0x01A
    }

    /// <summary>
    /// Granted is 0 and Denied is -1, so checking for a nonzero result does not mean denied.
    /// Positive values report unknown input, an operation that does not apply, or a pending answer.
    /// </summary>
    public enum ePDPermReqStatus : short
    {
        PDPermReqDenied = -1,
        PDPermReqGranted = 0,
        PDPermReqUnknownObject = 1,
        PDPermReqUnknownOperation = 2,
        PDPermReqOperationNA = 3,
        PDPermReqPending = 4
    }

    public enum ePDPrintWhat : short
    {
        PDPrintWhat_DOCUMENT = 0,
        PDPrintWhat_DOCUMENT_AND_COMMENTS = 1,
        PDPrintWhat_FORM_FIELDS_ONLY = 2,
        /// <summary>
        /// PDPrintWhat_COUNT is the number of real choices (0 to 2), not a choice itself.
        /// </summary>
        PDPrintWhat_COUNT = 3,
        /// <summary>
        /// Shares the value 0 with PDPrintWhat_DOCUMENT, so Enum.ToString and switch labels cannot
        /// tell the two apart.
        /// </summary>
        PDPrintWhat_MIN = 0
    }

    public enum ePDRotate : short
    {
        /// <summary>
        /// Values are degrees, so they can be used directly in arithmetic, e.g. (pdRotate270 + 90)
        /// % 360 = 0.
        /// </summary>
        pdRotate0 = 0,
        pdRotate90 = 90,
        pdRotate180 = 180,
        pdRotate270 = 270
    }

    /// <summary>
    /// Declaration order sets the values 0 to 6; kPDSLastType is an end marker.
    /// </summary>
    public enum ePDSType : int
    {
        kPDSElement,
        kPDSAttrObj,
        kPDSMCR,
        kPDSMC,
        kPDSRoleMap,
        kPDSClassMap,
        kPDSLastType
    }

    public enum ePDSaveFlags : short
    {
        /// <summary>
        /// PDSaveIncremental is 0, so it adds nothing when OR-ed and HasFlag(PDSaveIncremental) is
        /// always true. Incremental saving is the absence of PDSaveFull.
        /// </summary>
        PDSaveIncremental = 0,
        PDSaveFull = 1,
        PDSaveCopy = 2,
        PDSaveLinearized = 4,
        PDSaveWithPSHeader = 8,
        PDSaveBinaryOK = 16,
        PDSaveCollectGarbage = 32,
        PDSaveForceIncremental = 64,
        PDSaveKeepModDate = 128,
        PDSaveLeaveOpen = 256
    }

    /// <summary>
    /// A separate bit set that is passed alongside ePDSaveFlags, not merged into it.
    /// </summary>
    public enum ePDSaveFlags2 : uint
    {
        PDSaveUncompressed = 0x0000001,
        PDSaveCompressed = 0x0000002,
        PDSaveCompressStructureOnly = 0x0000004,
        PDSaveRemoveASCIIFilters = 0x0000008,
        PDSaveAddFlate = 0x0000010,
        PDSaveReplaceLZW = 0x0000020,
        PDSaveOptimizeXObjects = 0x0000040,
        PDSaveOptimizeContentStreams = 0x0000080,
        PDSaveOptimizeFonts = 0x0000100,
        PDSaveOptimizeMarkedJBIG2Dictionaries = 0x0000200,
        PDSaveEnsure7bitASCII = 0x0000400,
        PDSaveAutoSave = 0x0000800,
        PDSaveOverrideCollections = 0x0000001000,
    }

    /// <summary>
    /// The Windows entries use their Windows code page numbers. The Mac entries use negative
    /// numbers so they cannot collide with any Windows code page.
    /// </summary>
    public enum ePDSysEncodingCodePage : int
    {
        kPDCodePageWinEastEuropeanRoman = 1250,
        kPDCodePageWinCyrillic = 1251,
        kPDCodePageWinGreek = 1253,
        kPDCodePageWinTurkish = 1254,
        kPDCodePageWinHebrew = 1255,
        kPDCodePageWinArabic = 1256,
        kPDCodePageWinBaltic = 1257,
        kPDCodePageMacCentralEuropean = -9994,
        kPDCodePageMacCroatian = -9993,
        kPDCodePageMacRomanian = -9992,
        kPDCodePageMacCyrillic = -9991,
        kPDCodePageMacUkrainian = -9990,
        kPDCodePageMacGreek = -9989,
        kPDCodePageMacTurkish = -9988,
        kPDCodePageMacHebrew = -9987,
        kPDCodePageMacArabic = -9986
    }

    /// <summary>
    /// Bit flags that narrow matching when combined, e.g. 0x01 | 0x04 = 5.
    /// </summary>
    public enum ePDSysFontMatchFlags : int
    {
        kPDSysFontMatchNameAndCharSet = 0x01,
        kPDSysFontMatchFontType = 0x02,
        kPDSysFontMatchWritingMode = 0x04
    }

    public enum ePDSysFontPackageType : int
    {
        kPDSysFontUnknown = 0,
        kPDSysFontType1 = 1,
        kPDSysFontTrueType = 2,
        kPDSysFontCID = 3,
        kPDSysFontATC = 4,
        kPDSysFontOCF = 5,
        kPDSysFontOpenTypeCFF = 6,
        kPDSysFontOpenTypeCID = 7,
        kPDSysFontOpenTypeTT = 8
    }

    /// <summary>
    /// Custom (10) means a user-defined unit, not a fixed conversion factor.
    /// </summary>
    public enum ePageUnitsType : int   /* Page Geometry */
    {
        Points = 0,
        Inches = 1,
        Millimeters = 2,
        Centimeters = 3,
        Picas = 4,
        Feet = 5,
        Yards = 6,
        Meters = 7,
        Kilometers = 8,
        Miles = 9,
        Custom = 10
    }
}
