/*
 * Doc holds document-level state for the model in two kinds of storage. Scalar attributes live in
 * private fields behind plain get and set methods: session ID, page count, file path, PDF version,
 * the original layout, zoom, zoom type and rotation, and two optional-content flags. Child
 * structural elements (metadata, optional-content configs, threads, fonts, bookmarks, role map,
 * untagged content, tags and named destinations) are created in Init through the base
 * SetStructuralElement, cast to their interfaces, and then handed out by getters. SetID passes the
 * new ID on to those children after the base assigns it. Each method logs a Begin and a Finish
 * entry to the ActionLogger singleton around its work.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj {
    /// <summary>
    /// Sealed, so the Init, SetID and GetElementType overrides below are the final ones for
    /// document elements.
    /// </summary>
    public sealed class Doc : EnumerableModelElement, IInternalDoc {
        /// <summary>
        /// Computed once from ElementType.Doc through ModelUtil and passed to the base constructor
        /// as this element's type name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Doc);
        /// <summary>
        /// These attribute names are exact, case-sensitive strings: SessionID is capitalised, while
        /// the others use camel case and some are shorter than their field names, such as hasOCP
        /// and hasDefaultOCG.
        /// </summary>
        public static readonly string SessionIDAttributeName = "SessionID";
        public static readonly string NumOfPagesAttributeName = "numPages";
        public static readonly string FilePathAttributeName = "filePath";
        public static readonly string PdfVersionAttributeName = "pdfVersion";
        public static readonly string OriginalLayoutModeAttributeName = "layoutMode";
        public static readonly string OriginalZoomAttributeName = "zoom";
        public static readonly string OriginalZoomTypeAttributeName = "zoomType";
        public static readonly string OriginalRotateAttributeName = "rotate";
        public static readonly string HasDefaultOptionalContentConfigAttributeName = "hasDefaultOCG";
        public static readonly string HasOptionalContentPropertiesAttributeName = "hasOCP";

        /// <summary>
        /// Each of these counts and view settings starts at -1, meaning not yet set. The setters
        /// store any value, so an explicit -1 cannot be told apart from never set.
        /// </summary>
        private int numPages = -1;
        private int originalLayoutMode = -1;
        private int originalZoom = -1;
        private int originalZoomType = -1;
        private int originalRotate = -1;

        /// <summary>
        /// Both flags start false and change only through their setters. Nothing here derives them
        /// from whether the optional-content config objects exist.
        /// </summary>
        private bool hasOptionalContentProperties;
        private bool hasDefaultOptionalContentConfig;

        /// <summary>
        /// These strings start empty rather than null, so their getters return "" until set. The
        /// setters store whatever they receive, null included.
        /// </summary>
        private string sessionID = string.Empty;
        private string acrobatFilePath = string.Empty;
        private string pdfVersion = string.Empty;

        /// <summary>
        /// These children stay null until Init assigns them, so every child getter returns null if
        /// called before Init has run.
        /// </summary>
        private IMetaData metaData;
        private IOptionalContentConfigs optionalContentConfigs;
        private IOptionalContentConfig defaultOptionalContentConfig;
        private IThreads threads;
        private IFonts fonts;
        private IBookmarks bookmarks;
        private IRoleMap roleMap;
        private IUntaggedContent untaggedContent;
        private ITags tags;
        private INamedDestinations namedDestinations;

        /// <summary>
        /// The constructor only logs. The type name goes to the base, and the child elements come
        /// from Init, not from here.
        /// </summary>
        public Doc(IInternalModel model) : base(ModelElementTypeName, model) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Doc", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Doc", "Finish");
        }

        /// <summary>
        /// Reports ElementType.Doc, the same type used to build ModelElementTypeName.
        /// </summary>
        public override ElementType GetElementType() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetElementType", "Finish");
            return ElementType.Doc;
        }

        /// <summary>
        /// The base initialisation runs first, then each child is requested by its ElementType. If
        /// SetStructuralElement returns an object that does not implement the cast interface, the
        /// cast throws InvalidCastException. A null result passes the cast and leaves that field
        /// null.
        /// </summary>
        protected override void Init(IInternalModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Init", "Begin");

            base.Init(model);

            metaData = (IMetaData)SetStructuralElement(ElementType.MetaData, model);
            optionalContentConfigs = (IOptionalContentConfigs)SetStructuralElement(ElementType.OCConfigs, model);
            // The default config is a separate child from the optionalContentConfigs collection.
            // Creating it here does not set hasDefaultOptionalContentConfig, which changes only
            // through its setter.
            defaultOptionalContentConfig = (IOptionalContentConfig)SetStructuralElement(ElementType.OCConfig, model);
            threads = (IThreads)SetStructuralElement(ElementType.Threads, model);
            fonts = (IFonts)SetStructuralElement(ElementType.Fonts, model);
            bookmarks = (IBookmarks)SetStructuralElement(ElementType.Bookmarks, model);
            roleMap = (IRoleMap)SetStructuralElement(ElementType.RoleMap, model);
            untaggedContent = (IUntaggedContent)SetStructuralElement(ElementType.UntaggedContent, model);
            tags = (ITags)SetStructuralElement(ElementType.Tags, model);
            namedDestinations = (INamedDestinations)SetStructuralElement(ElementType.NamedDestinations, model);

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Init", "Finish");
        }

        /// <summary>
        /// The base assigns the ID first, and SetStructuralChildrenModelElementInfos runs after it,
        /// so it works with the updated ID. Swapping the two calls would run it against the
        /// previous ID.
        /// </summary>
        public override void SetID(int newID) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetID", "Begin");

            base.SetID(newID);

            SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetID", "Finish");
        }

        /// <summary>
        /// Returns "" until SetSessionID has been called.
        /// </summary>
        public string GetSessionID() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetSessionID", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetSessionID", "Finish");
            return sessionID;
        }

        /// <summary>
        /// Stores the value as given, with no check for null or empty.
        /// </summary>
        public void SetSessionID(string newSessionID) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetSessionID", "Begin");

            sessionID = newSessionID;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetSessionID", "Finish");
        }

        /// <summary>
        /// Returns the object Init stored for ElementType.MetaData, the same instance on every
        /// call, or null before Init.
        /// </summary>
        public IMetaData GetMetadata() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetMetadata", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetMetadata", "Finish");
            return metaData;
        }

        /// <summary>
        /// Returns the fonts child stored by Init, or null before Init.
        /// </summary>
        public IFonts GetFonts() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetFonts", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetFonts", "Finish");
            return fonts;
        }

        /// <summary>
        /// Returns the bookmarks child stored by Init, or null before Init.
        /// </summary>
        public IBookmarks GetBookmarks() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetBookmarks", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetBookmarks", "Finish");
            return bookmarks;
        }

        /// <summary>
        /// Returns the role map child stored by Init, or null before Init.
        /// </summary>
        public IRoleMap GetRoleMap() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetRoleMap", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetRoleMap", "Finish");
            return roleMap;
        }

        /// <summary>
        /// Returns the untagged-content child stored by Init, or null before Init.
        /// </summary>
        public IUntaggedContent GetUntaggedContent() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetUntaggedContent", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetUntaggedContent", "Finish");
            return untaggedContent;
        }

        /// <summary>
        /// Returns the tags child stored by Init, or null before Init.
        /// </summary>
        public ITags GetTags() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetTags", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetTags", "Finish");
            return tags;
        }

        /// <summary>
        /// There is no range check. For example, 0 is stored as 0 and is distinct from the -1
        /// default, and negative values are kept as is.
        /// </summary>
        public void SetNumberOfPages(int numPages) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetNumberOfPages", "Begin");

            this.numPages = numPages;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetNumberOfPages", "Finish");
        }

        /// <summary>
        /// The path is kept only as a string; no file is opened or checked here.
        /// </summary>
        public void SetAcrobatFilePath(string acrobatFilePath) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetAcrobatFilePath", "Begin");

            this.acrobatFilePath = acrobatFilePath;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetAcrobatFilePath", "Finish");
        }

        /// <summary>
        /// Returns -1 until SetNumberOfPages has run.
        /// </summary>
        public int GetNumberOfPages() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNumberOfPages", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNumberOfPages", "Finish");
            return numPages;
        }

        /// <summary>
        /// Returns "" until SetAcrobatFilePath has run.
        /// </summary>
        public string GetAcrobatFilePath() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetAcrobatFilePath", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetAcrobatFilePath", "Finish");
            return acrobatFilePath;
        }

        /// <summary>
        /// Returns the empty string until SetPdfVersion is called.
        /// </summary>
        public string GetPdfVersion() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetPdfVersion", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetPdfVersion", "Finish");
            return pdfVersion;
        }

        /// <summary>
        /// Stores the version text unparsed and unchecked.
        /// </summary>
        public void SetPdfVersion(string version) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetPdfVersion", "Begin");

            pdfVersion = version;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetPdfVersion", "Finish");
        }

        /// <summary>
        /// Returns -1 until SetOriginalLayoutMode runs. The meaning of the number is left to the
        /// callers that set it.
        /// </summary>
        public int GetOriginalLayoutMode() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalLayoutMode", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalLayoutMode", "Finish");
            return originalLayoutMode;
        }

        /// <summary>
        /// Returns -1 until SetOriginalZoom runs.
        /// </summary>
        public int GetOriginalZoom() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoom", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoom", "Finish");
            return originalZoom;
        }

        /// <summary>
        /// Returns -1 until SetOriginalZoomType runs.
        /// </summary>
        public int GetOriginalZoomType() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoomType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoomType", "Finish");
            return originalZoomType;
        }

        /// <summary>
        /// Returns -1 until SetOriginalRotate runs.
        /// </summary>
        public int GetOriginalRotate() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalRotate", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalRotate", "Finish");
            return originalRotate;
        }

        /// <summary>
        /// This setter and the three that follow overwrite the -1 default with any int,
        /// unvalidated.
        /// </summary>
        public void SetOriginalLayoutMode(int originalLayoutMode) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalLayoutMode", "Begin");

            this.originalLayoutMode = originalLayoutMode;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalLayoutMode", "Finish");
        }

        public void SetOriginalZoom(int originalZoom) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoom", "Begin");

            this.originalZoom = originalZoom;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoom", "Finish");
        }

        public void SetOriginalZoomType(int originalZoomType) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoomType", "Begin");

            this.originalZoomType = originalZoomType;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoomType", "Finish");
        }

        public void SetOriginalRotate(int originalRotate) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalRotate", "Begin");

            this.originalRotate = originalRotate;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalRotate", "Finish");
        }

        /// <summary>
        /// Returns what Init stored for ElementType.OCConfig, regardless of
        /// HasDefaultOptionalContentConfig. The flag and this object are set separately, so one
        /// does not imply the other here.
        /// </summary>
        public IOptionalContentConfig GetDefaultOptionalContentConfig() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetDefaultOptionalContentConfig", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetDefaultOptionalContentConfig", "Finish");
            return defaultOptionalContentConfig;
        }

        /// <summary>
        /// Returns the config collection stored by Init, or null before Init.
        /// </summary>
        public IOptionalContentConfigs GetOptionalContentConfigs() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOptionalContentConfigs", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOptionalContentConfigs", "Finish");
            return optionalContentConfigs;
        }

        /// <summary>
        /// Only records the flag; no child element is created or removed.
        /// </summary>
        public void SetHasOptionalContentProperties(bool hasOptionalContentProperties) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasOptionalContentProperties", "Begin");

            this.hasOptionalContentProperties = hasOptionalContentProperties;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasOptionalContentProperties", "Finish");
        }

        /// <summary>
        /// Only records the flag; defaultOptionalContentConfig is left as Init set it.
        /// </summary>
        public void SetHasDefaultOptionalContentConfig(bool hasDefaultOptionalContentConfig) {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasDefaultOptionalContentConfig", "Begin");

            this.hasDefaultOptionalContentConfig = hasDefaultOptionalContentConfig;

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasDefaultOptionalContentConfig", "Finish");
        }

        /// <summary>
        /// Returns false until SetHasOptionalContentProperties has run.
        /// </summary>
        public bool HasOptionalContentProperties() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasOptionalContentProperties", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasOptionalContentProperties", "Finish");
            return hasOptionalContentProperties;
        }

        /// <summary>
        /// Returns false until SetHasDefaultOptionalContentConfig has run.
        /// </summary>
        public bool HasDefaultOptionalContentConfig() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasDefaultOptionalContentConfig", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasDefaultOptionalContentConfig", "Finish");
            return hasDefaultOptionalContentConfig;
        }

        /// <summary>
        /// Returns the threads child stored by Init, or null before Init.
        /// </summary>
        public IThreads GetThreads() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetThreads", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetThreads", "Finish");
            return threads;
        }

        /// <summary>
        /// Returns the named-destinations child stored by Init, or null before Init.
        /// </summary>
        public INamedDestinations GetNamedDestinations() {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNamedDestinations", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNamedDestinations", "Finish");
            return namedDestinations;
        }
    }
}
