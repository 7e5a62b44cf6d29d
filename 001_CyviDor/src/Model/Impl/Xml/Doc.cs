using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using System;
using System.Linq;
using System.Xml;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Root element of the model for one PDF document. Its state lives entirely in string
    /// attributes and in structural child elements created during Init, so every getter reads from
    /// those rather than from fields. Numeric and flag attributes are stored as text, so each
    /// setter and getter pair has to agree on the format.
    /// </summary>
    public sealed class Doc : EnumerableModelElement, IInternalDoc
    {
        #region Public static fields

        /// <summary>
        /// String constant for the name of a Doc element
        /// </summary>
        public static readonly string ModelElementTypeName
            = ModelUtil.GetElementTypeName(ElementType.Doc);

        /// <summary>
        /// The string constant for the name of the SessionID attribute
        /// </summary>
        public static readonly string SessionIDAttributeName
            = "SessionID";

        /// <summary>
        /// The string constant for the name of the numPages attribute
        /// </summary>
        public static readonly string NumOfPagesAttributeName
            = "numPages";

        /// <summary>
        /// The string constant for the name of the filePath attribute
        /// </summary>
        public static readonly string FilePathAttributeName
            = "filePath";

        /// <summary>
        /// The string constant for the name of the pdfVersion attribute
        /// </summary>
        public static readonly string PdfVersionAttributeName
            = "pdfVersion";

        /// <summary>
        /// The string constant for the name of the original layout mode attribute
        /// </summary>
        public static readonly string OriginalLayoutModeAttributeName
            = "layoutMode";

        /// <summary>
        /// The string constant for the name of the original zoom attribute
        /// </summary>
        public static readonly string OriginalZoomAttributeName
            = "zoom";

        /// <summary>
        /// The string constant for the name of the original zoom type attribute
        /// </summary>
        public static readonly string OriginalZoomTypeAttributeName
            = "zoomType";

        /// <summary>
        /// The string constant for the name of the original rotate attribute
        /// </summary>
        public static readonly string OriginalRotateAttributeName
            = "rotate";

        /// <summary>
        /// The string constant for the name of the hasDefaultOCG attribute
        /// </summary>
        public static readonly string HasDefaultOptionalContentConfigAttributeName
            = "hasDefaultOCG";

        /// <summary>
        /// The string constant for the name of the hasOCP attribute
        /// </summary>
        public static readonly string HasOptionalContentPropertiesAttributeName
            = "hasOCP";

        #endregion Public static fields

        #region Constructors and destructors

        /// <summary>
        /// Creates a new Doc, associated with the given model
        /// </summary>
        /// <param name="model">The model to which this item should be associated</param>
        public Doc(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            // The constructor body has nothing to do beyond logging. Attributes and children are
            // set up in Init, which the class comment says the constructor runs.
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Doc", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Doc", "Finish");
        }

        #endregion Constructors and destructors

        #region Public methods

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The ModelElementType.Doc</returns>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetElementType", "Finish");
            return ElementType.Doc;
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Initializes the element. This method is executed by the constructor.
        /// </summary>
        /// <param name="model">The model to which this item should be associated</param>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Init", "Begin");
            
            // Base initialization runs before any attribute or child is added here, so
            // SetAttribute and SetStructuralElement act on an element already tied to the model.
            base.Init(model);

            // give the session ID attribute a default value
            this.SetAttribute(SessionIDAttributeName, string.Empty);

            // Every attribute gets an empty default, so the Attributes indexer lookups in the
            // getters and setters find an existing attribute. Until the matching setter runs, the
            // integer getters throw on these defaults. The string getters return an empty string
            // instead.
            this.SetAttribute(NumOfPagesAttributeName, string.Empty);
            this.SetAttribute(FilePathAttributeName, string.Empty);
            this.SetAttribute(PdfVersionAttributeName, string.Empty);

            this.SetAttribute(OriginalLayoutModeAttributeName, string.Empty);
            this.SetAttribute(OriginalZoomAttributeName, string.Empty);
            this.SetAttribute(OriginalZoomTypeAttributeName, string.Empty);
            this.SetAttribute(OriginalRotateAttributeName, string.Empty);
            // An empty flag reads as false in the Has... methods, so a fresh Doc reports no
            // optional content until one of the SetHas... methods writes "1".
            this.SetAttribute(HasDefaultOptionalContentConfigAttributeName, string.Empty);
            this.SetAttribute(HasOptionalContentPropertiesAttributeName, string.Empty);

            // create child elements
            this.SetStructuralElement(ElementType.MetaData, model);
            // All structural children are created unconditionally. The typed getters below cast
            // whatever the indexer returns for the matching type name, so they depend on each of
            // these calls having run.
            this.SetStructuralElement(ElementType.OCConfigs, model);
            // The single OCConfig child backs GetDefaultOptionalContentConfig, while OCConfigs
            // backs GetOptionalContentConfigs. Both exist even when the document has no optional
            // content.
            this.SetStructuralElement(ElementType.OCConfig, model);
            this.SetStructuralElement(ElementType.Threads, model);
            this.SetStructuralElement(ElementType.Fonts, model);
            this.SetStructuralElement(ElementType.Bookmarks, model);
            this.SetStructuralElement(ElementType.RoleMap, model);
            this.SetStructuralElement(ElementType.UntaggedContent, model);
            this.SetStructuralElement(ElementType.Tags, model);
            this.SetStructuralElement(ElementType.NamedDestinations, model);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "Init", "Finish");

        }

        #endregion Protected methods

        /// <summary>
        /// Sets the doc's ID and updates the element infos of its structural children
        /// </summary>
        /// <param name="newID">The unique element ID to be set.</param>
        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetID", "Begin");
            
            // The base ID has to be set first. SetStructuralChildrenModelElementInfos then
            // refreshes the children, so running it earlier would leave them with infos built from
            // the old ID.
            base.SetID(newID);
            // Children are created once in Init and kept, so their infos must be refreshed
            // whenever the doc's ID changes, not only on creation.
            this.SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetID", "Finish");

        }

        #region IDoc Members

        /// <summary>
        /// Returns the session id for this document
        /// </summary>
        /// <returns>The session ID</returns>
        public string GetSessionID()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetSessionID", "Begin");
            // Returns an empty string until SetSessionID has been called, because Init sets that
            // as the default.
            string result = this.Attributes[SessionIDAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetSessionID", "Finish");
            return result;

        }

        /// <summary>
        /// Sets the session ID for this document.
        /// </summary>
        /// <param name="newSessionID">The current session ID for this document</param>
        public void SetSessionID(string newSessionID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetSessionID", "Begin");
            this.Attributes[SessionIDAttributeName].Value = newSessionID;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetSessionID", "Finish");

        }

        /// <summary>
        /// Returns the metadata element for this document
        /// </summary>
        /// <returns>The MetaData element</returns>
        public IMetaData GetMetadata()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetMetadata", "Begin");
            // The cast assumes the child registered under this type name is the MetaData element
            // created in Init. A child of another type under the same name would make this throw
            // InvalidCastException.
            var result = (IMetaData)this[MetaData.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetMetadata", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the fonts element for this document
        /// </summary>
        /// <returns>The Fonts element</returns>
        public IFonts GetFonts()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetFonts", "Begin");
            var result = (IFonts)this[Fonts.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetFonts", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the Bookmarks element for this document
        /// </summary>
        /// <returns>The Bookmarks element</returns>
        public IBookmarks GetBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetBookmarks", "Begin");
            var result = (IBookmarks)this[Bookmarks.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetBookmarks", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the RoleMap element for this document
        /// </summary>
        /// <returns>The RoleMap element</returns>
        public IRoleMap GetRoleMap()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetRoleMap", "Begin");
            
            var result = (IRoleMap)this[RoleMap.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetRoleMap", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the UntaggedContent element for this document
        /// </summary>
        /// <returns>The UntaggedContent element</returns>
        public IUntaggedContent GetUntaggedContent()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetUntaggedContent", "Begin");
            
            var result = (IUntaggedContent)this[UntaggedContent.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetUntaggedContent", "Finish");
            return result;
        }

        /// <summary>
        /// Sets the number of pages for this document
        /// </summary>
        /// <param name="numPages">The number of pages</param>
        public void SetNumberOfPages(int numPages)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetNumberOfPages", "Begin");
            
            var NumberOfPages = this.Attributes[NumOfPagesAttributeName];
            // Stored as text so it can round-trip through XmlConvert.ToInt32 in GetNumberOfPages.
            // For example, 0 is stored as "0" and reads back as 0.
            NumberOfPages.Value = numPages.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetNumberOfPages", "Finish");

        }

        /// <summary>
        /// Sets the path at which the acrobat file holding the pdf document is located
        /// </summary>
        /// <param name="acrobatFilePath">Acrobat Internal File Path</param>
        public void SetAcrobatFilePath(string acrobatFilePath)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetAcrobatFilePath", "Begin");
            var filePath = this.Attributes[FilePathAttributeName];
            filePath.Value = acrobatFilePath;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetAcrobatFilePath", "Finish");

        }

        /// <summary>
        /// Retrieves the number of pages for the document.
        /// </summary>
        /// <returns>The number of pages for the document.</returns>
        public int GetNumberOfPages()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNumberOfPages", "Begin");
            // Init stores an empty string here, and XmlConvert.ToInt32 throws a FormatException on
            // an empty string. Call SetNumberOfPages before this getter. Values written by
            // SetNumberOfPages read back unchanged; for example, 12 is stored as "12" and returns
            // 12.
            int result = XmlConvert.ToInt32(Attributes[NumOfPagesAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNumberOfPages", "Finish");
            return result;

        }

        /// <summary>
        /// Gets the path at which the acrobat file holding the pdf document is located.
        /// </summary>
        /// <returns>Path to the acrobat file</returns>
        public string GetAcrobatFilePath()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetAcrobatFilePath", "Begin");
            // Returns an empty string until SetAcrobatFilePath has been called. No format check is
            // applied to the stored path.
            var result = Attributes[FilePathAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetAcrobatFilePath", "Finish");
            return result;

        }

        /// <summary>
        /// Retrieves the pdf version for the document
        /// </summary>
        /// <returns>The pdf version</returns>
        public string GetPdfVersion()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetPdfVersion", "Begin");
            // Returned as stored, with no parsing. An empty string means SetPdfVersion has not
            // been called.
            var result = Attributes[PdfVersionAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetPdfVersion", "Finish");
            return result;

        }

        /// <summary>
        /// Sets the pdf version for the document
        /// </summary>
        /// <param name="version">Version should be in the form of "1.n".</param>
        public void SetPdfVersion(string version)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetPdfVersion", "Begin");
            // The value is stored as given without validation. The "1.n" form in the parameter
            // comment is not enforced here.
            Attributes[PdfVersionAttributeName].Value = version;
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetPdfVersion", "Finish");

        }

        /// <summary>
        /// Returns the document's layout mode
        /// </summary>
        /// <returns>Original Layout Mode</returns>
        public int GetOriginalLayoutMode()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalLayoutMode", "Begin");
            // Like the other layout getters, this throws a FormatException until
            // SetOriginalLayoutMode has replaced the empty default from Init. XmlConvert.ToInt32
            // also accepts surrounding whitespace, so " 2 " reads back as 2.
            int result = XmlConvert.ToInt32(this.Attributes[OriginalLayoutModeAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalLayoutMode", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the document's zoom
        /// </summary>
        /// <returns>Original Zoom</returns>
        public int GetOriginalZoom()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoom", "Begin");
            
            // Throws a FormatException until SetOriginalZoom has been called, because the default
            // set in Init is an empty string.
            int result = XmlConvert.ToInt32(this.Attributes[OriginalZoomAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoom", "Finish");
            return result;

        }

        /// <summary>
        /// Returns document's zoom type
        /// </summary>
        /// <returns>Original Zoom Type</returns>
        public int GetOriginalZoomType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoomType", "Begin");
            // Throws a FormatException until SetOriginalZoomType has been called, because the
            // default set in Init is an empty string.
            int result = XmlConvert.ToInt32(this.Attributes[OriginalZoomTypeAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalZoomType", "Finish");
            return result;

        }

        /// <summary>
        /// Returns document's rotation
        /// </summary>
        /// <returns>Original Rotation</returns>
        public int GetOriginalRotate()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalRotate", "Begin");
            // Throws a FormatException until SetOriginalRotate has been called, because the
            // default set in Init is an empty string.
            int result = XmlConvert.ToInt32(this.Attributes[OriginalRotateAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOriginalRotate", "Finish");
            return result;

        }

        /// <summary>
        /// Sets Layout Mode from document's root open action dictionary
        /// </summary>
        public void SetOriginalLayoutMode(int originalLayoutMode)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalLayoutMode", "Begin");
            
            var originalLayoutModeAttirbute = Attributes[OriginalLayoutModeAttributeName];
            // Stored as text so GetOriginalLayoutMode can parse it back with XmlConvert.ToInt32.
            // For example, 2 is stored as "2".
            originalLayoutModeAttirbute.Value = originalLayoutMode.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalLayoutMode", "Finish");

        }

        /// <summary>
        /// Sets Zoom from document's root open action dictionary
        /// </summary>
        public void SetOriginalZoom(int originalZoom)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoom", "Begin");
            var originalPagelLayoutAttirbute = Attributes[OriginalZoomAttributeName];
            // Stored as text for GetOriginalZoom to parse back. For example, 100 is stored as
            // "100" and reads back as 100.
            originalPagelLayoutAttirbute.Value = originalZoom.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoom", "Finish");

        }

        /// <summary>
        /// Sets ZoomType from document's root open action dictionary
        /// </summary>
        public void SetOriginalZoomType(int originalZoomType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoomType", "Begin");
            var originalZoomTypeAttirbute = Attributes[OriginalZoomTypeAttributeName];
            // Stored as text and read back with XmlConvert.ToInt32 by GetOriginalZoomType.
            originalZoomTypeAttirbute.Value = originalZoomType.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalZoomType", "Finish");

        }

        /// <summary>
        /// Sets rotation from document's root open action dictionary
        /// </summary>
        public void SetOriginalRotate(int originalRotate)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalRotate", "Begin");
            var originalZoomTypeAttirbute = Attributes[OriginalRotateAttributeName];
            // Stored as text and read back by GetOriginalRotate. For example, 90 is stored as "90"
            // and returns 90.
            originalZoomTypeAttirbute.Value = originalRotate.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetOriginalRotate", "Finish");

        }

        /// <summary>
        ///  Returns the default optional content config for this document
        /// </summary>
        public IOptionalContentConfig GetDefaultOptionalContentConfig()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetDefaultOptionalContentConfig", "Begin");
            // Returns the OCConfig child from Init whether or not the default-config flag is set,
            // so callers should check HasDefaultOptionalContentConfig first.
            var result = (IOptionalContentConfig)this[OptionalContentConfig.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetDefaultOptionalContentConfig", "Finish");
            return result;
        }

        /// <summary>
        /// Returns the optional content configs
        /// </summary>
        public IOptionalContentConfigs GetOptionalContentConfigs()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOptionalContentConfigs", "Begin");
            var result = (IOptionalContentConfigs)this[OptionalContentConfigs.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetOptionalContentConfigs", "Finish");
            return result;

        }

        /// <summary>
        /// Set whether the document has optional content properties
        /// </summary>
        /// <param name="hasOptionalContentProperties">True if the document has optional content properties</param>
        public void SetHasOptionalContentProperties(bool hasOptionalContentProperties)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasOptionalContentProperties", "Begin");
            // Written as "1" or "0" rather than bool.ToString(), because
            // HasOptionalContentProperties compares against "1". Writing "True" would read back as
            // false.
            this.Attributes[HasOptionalContentPropertiesAttributeName].Value = hasOptionalContentProperties ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasOptionalContentProperties", "Finish");

        }

        /// <summary>
        /// Set whether the document has a default optional content config
        /// </summary>
        /// <param name="hasDefaultOptionalContentConfig">True if the document has a default optional content config</param>
        public void SetHasDefaultOptionalContentConfig(bool hasDefaultOptionalContentConfig)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasDefaultOptionalContentConfig", "Begin");
            // Must stay "1"/"0" to match the comparison in HasDefaultOptionalContentConfig. Any
            // other encoding reads back as false.
            this.Attributes[HasDefaultOptionalContentConfigAttributeName].Value = hasDefaultOptionalContentConfig ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "SetHasDefaultOptionalContentConfig", "Finish");

        }

        /// <summary>
        /// Returns true iff the document has optional content properties
        /// </summary>
        public bool HasOptionalContentProperties()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasOptionalContentProperties", "Begin");
            // Only the exact string "1" counts as true. The empty default from Init, "0", and any
            // other text all read as false, so a document whose flag was never set reports no
            // optional content properties.
            bool result = this.Attributes[HasOptionalContentPropertiesAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasOptionalContentProperties", "Finish");
            return result;
        }

        /// <summary>
        /// Returns true iff the document has a default optional content config
        /// </summary>
        public bool HasDefaultOptionalContentConfig()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasDefaultOptionalContentConfig", "Begin");
            // Only the exact string "1" counts as true. An unset flag reads as false, even though
            // Init always creates an OCConfig child, so GetDefaultOptionalContentConfig still
            // returns an element in that case.
            bool result = this.Attributes[HasDefaultOptionalContentConfigAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "HasDefaultOptionalContentConfig", "Finish");
            return result;
        }

        /// <summary>
        /// Returns the Threads for this document
        /// </summary>
        /// <returns>The Threads Element</returns>
        public IThreads GetThreads()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetThreads", "Begin");
            var result = (IThreads)this[Threads.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetThreads", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the named destinations for this document
        /// </summary>
        public INamedDestinations GetNamedDestinations()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNamedDestinations", "Begin");
            var result = (INamedDestinations)this[NamedDestinations.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetNamedDestinations", "Finish");
            return result;

        }

        /// <summary>
        /// Returns the Tags element for this document
        /// </summary>
        /// <returns>The Tags element</returns>
        public ITags GetTags()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetTags", "Begin");

            // Cast of the Tags child created in Init. The getter never creates an element, so it
            // always returns the same instance for this Doc.
            var result = (ITags)this[Tags.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", "Doc", "GetTags", "Finish");
            return result;
        }

        #endregion
    }
}
