/*
 * Declares enumerations that tie symbolic names to fixed numbers; nothing in this file reads or
 * converts them. Every member has an explicit value, so reordering or inserting declarations never
 * renumbers existing members. Some types are bit sets whose members are distinct powers of two and
 * combine with the | operator. Others are sequential selectors, and several end with a member
 * whose value equals the count of members before it. The declared base type (short, uint, byte or
 * the default int) fixes each enum's storage width and the range an integer cast can reach without
 * truncation.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
    /// <summary>
    /// These are exclusive choices, not bits. kAVForceColorNone holds 0, so it is also what
    /// default(eAVColorForcing) and an unassigned field yield.
    /// </summary>
    public enum eAVColorForcing : short
    {
        kAVForceColorNone = 0,
        kAVForceColorToGrayscale = 1,
        kAVForceColorToMonochrome = 2,
    }

    /// <summary>
    /// Status codes run 0 through 4. A defaulted field reads as kAVCommandReady because that member
    /// holds 0.
    /// </summary>
    public enum eAVCommandStatus : short
    {
        kAVCommandReady = 0,
        kAVCommandWorking = 1,
        kAVCommandDone = 2,
        kAVCommandCanceled = 3,
        kAVCommandInError = 4,
    }

    public enum eAVCommandUIPolicy : short
    {
        kAVCommandUIInteractive = 0,
        kAVCommandUISemiInteractive = 1,
        kAVCommandUIErrorsOnly = 2,
        kAVCommandUISilent = 3,
    }

    /// <summary>
    /// Bit set stored as uint, where each non-zero member owns one bit (1, 2, 4, 8). For example,
    /// kAVConversionAsyncOkay | kAVConversionDontOverwrite is 9. kAVConversionNoFlags is 0, so it
    /// is tested by equality, since (x &amp; 0) is always zero. Because the type has no Flags
    /// attribute, ToString on a combined value such as 9 returns the digits, not member names.
    /// </summary>
    public enum eAVConversionFlags : uint
    {
        kAVConversionNoFlags = 0,
        kAVConversionAsyncOkay = 1,
        kAVConversionPopSettingsDialog = 2,
        kAVConversionInteractive = 4,
        kAVConversionDontOverwrite = 8,
    }

    /// <summary>
    /// Result codes, not bits. Because 0 is kAVConversionFailed, a defaulted field reads as
    /// failure, not success.
    /// </summary>
    public enum eAVConversionStatus : short
    {
        kAVConversionFailed = 0,
        kAVConversionSuccess = 1,
        kAVConversionSuccessAsync = 2,
        kAVConversionCancelled = 3,
        kAVConversionBusy = 4,
        kAVConversionFailureNetworkRequired = 5,
    }

    /// <summary>
    /// No base type is given, so the type is int-based. AVDocServerDefault and AVDocServerInternal
    /// share the value 1, so they are indistinguishable at run time. ToString on 1 can return
    /// either name, and a switch cannot list both as separate case labels.
    /// </summary>
    public enum eAVDocServerType
    {
        AVDocServerUnknown = 0,
        AVDocServerDefault = 1,
        AVDocServerInternal = 1,
        AVDocServerExternal = 2,
        AVDocServerHelp = 3,
    }

    /// <summary>
    /// Values 1 through 8 name the same corners and edges, in the same order, as eAVRectHandleType
    /// 1 through 8, so a cast between the two types keeps TopLeft as TopLeft. Value 0 differs
    /// between them (kAVDragRect here, kAVRectHandleNone there), and values 9 to 16 exist only in
    /// this type.
    /// </summary>
    public enum eAVDragType : short
    {
        kAVDragRect = 0,
        kAVDragTopLeft = 1,
        kAVDragTopRight = 2,
        kAVDragBottomRight = 3,
        kAVDragBottomLeft = 4,
        kAVDragTopMiddle = 5,
        kAVDragRightMiddle = 6,
        kAVDragBottomMiddle = 7,
        kAVDragLeftMiddle = 8,
        kAVDragSnapToTopLeft = 9,
        kAVDragSnapToTop = 10,
        kAVDragSnapToTopRight = 11,
        kAVDragSnapToRight = 12,
        kAVDragSnapToBottomRight = 13,
        kAVDragSnapToBottom = 14,
        kAVDragSnapToBottomLeft = 15,
        kAVDragSnapToLeft = 16,
    }

    /// <summary>
    /// Numbering starts at 1 with no zero member. default(eAVEmitAllFontsOptions) is therefore 0
    /// and names nothing, so a field must be assigned before it matches any member.
    /// </summary>
    public enum eAVEmitAllFontsOptions
    {
        kAVEmitFontEmbeddedFonts = 1,
        kAVEmitFontAllFonts = 2,
    }

    /// <summary>
    /// Sequential values 0 to 3; kAVEmitFilePS holds 0 and is the default.
    /// </summary>
    public enum eAVEmitFileOptions
    {
        kAVEmitFilePS = 0,
        kAVEmitFileEPSNoPrev = 1,
        kAVEmitFileEPSMacStdPrev = 2,
        kAVEmitFileEPSMacExtPrev = 3,
    }

    /// <summary>
    /// Uses the same numbers as ePDDocFontFlags (0, 1, 2) but is a distinct type, so moving a value
    /// between the two needs an explicit cast.
    /// </summary>
    public enum eAVEmitType1FontsOptions
    {
        kAVEmitFontNoFonts = 0,
        kAVEmitFontAllEmbType1 = 1,
        kAVEmitFontAllType1 = 2,
    }

    /// <summary>
    /// kAVFullScreen_END_ENUM is 6, one past the highest choice. A loop such as for m from 0 while
    /// m &lt; 6 visits each of the six other members exactly once.
    /// </summary>
    public enum eAVFullScreenMonitor : short
    {
        kAVFullScreenLargestIntersection = 0,
        kAVFullScreenMostColors = 1,
        kAVFullScreenWidest = 2,
        kAVFullScreenTallest = 3,
        kAVFullScreenLargest = 4,
        kAVFullScreenMain = 5,
        kAVFullScreen_END_ENUM = 6,
    }

    /// <summary>
    /// The type is int-based, so kAVHowToSortKey can be -1, numerically below every other key. The
    /// remaining keys are spaced by 100 from 100 to 700, which leaves unused values between
    /// neighbours.
    /// </summary>
    public enum eAVHowToTopicSortKey
    {
        kAVCreateSortKey = 100,
        kAVReviewAndCommentSortKey = 200,
        kAVSecureSortKey = 300,
        kAVSignSortKey = 400,
        kAVAdvEditingSortKey = 500,
        kAVAdvPrintingSortKey = 600,
        kAVFillInSortKey = 700,
        kAVHowToSortKey = -1,
    }

    public enum eAVIconColorFormat : short
    {
        kAVIconColor = 0,
        kAVIconGrayscale = 1,
        kAVIconHighContrast = 2,
    }

    /// <summary>
    /// Two formats numbered 0 and 1; kAVIconPNG holds 0 and is the default value.
    /// </summary>
    public enum eAVIconDataFormat : short
    {
        kAVIconPNG = 0,
        kAVIconLayered = 1,
    }

    /// <summary>
    /// Sequential values 0 to 4, with kAVILast = 5 equal to the count of preceding members. That
    /// makes it usable as the length of an array indexed by the other members.
    /// </summary>
    public enum eAVIdentity
    {
        kAVILoginName = 0,
        kAVIName = 1,
        kAVICorporation = 2,
        kAVIEMail = 3,
        kAVIDepartment = 4,
        kAVILast = 5,
    }

    public enum eAVInfoPanelUpdateType : short
    {
        kAVInfoPanelLock = 0,
        kAVInfoPanelUnlock = 1,
        kAVInfoPanelRect = 2,
    }

    /// <summary>
    /// Numbering starts at 1, so default(eAVMouseEvent) is 0 and matches no event. Left-button
    /// events take 1 to 4 and right-button events take 5 to 8, in the same down, up, click,
    /// double-click order. A right event minus 4 therefore gives the matching left event, e.g.
    /// kAVRightButtonClick 7 - 4 = 3 = kAVLeftButtonClick.
    /// </summary>
    public enum eAVMouseEvent : short
    {
        kAVLeftButtonDown = 1,
        kAVLeftButtonUp = 2,
        kAVLeftButtonClick = 3,
        kAVLeftButtonDblClick = 4,
        kAVRightButtonDown = 5,
        kAVRightButtonUp = 6,
        kAVRightButtonClick = 7,
        kAVRightButtonDblClick = 8,
        kAVMouseMove = 9,
        kAVMouseEnter = 10,
        kAVMouseLeave = 11,
    }

    /// <summary>
    /// Eight single-bit flags from 1 to 128 stored in a uint. There is no zero member, so an empty
    /// set is written as (eAVOpenSaveDialogFlags)0. Example: kAVOpenSaveAllowMultiple |
    /// kAVOpenSaveAllowSettingsButton is 10.
    /// </summary>
    public enum eAVOpenSaveDialogFlags : uint
    {
        kAVOpenSaveAllowAllFlag = 1,
        kAVOpenSaveAllowMultiple = 2,
        kAVOpenSaveAllowForeignFileSystems = 4,
        kAVOpenSaveAllowSettingsButton = 8,
        kAVOpenSaveMergeTogetherPassedFilters = 16,
        kAVBrowseForFolderNoNewFolderButton = 32,
        kAVDoNotAllowCloudConnections = 64,
        kAVAllowADCAccess = 128,
    }

    /// <summary>
    /// kAVPageSizeUninitialized holds 0, so a defaulted field stays distinguishable from an
    /// explicit kAVPageSizeNone, which is 1.
    /// </summary>
    public enum eAVPageSize : short
    {
        kAVPageSizeUninitialized = 0,
        kAVPageSizeNone = 1,
        kAVPageSizeFitToPaper = 2,
        kAVPageSizeShrinkLargePages = 3,
        kAVPageSizeTileLargePages = 4,
        kAVPageSizeTileAllPages = 5,
    }

    public enum eAVPageViewControlID : short
    {
        kAVPageViewZoomControl = 0,
        kAVPageViewPageFlipControls = 1,
        kAVPageViewPageNumberControl = 2,
        kAVPageViewPageSizeControl = 3,
        kAVPageViewSplitterBar = 4,
        kAVPageViewHorizontalScrollBar = 5,
        kAVPageViewVerticalScrollBar = 6,
        kAVPageViewGrayBorder = 7,
    }

    /// <summary>
    /// Sequential positions 0 to 3 rather than bits, despite the uint base type.
    /// </summary>
    public enum eAVPageViewTabOrder : uint
    {
        kAVTabOrderFirst = 0,
        kAVTabOrderLast = 1,
        kAVTabOrderNext = 2,
        kAVTabOrderPrev = 3,
    }

    /// <summary>
    /// Short-based preference keys are numbered 0 to 156 without gaps. Any key cast to int
    /// therefore indexes an array of length avpNumPrefs.
    /// </summary>
    public enum eAVPrefsType : short
    {
        avpPrefsVersion = 0,
        avpOpenDialogAtStartup = 1,
        avpShowSplashAtStartup = 2,
        avpShowToolBar = 3,
        avpRememberDialogs = 4,
        avpShortMenus = 5,
        avpDefaultOverviewType = 6,
        avpDefaultZoomScale = 7,
        avpDefaultZoomType = 8,
        avpShowLargeImages = 9,
        avpGreekText = 10,
        avpGreekLevel = 11,
        avpSubstituteFontType = 12,
        avpDoCalibratedColor = 13,
        avpSkipWarnings = 14,
        avpPSLevel = 15,
        avpShrinkToFit = 16,
        avpCaseSensitive = 17,
        avpWholeWords = 18,
        avpNoteColor = 19,
        avpNoteLabel = 20,
        avpMaxThreadZoom = 21,
        avpEnablePageCache = 22,
        avpFullScreenColor = 23,
        /// <summary>
        /// avpUnused1 still occupies 24, and avpUnused2 occupies 37, so the key numbering stays
        /// contiguous up to avpNumPrefs.
        /// </summary>
        avpUnused1 = 24,
        avpMaxPageCacheZoom = 25,
        avpMinPageCacheTicks = 26,
        avpMaxPageCacheBytes = 27,
        avpDrawMissingThumbs = 28,
        avpFullScreenChangeTimeDelay = 29,
        avpFullScreenLoop = 30,
        avpThumbViewScale = 31,
        avpThumbViewTimeout = 32,
        avpDestFitType = 33,
        avpDestZoomInherit = 34,
        avpHighlightMode = 35,
        avpDefaultSplitterPos = 36,
        avpUnused2 = 37,
        avpMaxCosDocCache = 38,
        avpPageUnits = 39,
        avpNoteFontName_Deprecated = 40,
        avpNoteFontSize_Deprecated = 41,
        avpRecentFile1 = 42,
        avpRecentFile2 = 43,
        avpRecentFile3 = 44,
        avpRecentFile4 = 45,
        avpHighlightColor = 46,
        avpFullScreenUseTimer = 47,
        avpAntialiasText = 48,
        avpAntialiasLevel = 49,
        avpPersistentCacheSize = 50,
        avpPersistentCacheFolder = 51,
        avpPageViewLayoutMode = 52,
        avpSaveAsLinearized = 53,
        avpMaxOpenDocuments = 54,
        avpUseHostFont = 55,
        avpMarkHiddenPages = 56,
        avpFullScreenTransitionType = 57,
        avpFullScreenClick = 58,
        avpFullScreenEscape = 59,
        avpFullScreenCursor = 60,
        avpOpenInPlace = 61,
        avpShowHiddenAnnots = 62,
        avpFullScreenUsePageTiming = 63,
        avpDownloadEntireFile = 64,
        avpEmitHalftones = 65,
        avpShowMenuBar = 66,
        avpIgnorePageClip = 67,
        avpMinimizeBookmarks = 68,
        avpShowAnnotSequence = 69,
        avpUseLogicalPageNumbers = 70,
        avpASExtensionDigCert = 71,
        avpShowLeftToolBar = 72,
        avpAllowOpenFile = 73,
        avpNoteLabelEncoding = 74,
        avpBookmarkShowLocation = 75,
        avpUseLocalFonts = 76,
        avpCurrCMM = 77,
        avpBrowserIntegration = 78,
        avpBrowserCheck = 79,
        avpPrintAnnots = 80,
        avpSendFarEastFonts = 81,
        avpSuppressCSA = 82,
        avpAntialiasGraphics = 83,
        avpSecureOpenFile = 84,
        avpPaperSize = 85,
        avpTrustedMode = 86,
        avpTrustedModeOverride = 87,
        avpShowUnixEula = 88,
        avpCMS = 89,
        avpCMM = 90,
        avpWorkingRGB = 91,
        avpWorkingCMYK = 92,
        avpWorkingGray = 93,
        avpBlackPointCompensation = 94,
        avpHostBasedCM = 95,
        avpAntialiasImages = 96,
        avpDoUpdate = 97,
        avpUpdateFrequency = 98,
        avpShowUpdateDialog = 99,
        avpLastAcrobatUpdateCheck = 100,
        avpDisableAcrobatUpdate = 101,
        avpOverrideAcrobatUpdateURL = 102,
        avpLastWebServicesUpdateCheck = 103,
        avpDisableWebServicesUpdate = 104,
        avpEnableDDR = 105,
        avpColorArtifactRemoval = 106,
        avpGamma = 107,
        avpDirectDraw = 108,
        avpSaveVM = 109,
        avpColorSettingsFile = 110,
        avpPrinterSpace = 111,
        avpAccessColorPolicy = 112,
        avpAccessOverrideDocColors = 113,
        avpAccessTextColor = 114,
        avpAccessBackgroundColor = 115,
        avpShowGrid = 116,
        avpSnapToGrid = 117,
        avpGridWidth = 118,
        avpGridHeight = 119,
        avpGridSubdivisions = 120,
        avpGridColor = 121,
        avpGridHOffset = 122,
        avpGridVOffset = 123,
        avpGridMinorColor = 124,
        avpAllowByteRangeRequests = 125,
        avpUsingAreaBoxNames = 126,
        avpSoftProof = 127,
        avpProofingSpace = 128,
        avpEmitTileMarks = 129,
        avpSlugs = 130,
        avpShowOverprint = 131,
        avpPrintOverprint = 132,
        avpNoteOpacity = 133,
        avpProofInkBlack = 134,
        avpProofPaperWhite = 135,
        avpOptimizeForSpeed = 136,
        avpAccessPageMode = 137,
        avpAccessMaxDocModePages = 138,
        avpShowTransparencyGrid = 139,
        avpHoveringPopups = 140,
        avpFullScreenMonitor = 141,
        avpOpenNewDocument = 142,
        avpOpenAsPDFFilterIndex = 143,
        avpSaveAsFilterIndex = 144,
        avpHideTabsCompletely = 145,
        avpPrintUsingWorkingSpaces = 146,
        avpDisplayRightsDialog = 147,
        avpCacheFormData = 148,
        avpEmitPostScriptXObjects = 149,
        avpWrapLongBookmarks = 150,
        avpAccessReadOrderOverride = 151,
        avpAccessReadOrder = 152,
        avpFullScreenIgnoreTrans = 153,
        avpUsePenForInput = 154,
        avpUseSysSetting = 155,
        avpPixelsPerInch = 156,
        /// <summary>
        /// avpNumPrefs is one more than the highest key (156), so a valid key satisfies 0 &lt;= key
        /// &lt; avpNumPrefs.
        /// </summary>
        avpNumPrefs = 157,
    }

    /// <summary>
    /// kAVPrintDuplexDontCare holds 0, so an unassigned field takes that value rather than any
    /// explicit duplex mode.
    /// </summary>
    public enum eAVPrintDuplexType : short
    {
        kAVPrintDuplexDontCare = 0,
        kAVPrintDuplexSimplex = 1,
        kAVPrintDuplexFlipLongEdge = 2,
        kAVPrintDuplexFlipShortEdge = 3,
    }

    /// <summary>
    /// Bit set like eAVConversionFlags: 0 means none, and 1, 2, 4 and 8 each occupy one bit. For
    /// example, kAVRasterizeAllTextToOutlines | kAVRasterizePreserveOverprint is 9.
    /// </summary>
    public enum eAVRasterizeFlags : uint
    {
        kAVRasterizeNoFlags = 0,
        kAVRasterizeAllTextToOutlines = 1,
        kAVRasterizeAllStrokesToOutlines = 2,
        kAVRasterizeAllowComplexClipRegions = 4,
        kAVRasterizePreserveOverprint = 8,
    }

    /// <summary>
    /// Value 0 means no handle. Values 1 to 8 pair one-for-one with the same-named eAVDragType
    /// members.
    /// </summary>
    public enum eAVRectHandleType : short
    {
        kAVRectHandleNone = 0,
        kAVRectHandleTopLeft = 1,
        kAVRectHandleTopRight = 2,
        kAVRectHandleBottomRight = 3,
        kAVRectHandleBottomLeft = 4,
        kAVRectHandleTopMiddle = 5,
        kAVRectHandleRightMiddle = 6,
        kAVRectHandleBottomMiddle = 7,
        kAVRectHandleLeftMiddle = 8,
    }

    public enum eAVResourcePolicy : short
    {
        kAVResPolicySendAtStart = 0,
        kAVResPolicySendByRange = 1,
        kAVResPolicySendPerPage = 2,
    }

    /// <summary>
    /// kAVSCLast = 3 equals the count of the three categories numbered 0 to 2.
    /// </summary>
    public enum eAVSpecialCategory
    {
        kAVSCUser = 0,
        kAVSCApp = 1,
        kAVSCLocal = 2,
        kAVSCLast = 3,
    }

    /// <summary>
    /// kAVSEOkay is 0, so both a zero result and the default value read as kAVSEOkay; every other
    /// member is non-zero.
    /// </summary>
    public enum eAVSpecialError
    {
        kAVSEOkay = 0,
        kAVSEInvalidCombination = 1,
        kAVSEDoesntExist = 2,
        kAVSECouldntCreate = 3,
        kAVSEError = 4,
    }

    /// <summary>
    /// Folder identifiers run from 0 to 51 without gaps.
    /// </summary>
    public enum eAVSpecialFolder
    {
        kAVSFRoot = 0,
        kAVSFEBooks = 1,
        kAVSFPreferences = 2,
        kAVSFSequences = 3,
        kAVSFDocuments = 4,
        kAVSFJavaScript = 5,
        kAVSFStamps = 6,
        kAVSFDictionaries = 7,
        kAVSFPlugIns = 8,
        kAVSFSPPlugIns = 9,
        kAVSFHelp = 10,
        kAVSFTemp = 11,
        kAVSFMessages = 12,
        kAVSFResource = 13,
        kAVSFUpdate = 14,
        kAVSFHelpLocale = 15,
        kAVSFAuthoring = 16,
        kAVSFSecurity = 17,
        kAVSFLocalRoot = 18,
        kAVSFLocalCache = 19,
        kAVSFTasks = 20,
        kAVSFLinguistics = 21,
        kAVSFMappingTables = 22,
        kAVSFDocTemplates = 23,
        kAVSFDesktop = 24,
        kAVSFPrintSupport = 25,
        kAVSFGettingStarted = 26,
        kAVSFTouchUpFind = 27,
        kAVSFOrganizerDatabase = 28,
        kAVSFHostedServicesTemplates = 29,
        kAVSFSwatchbooks = 30,
        kAVSFStampsLocale = 31,
        kAVSFNavigators = 32,
        kAVSFNavigatorsLocalized = 33,
        kAVSFMultimediaSkins = 34,
        kAVSFDocSettings = 35,
        kAVSFDocSettingsCombineFiles = 36,
        kAVSFDocSettingsRedaction = 37,
        kAVSFApplicationResources = 38,
        kAVSFFileInfo = 39,
        kAVSFJobOptions = 40,
        kAVSFSWF = 41,
        kAVSFBuiltInPlugIns = 42,
        kAVSFIDTemplates = 43,
        kAVSFServices = 44,
        kAVSFServicesRdr = 45,
        kAVSFServicesStd = 46,
        kAVSFServicesPro = 47,
        kAVSFApplicationAllLocales = 48,
        kAVSFUICustomization = 49,
        kAVSFApplicationCurrentLocale = 50,
        kAVSFAcroApp = 51,
        /// <summary>
        /// kAVSFLast = 52 equals the number of folder members, so it bounds a loop or an array over
        /// all of them.
        /// </summary>
        kAVSFLast = 52,
    }

    public enum eAVSysIconType : short
    {
        kAVSysSmallIcon = 0,
        kAVSysLargeIcon = 1,
    }

    /// <summary>
    /// Short-based order numbers are spaced by 100 from 100 to 900. Sorting by numeric value puts
    /// kAVeBookTaskOrder first and kAVHowToTaskOrder last.
    /// </summary>
    public enum eAVTaskOrderNumbers : short
    {
        kAVeBookTaskOrder = 100,
        kAVFillInTaskOrder = 200,
        kAVNewDocumentTaskOrder = 300,
        kAVReviewAndCommentTaskOrder = 400,
        kAVSecureTaskOrder = 500,
        kAVSignTaskOrder = 600,
        kAVAdvEditingTaskOrder = 700,
        kAVPictureTasksTaskOrder = 800,
        kAVHowToTaskOrder = 900,
    }

    public enum eAVTileMark : short
    {
        kAVTileMarkNone = 0,
        kAVTileMarkWestern = 1,
        kAVTileMarkEastern = 2,
    }

    public enum eAVToolBarDockPosition : short
    {
        kAVToolBarDockTop = 0,
        kAVToolBarDockBottom = 1,
        kAVToolBarDockLeft = 2,
        kAVToolBarDockRight = 3,
        kAVToolBarFloating = 4,
    }

    public enum eAVToolBarLayout : short
    {
        kAVToolBarHorizontal = 0,
        kAVToolBarVertical = 1,
        kAVToolBarTwoColumn = 2,
    }

    /// <summary>
    /// Eleven priorities from 100 to 1100 in steps of 100. The five Off levels (100 to 500) all sit
    /// below the five On levels (600 to 1000), and kAVButtonPriorityAlwaysOn at 1100 is above both.
    /// A single numeric comparison therefore ranks any two members.
    /// </summary>
    public enum eAVToolButtonLabelPriority : short
    {
        kAVButtonPriorityOffExtraLow = 100,
        kAVButtonPriorityOffLow = 200,
        kAVButtonPriorityOffNormal = 300,
        kAVButtonPriorityOffHigh = 400,
        kAVButtonPriorityOffExtraHigh = 500,
        kAVButtonPriorityOnExtraLow = 600,
        kAVButtonPriorityOnLow = 700,
        kAVButtonPriorityOnNormal = 800,
        kAVButtonPriorityOnHigh = 900,
        kAVButtonPriorityOnExtraHigh = 1000,
        kAVButtonPriorityAlwaysOn = 1100,
    }

    public enum eAVToolMouseWheelDirection : short
    {
        AVToolMouseWheelUp = 0,
        AVToolMouseWheelDown = 1,
    }

    /// <summary>
    /// kAVEndMenuOrder is 32767, which is short.MaxValue, so no other value of this short-based
    /// type can exceed it.
    /// </summary>
    public enum eAVToolsMenuOrderNumbers : short
    {
        kAVCommentingMenuOrder = 100,
        kAVAdvCommentingMenuOrder = 200,
        kAVSelectionMenuOrder = 300,
        kAVZoomMenuOrder = 400,
        kAVNavigationMenuOrder = 500,
        kAVAdvEditingMenuOrder = 600,
        kAVMeasuringMenuOrder = 700,
        kAVRotateViewMenuOrder = 800,
        kAVEndMenuOrder = 32767,
    }

    /// <summary>
    /// kAVuseAuto holds 0 and is the value of an unassigned field.
    /// </summary>
    public enum eAVUseValue : short
    {
        kAVuseAuto = 0,
        kAVuse = 1,
        kAVnoUse = 2,
    }

    /// <summary>
    /// Int-based, sequential 0 to 6; AVZoomNoVary holds 0 and is the default.
    /// </summary>
    public enum eAVZoomType
    {
        AVZoomNoVary = 0,
        AVZoomFitPage = 1,
        AVZoomFitWidth = 2,
        AVZoomFitHeight = 3,
        AVZoomFitVisibleWidth = 4,
        AVZoomPreferred = 5,
        AVZoomReflowWidth = 6,
    }

    /// <summary>
    /// Each Rev variant sits at the odd value right after its base order (horizontal 0 and 1,
    /// vertical 2 and 3). The low bit therefore separates reversed from forward order.
    /// </summary>
    public enum eAVnUpPageOrder : short
    {
        kAVnUpPageOrderHorizontal = 0,
        kAVnUpPageOrderHorizontalRev = 1,
        kAVnUpPageOrderVertical = 2,
        kAVnUpPageOrderVerticalRev = 3,
    }

    /// <summary>
    /// The three IgnoreFKey modes repeat raw, unfiltered and filtered in the same order at an
    /// offset of 3. For example, cosOpenFiltered 2 + 3 = 5 = cosOpenFilteredIgnoreFKey.
    /// </summary>
    public enum eCosStreamOpenMode : short
    {
        cosOpenRaw = 0,
        cosOpenUnfiltered = 1,
        cosOpenFiltered = 2,
        cosOpenRawIgnoreFKey = 3,
        cosOpenUnfilteredIgnoreFKey = 4,
        cosOpenFilteredIgnoreFKey = 5,
    }

    /// <summary>
    /// Int-based kinds 0 to 8; CosNull holds 0, so a defaulted field reads as CosNull.
    /// </summary>
    public enum eCosType
    {
        CosNull = 0,
        CosInteger = 1,
        CosFixed = 2,
        CosBoolean = 3,
        CosName = 4,
        CosString = 5,
        CosDict = 6,
        CosArray = 7,
        CosStream = 8,
    }

    /// <summary>
    /// There is no zero member, so default(ePDAnnotPrintOp) is 0 and names neither operation.
    /// </summary>
    public enum ePDAnnotPrintOp : short
    {
        kPDAnnotPrintStandard = 1,
        kPDAnnotPrintVariableData = 2,
    }

    /// <summary>
    /// kPDBookmarkFontItalic 1 and kPDBookmarkFontBold 2 are separate bits, and
    /// kPDBookmarkFontBoldItalic = 3 is exactly their OR. kPDBookmarkFontNormal 0 has neither bit
    /// set.
    /// </summary>
    public enum ePDBookmarkFlags : short
    {
        kPDBookmarkFontNormal = 0,
        kPDBookmarkFontItalic = 1,
        kPDBookmarkFontBold = 2,
        kPDBookmarkFontBoldItalic = 3,
    }

    /// <summary>
    /// PDLastCharSet = 3 follows the three sets numbered 0 to 2 and equals their count.
    /// </summary>
    public enum ePDCharSet : short
    {
        PDUnknownCharSet = 0,
        PDStandardRomanCharSet = 1,
        PDAdobeExpertCharSet = 2,
        PDLastCharSet = 3,
    }

    public enum ePDColorSpace : short
    {
        PDDeviceGray = 0,
        PDDeviceRGB = 1,
        PDDeviceCMYK = 2,
    }

    /// <summary>
    /// Numbered 0, 1 and 2 as exclusive choices: 1 | 2 gives 3, which no member names.
    /// </summary>
    public enum ePDDocFontFlags
    {
        kHSEmitFontNoFonts = 0,
        kHSEmitFontEmbeddedFonts = 1,
        kHSEmitFontAllFonts = 2,
    }

    /// <summary>
    /// The byte base type limits values to 0 through 255. kPDOC_LastDocChangeType repeats the 9 of
    /// kPDDocRemoveOC, so ToString on 9 can yield either name and a switch cannot list both.
    /// </summary>
    public enum ePDDocOCChangeType : byte
    {
        kPDOCGCreate = 0,
        kPDOCGProperties = 1,
        kPDOCGReplace = 2,
        kPDOCGDestroy = 3,
        kPDOCMDAttach = 4,
        kPDOCMDRemove = 5,
        kPDOCConfigCreate = 6,
        kPDOCConfigChange = 7,
        kPDOCConfigDestroy = 8,
        kPDDocRemoveOC = 9,
        kPDOC_LastDocChangeType = 9,
    }

    /// <summary>
    /// kPDDocRequestUnderway holds 0 and is therefore the default value.
    /// </summary>
    public enum ePDDocRequestReason : short
    {
        kPDDocRequestUnderway = 0,
        kPDDocRequestComplete = 1,
        kPDDocRequestCancelled = 2,
        kPDDocRequestError = 3,
    }

    /// <summary>
    /// Int bit set using bits 0 to 13 (1 through 8192). A flag word such as PDDocNeedsSave |
    /// PDDocIsModified is 5, and a single flag is tested with (flags &amp; PDDocIsModified) != 0.
    /// </summary>
    public enum ePDDocSaveFlags
    {
        PDDocNeedsSave = 1,
        PDDocRequiresFullSave = 2,
        PDDocIsModified = 4,
        PDDocDeleteOnClose = 8,
        PDDocWasRepaired = 16,
        PDDocNewMajorVersion = 32,
        PDDocNewMinorVersion = 64,
        PDDocOldVersion = 128,
        PDDocSuppressErrors = 256,
        PDDocIsEmbedded = 512,
        PDDocIsLinearized = 1024,
        PDDocIsOptimized = 2048,
        PDDocIsPXDF = 4096,
        PDDocIsOpen = 8192,
    }

    /// <summary>
    /// Three single-bit members (1, 2, 4); with all set the value is 7.
    /// </summary>
    public enum ePDEContentFlags
    {
        kPDESetCacheDevice = 1,
        kPDESetCharWidth = 2,
        kPDEFormMatrix = 4,
    }

    /// <summary>
    /// Sequential selectors 0 to 2, not bits. kPDEGetFonts is 0, so a bitwise test against it is
    /// always zero, and it must be compared by equality.
    /// </summary>
    public enum ePDEContentGetResourceFlags
    {
        kPDEGetFonts = 0,
        kPDEGetXObjects = 1,
        kPDEGetColorSpaces = 2,
    }

    /// <summary>
    /// Eight single-bit flags from 1 to 128. For example, kPDEContentToForm | kPDEContentRev1Compat
    /// is 10.
    /// </summary>
    public enum ePDEContentToCosObjFlags
    {
        kPDEContentToPage = 1,
        kPDEContentToForm = 2,
        kPDEContentToCharProc = 4,
        kPDEContentRev1Compat = 8,
        kPDEContentDoNotResolveForms = 16,
        kPDEContentDoNotResolveType3 = 32,
        kPDEContentEmitDefaultRGBAndGray = 64,
        kPDEContentInheritState = 128,
    }

    public enum ePDEElementCopyFlags
    {
        kPDEElementCopyForClip = 1,
        kPDEElementCopyClipping = 2,
    }

    public enum ePDEEnumElementsFlags
    {
        kPDEContentIgnoreMarkedContent = 1,
    }

    /// <summary>
    /// kPDEFontWillSubset and kPDEFontCreateSubset are both 2, so they denote the same bit and
    /// ToString on 2 can return either name. Every other member has its own bit, up to 128.
    /// </summary>
    public enum ePDEFontCreateFlags
    {
        kPDEFontCreateEmbedded = 1,
        kPDEFontWillSubset = 2,
        kPDEFontDoNotEmbed = 4,
        kPDEFontEncodeByGID = 8,
        kPDEFontDeferWidths = 16,
        kPDEFontCreateSubset = 2,
        kPDEFontCreateGIDOverride = 32,
        kPDEFontCreateToUnicode = 64,
        kPDEFontCreateAllWidths = 128,
    }

    /// <summary>
    /// Occupies bits 16, 17 and 18 (65536, 131072, 262144), clear of the bits 0 to 7 used by
    /// ePDEFontCreateFlags. Values from the two types can therefore be OR-ed as ints without
    /// collisions, e.g. kPDEFontCreateEmbedded | kPDEFontCreateNeedWidths = 65537.
    /// </summary>
    public enum ePDEFontCreateNeedFlags
    {
        kPDEFontCreateNeedWidths = 65536,
        kPDEFontCreateNeedToUnicode = 131072,
        kPDEFontCreateNeedEmbed = 262144,
    }

    /// <summary>
    /// Twelve one-bit markers from 1 to 2048; a mask with all of them set is 4095.
    /// </summary>
    public enum ePDEGraphicStateWasSetFlags
    {
        kPDEFillCSpaceWasSet = 1,
        kPDEFillCValueWasSet = 2,
        kPDEStrokeCSpaceWasSet = 4,
        kPDEStrokeCValueWasSet = 8,
        kPDEDashWasSet = 16,
        kPDELineWidthWasSet = 32,
        kPDEMiterLimitWasSet = 64,
        kPDEFlatnessWasSet = 128,
        kPDELineCapWasSet = 256,
        kPDELineJoinWasSet = 512,
        kPDERenderIntentWasSet = 1024,
        kPDEExtGStateWasSet = 2048,
    }

    /// <summary>
    /// Seven single bits from 1 to 64. For example, kPDEImageIsMask | kPDEImageInterpolate is 6.
    /// </summary>
    public enum ePDEImageAttrFlags
    {
        kPDEImageExternal = 1,
        kPDEImageIsMask = 2,
        kPDEImageInterpolate = 4,
        kPDEImageHaveDecode = 8,
        kPDEImageIsIndexed = 16,
        kPDEImageMaskedByPosition = 32,
        kPDEImageMaskedByColor = 64,
    }

    public enum ePDEImageDataFlags
    {
        kPDEImageEncodedData = 1,
    }

    public enum ePDEPSFlags
    {
        kPDEPSExternal = 1,
    }

    /// <summary>
    /// Sequential element types 0 to 6, with kPDEPathLastType = 7 equal to their count.
    /// </summary>
    public enum ePDEPathElementType
    {
        kPDEMoveTo = 0,
        kPDELineTo = 1,
        kPDECurveTo = 2,
        kPDECurveToV = 3,
        kPDECurveToY = 4,
        kPDERect = 5,
        kPDEClosePath = 6,
        kPDEPathLastType = 7,
    }

    /// <summary>
    /// kPDEInvisible is 0 and cannot be detected with &amp;, so it is tested by equality. Stroke 1,
    /// Fill 2 and EoFill 4 are bits, e.g. kPDEStroke | kPDEFill = 3.
    /// </summary>
    public enum ePDEPathOpFlags
    {
        kPDEInvisible = 0,
        kPDEStroke = 1,
        kPDEFill = 2,
        kPDEEoFill = 4,
    }

    public enum ePDESoftMaskCreateFlags
    {
        kPDESoftMaskTypeLuminosity = 1,
        kPDESoftMaskTypeAlpha = 2,
    }

    /// <summary>
    /// Four single bits from 1 to 8; all set gives 15.
    /// </summary>
    public enum ePDETextFlags
    {
        kPDETextRun = 1,
        kPDETextChar = 2,
        kPDETextPageSpace = 4,
        kPDETextGetBounds = 8,
    }

    /// <summary>
    /// Sequential modes, not bits: kPDETextFillAndStroke is its own value 2, not kPDETextFill |
    /// kPDETextStroke, which is 0 | 1 = 1.
    /// </summary>
    public enum ePDETextRenderMode
    {
        kPDETextFill = 0,
        kPDETextStroke = 1,
        kPDETextFillAndStroke = 2,
        kPDETextInvisible = 3,
    }

    /// <summary>
    /// Six single bits from 1 to 32; with every state set the value is 63.
    /// </summary>
    public enum ePDETextStateWasSetFlags
    {
        kPDECharSpacingWasSet = 1,
        kPDEWordSpacingWasSet = 2,
        kPDERenderModeWasSet = 4,
        kPDEFontSizeWasSet = 8,
        kPDEHScaleWasSet = 16,
        kPDETextRiseWasSet = 32,
    }

    /// <summary>
    /// Int-based kinds numbered 0 to 30 without gaps. kPDELastType = 31 equals their count.
    /// </summary>
    public enum ePDEType
    {
        kPDEContent = 0,
        kPDEText = 1,
        kPDEPath = 2,
        kPDEImage = 3,
        kPDEForm = 4,
        kPDEPS = 5,
        kPDEXObject = 6,
        kPDEClip = 7,
        kPDEFont = 8,
        kPDEColorSpace = 9,
        kPDEExtGState = 10,
        kPDEPlace = 11,
        kPDEContainer = 12,
        kPDSysFont = 13,
        kPDEPattern = 14,
        kPDEDeviceNColors = 15,
        kPDEShading = 16,
        kPDEGroup = 17,
        kPDEUnknown = 18,
        kPDEBeginContainer = 19,
        kPDEEndContainer = 20,
        kPDEBeginGroup = 21,
        kPDEEndGroup = 22,
        kPDEXGroup = 23,
        kPDESoftMask = 24,
        kPDSysEncoding = 25,
        kPDEDoc = 26,
        kPDEPage = 27,
        kPDEReader = 28,
        kPDEWriter = 29,
        kPDETextItem = 30,
        kPDELastType = 31,
    }

    public enum ePDEXGroupCreateFlags
    {
        kPDEXGroupTypeTransparency = 1,
    }

    /// <summary>
    /// Sequential choices 0 to 2; kEmitPlate holds 0 and is the default.
    /// </summary>
    public enum ePDEmitPlateFlags
    {
        kEmitPlate = 0,
        kDontEmitPlate = 1,
        kConvertToProcess = 2,
    }

    /// <summary>
    /// Short bit set with gaps: bits 0 to 3 (1, 2, 4, 8), bit 8 (256) and bit 11 (2048). For
    /// example, PDFindWholeWords | PDFindCaseSens | PDFindReset = 2051, well inside the short
    /// maximum of 32767.
    /// </summary>
    public enum ePDFindFlags : short
    {
        PDFindWholeWords = 1,
        PDFindCaseSens = 2,
        PDFindReverse = 4,
        PDFindAllOnPage = 8,
        PDFindIgnoreFH = 256,
        PDFindReset = 2048,
    }

    /// <summary>
    /// The signed short base allows PDBuiltInEncoding = -1, below the sequential encodings 0 to 4.
    /// PDLastKnownEncoding = 5 equals their count. The default value 0 is PDMacRomanEncoding, not
    /// the built-in encoding.
    /// </summary>
    public enum ePDFontEncoding : short
    {
        PDBuiltInEncoding = -1,
        PDMacRomanEncoding = 0,
        PDMacExpertEncoding = 1,
        PDWinAnsiEncoding = 2,
        PDStdEncoding = 3,
        PDFDocEncoding = 4,
        PDLastKnownEncoding = 5,
    }

    /// <summary>
    /// PDInsertAll is its own bit, 4096, not the OR of PDInsertBookmarks (1) and PDInsertThreads
    /// (2), which would be 3. Hence (PDInsertAll &amp; PDInsertBookmarks) is 0. Declaration order
    /// differs from numeric order, but explicit values keep that harmless.
    /// </summary>
    public enum ePDInsertFlags
    {
        PDInsertBookmarks = 1,
        PDInsertAll = 4096,
        PDInsertThreads = 2,
    }

    /// <summary>
    /// PDLayoutDontCare holds 0 and is the value of an unassigned field.
    /// </summary>
    public enum ePDLayoutMode : short
    {
        PDLayoutDontCare = 0,
        PDLayoutSinglePage = 1,
        PDLayoutOneColumn = 2,
        PDLayoutTwoColumnLeft = 3,
        PDLayoutTwoColumnRight = 4,
        PDLayoutTwoPageLeft = 5,
        PDLayoutTwoPageRight = 6,
    }

    /// <summary>
    /// Byte-based states; kPDOCBaseState_OFF holds 0 and is therefore the default.
    /// </summary>
    public enum ePDOCConfigBaseState : byte
    {
        kPDOCBaseState_OFF = 0,
        kPDOCBaseState_ON = 1,
        kPDOCBaseState_Unchanged = 2,
    }

    /// <summary>
    /// kPDOC_LastContextChangeType shares 4 with kPDOCContextInit, so the two are indistinguishable
    /// at run time.
    /// </summary>
    public enum ePDOCContextChangeType : byte
    {
        kPDOCGState = 0,
        kPDOCContextDrawEnumType = 1,
        kPDOCContextNonOCDrawing = 2,
        kPDOCContextIntent = 3,
        kPDOCContextInit = 4,
        kPDOC_LastContextChangeType = 4,
    }

    public enum ePDOCContextInitPolicy : byte
    {
        kOCCInit_OFF = 0,
        kOCCInit_ON = 1,
        kOCCInit_FromOtherContext = 2,
        kOCCInit_FromConfig = 3,
    }

    /// <summary>
    /// kPDOC_LastDrawEnumType shares 2 with kPDOC_NoOC, so ToString on 2 can return either name.
    /// </summary>
    public enum ePDOCDrawEnumType : byte
    {
        kPDOC_VisibleOC = 0,
        kPDOC_AllOC = 1,
        kPDOC_NoOC = 2,
        kPDOC_LastDrawEnumType = 2,
    }

    /// <summary>
    /// Four exclusive byte-based policies, 0 to 3.
    /// </summary>
    public enum ePDOCMDVisPolicy : byte
    {
        kOCMDVisibility_AllOn = 0,
        kOCMDVisibility_AnyOn = 1,
        kOCMDVisibility_AnyOff = 2,
        kOCMDVisibility_AllOff = 3,
    }

    /// <summary>
    /// Short-based sequential operations 0 to 14, not bits, so combining them with | yields
    /// unrelated values.
    /// </summary>
    public enum ePDOperation : short
    {
        pdOpInsertPages = 0,
        pdOpDeletePages = 1,
        pdOpReplacePages = 2,
        pdOpMovePages = 3,
        pdOpRotatePages = 4,
        pdOpCropPages = 5,
        pdOpAddResources = 6,
        pdOpRemoveResources = 7,
        pdOpAddContents = 8,
        pdOpRemoveContents = 9,
        pdOpSetMediaBox = 10,
        pdOpSetBleedBox = 11,
        pdOpSetTrimBox = 12,
        pdOpSetArtBox = 13,
        pdOpSetTabOrder = 14,
    }

    /// <summary>
    /// kPDNumAreas = 2 counts the two areas numbered 0 and 1.
    /// </summary>
    public enum ePDPageArea : short
    {
        kPDPageArea = 0,
        kPDClipArea = 1,
        kPDNumAreas = 2,
    }
}
