namespace CyviDor.Model.Impl.Obj
{
    #region

    using CyviDor.Model.Impl.Common;

    using LoggerLibrary;

    #endregion

    /// <summary>
    /// class for holding information about a document's meta data
    /// </summary>
    public class MetaData : EnumerableModelElement, IMetaData
    {
        /// <summary>
        /// This element's name
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.MetaData);

        /// <summary>
        /// The title element name
        /// </summary>
        public static readonly string TitleElementName = ModelUtil.GetElementTypeName(ElementType.Title);

        /// <summary>
        /// The author element name
        /// </summary>
        public static readonly string AuthorElementName = ModelUtil.GetElementTypeName(ElementType.Author);

        /// <summary>
        /// The subject element name
        /// </summary>
        public static readonly string SubjectElementName = ModelUtil.GetElementTypeName(ElementType.Subject);

        /// <summary>
        /// The keywords element name
        /// </summary>
        public static readonly string KeywordsElementName = ModelUtil.GetElementTypeName(ElementType.Keywords);

        /// <summary>
        /// The document language element name
        /// </summary>
        public static readonly string DocLangElementName = ModelUtil.GetElementTypeName(ElementType.DocLang);

        /// <summary>
        /// The display doc title element name
        /// </summary>
        public static readonly string DisplayDocTitleElementName =
            ModelUtil.GetElementTypeName(ElementType.DisplayDocTitle);

        /// <summary>
        /// The suspects attribute name
        /// </summary>
        public static readonly string SuspectsElementName = ModelUtil.GetElementTypeName(ElementType.Suspects);

        /// <summary>
        /// The XMP element name
        /// </summary>
        public static readonly string XMPElementName = ModelUtil.GetElementTypeName(ElementType.XMP);

        /// <summary>
        /// The has document language attribute name
        /// </summary>
        public static readonly string HasDocLangAttributeName = "hasDocLang";

        /// <summary>
        /// The is PDFUA compliant attribute name
        /// </summary>
        public static readonly string IsPDFUACompliantAttributeName = "isPDFUACompliant";

        /// <summary>
        /// Is the OBNERIA Compliant attribute name.
        /// </summary>
        public static readonly string IsOBNERIACompliantAttributeName = "isOBNERIACompliant";

        /// <summary>
        /// Is the OBNERIA2018 Compliant attribute name.
        /// </summary>
        public static readonly string IsOBNERIA2018CompliantAttributeName = "isOBNERIA2018Compliant";

        /// <summary>
        /// Is the WCAG 2 Compliant attribute name.
        /// </summary>
        public static readonly string IsWCAG2CompliantAttributeName = "isWCAG2Compliant";

        /// <summary>
        /// Is the WCAG 2.1 Compliant attribute name.
        /// </summary>
        public static readonly string IsWCAG2_1CompliantAttributeName = "isWCAG2_1Compliant";

        /// <summary>
        /// Is the Section508 Compliant attribute name.
        /// </summary>
        public static readonly string IsSection508CompliantAttributeName = "isSection508Compliant";

        /// <summary>
        /// The has dispDocTitle attribute name
        /// </summary>
        public static readonly string HasDisplayDocTitleAttributeName = "hasDispDocTitle";

        /// <summary>
        /// The has meta data title attribute name
        /// </summary>
        public static readonly string HasDCTitleAttributeName = "hasDCTitle";

        /// <summary>
        /// The is marked attribute name
        /// </summary>
        public static readonly string IsMarkedAttributeName = "isMarked";

        /// <summary>
        /// Does the document have a language
        /// </summary>
        private bool hasLanguage = false;

        /// <summary>
        /// Is the document PDFUA Compliant?
        /// </summary>
        private bool isPDFUACompliant = false;

        /// <summary>
        /// Is the document OBNERIA Compliant?
        /// </summary>
        private bool isOBNERIACompliant = false;

        /// <summary>
        /// Is the document OBNERIA2018 Compliant?
        /// </summary>
        private bool isOBNERIA2018Compliant = false;

        /// <summary>
        /// Is the document WCAG2 Compliant?
        /// </summary>
        private bool isWCAG2Compliant = false;

        /// <summary>
        /// Is the document Section 508 compliant?
        /// </summary>
        private bool isSection508Compliant = false;

        /// <summary>
        /// Is the document WCAG2_1 Compliant?
        /// </summary>
        private bool isWCAG2_1Compliant = false;

        /// <summary>
        /// Is the document WCAG2_2 Compliant?
        /// </summary>
        private bool isWCAG2_2Compliant = false;

        /// <summary>
        /// Is the document marked in the STag Tree?
        /// </summary>
        private bool isMarked = false;

        /// <summary>
        /// Does the document have a title set in the PDFs Document Information?
        /// </summary>
        private bool hasDispDocTitle = false;

        /// <summary>
        /// Does the document have a title set in the PDFs Document Metadata?
        /// </summary>
        private bool hasDCTitle = false;

        /// <summary>
        /// The document's title element
        /// </summary>
        private ITextModelElement title;

        /// <summary>
        /// The document's author element
        /// </summary>
        private ITextModelElement author;

        /// <summary>
        /// The document's subject element
        /// </summary>
        private ITextModelElement subject;

        /// <summary>
        /// The document's keywords element
        /// </summary>
        private ITextModelElement keywords;   

        /// <summary>
        /// The document's language element
        /// </summary>
        private ITextModelElement docLang;    

        /// <summary>
        /// The document's display doc title element
        /// </summary>
        private ITextModelElement displayDocTitle;

        /// <summary>
        /// The document's suspect element
        /// </summary>
        private ITextModelElement suspects;

        /// <summary>
        /// The document's XMP element
        /// </summary>
        private ITextModelElement xmp;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaData"/> class.
        /// </summary>
        /// <param name="model">Internal model</param>
        public MetaData(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "MetaData", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "MetaData", "Finish");
        }

        /// <inheritdoc />
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetElementType", "Finish");
            return ElementType.MetaData;
        }

        /// <inheritdoc />
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "Init", "Begin");

            // The base initialisation runs first so the element is set up before its structural
            // children are attached to it.
            base.Init(model);

            // Each child is created through SetStructuralElement and cast to ITextModelElement;
            // the cast throws InvalidCastException if the element built for a type does not
            // implement ITextModelElement. These eight fields stay null until Init runs, so every
            // getter and setter below that reads them depends on Init having completed.
            this.title = (ITextModelElement)this.SetStructuralElement(ElementType.Title, model);
            this.author = (ITextModelElement)this.SetStructuralElement(ElementType.Author, model);
            this.subject = (ITextModelElement)this.SetStructuralElement(ElementType.Subject, model);
            this.keywords = (ITextModelElement)this.SetStructuralElement(ElementType.Keywords, model);
            this.docLang = (ITextModelElement)this.SetStructuralElement(ElementType.DocLang, model);
            this.displayDocTitle = (ITextModelElement)this.SetStructuralElement(ElementType.DisplayDocTitle, model);
            this.suspects = (ITextModelElement)this.SetStructuralElement(ElementType.Suspects, model);
            this.xmp = (ITextModelElement)this.SetStructuralElement(ElementType.XMP, model);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "Init", "Finish");
        }

        /// <inheritdoc />
        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetID", "Begin");

            // The base ID is assigned before the children are refreshed, so the child infos are
            // computed from the new ID and not the old one.
            base.SetID(newID);
            // Structural children hold info derived from this element, so it is refreshed after
            // every ID change; skipping it would leave children with the previous ID.
            this.SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetID", "Finish");
        }

        /// <summary>
        /// Get's the text of the document's language element.
        /// </summary>
        /// <returns>The document's language element text</returns>
        public string GetLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetLanguage", "Begin");
            // Throws NullReferenceException if called before Init has created the language
            // element.
            string language = this.docLang.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetLanguage", "Finish");
            return language;
        }

        /// <summary>
        /// Set's the text of the document's language element.
        /// </summary>
        /// <param name="newLanguage">The new document language</param>
        public void SetLanguage(string newLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetLanguage", "Begin");
            this.docLang.SetText(newLanguage);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetLanguage", "Finish");
        }

        /// <summary>
        /// Get's the text for the Title element.
        /// </summary>
        /// <returns>The document's title element text</returns>
        public string GetTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetTitle", "Begin");
            string text = this.title.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetTitle", "Finish");
            return text;
        }

        /// <inheritdoc />
        public void SetTitle(string newTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetTitle", "Begin");
            this.title.SetText(newTitle);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetTitle", "Finish");
        }

        /// <inheritdoc />
        public string GetAuthor()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetAuthor", "Begin");
            string text = this.author.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetAuthor", "Finish");
            return text;
        }

        /// <inheritdoc />
        public void SetAuthor(string newAuthor)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetAuthor", "Begin");
            this.author.SetText(newAuthor);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetAuthor", "Finish");
        }

        /// <inheritdoc />
        public string GetSubject()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetSubject", "Begin");
            string text = this.subject.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetSubject", "Finish");
            return text;
        }

        /// <inheritdoc />
        public void SetSubject(string newSubject)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSubject", "Begin");
            this.subject.SetText(newSubject);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSubject", "Finish");
        }

        /// <inheritdoc />
        public bool IsDisplayDocTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsDisplayDocTitle", "Begin");
            // The display-doc-title element stores the flag as text. Only the exact string "1"
            // counts as true; "0", an empty string, "true" or any other text reads as false.
            bool value = this.displayDocTitle.GetText() == "1";

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsDisplayDocTitle", "Finish");
            return value;
        }

        /// <inheritdoc />
        public void SetDisplayDocTitle(bool newDisplayDocTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetDisplayDocTitle", "Begin");
            // Writes "1" or "0" so that IsDisplayDocTitle reads back the same value; any other
            // encoding would always read as false.
            this.displayDocTitle.SetText(newDisplayDocTitle ? "1" : "0");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetDisplayDocTitle", "Finish");
        }

        /// <summary>
        /// Get's the contents of the keywords element.
        /// </summary>
        /// <returns>
        /// The contents of the keywords element.
        /// </returns>
        public string GetKeywords()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetKeywords", "Begin");
            string text = this.keywords.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetKeywords", "Finish");
            return text;
        }

        /// <inheritdoc />
        public void SetKeywords(string newKeywords)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetKeywords", "Begin");
            this.keywords.SetText(newKeywords);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetKeywords", "Finish");
        }

        /// <inheritdoc />
        public bool HasSuspects()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasSuspects", "Begin");
            // As with the display-doc-title flag, only the exact text "1" means the document has
            // suspects; any other text, including an empty string, means it does not.
            bool value = this.suspects.GetText() == "1";

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasSuspects", "Finish");
            return value;
        }

        /// <inheritdoc />
        public void SetHasSuspects(bool newSuspects)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasSuspects", "Begin");
            // Uses the same "1"/"0" encoding that HasSuspects compares against.
            this.suspects.SetText(newSuspects ? "1" : "0");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasSuspects", "Finish");
        }

        /// <summary>
        /// Has the document's language been set?
        /// </summary>
        /// <returns>The document's has language flag</returns>
        public bool HasLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasLanguage", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasLanguage", "Finish");
            // This flag is kept apart from the language element's text. SetLanguage does not
            // update it, so the caller has to keep the two consistent.
            return this.hasLanguage;
        }

        /// <summary>
        /// Set's the document has language flag.
        /// </summary>
        /// <param name="hasLanguage">Does the document have a language in it's metadata?</param>
        public void SetHasLanguage(bool hasLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasLanguage", "Begin");
            this.hasLanguage = hasLanguage;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasLanguage", "Finish");
        }

        /// <summary>
        /// Get's the contents of the XMP element
        /// </summary>
        /// <returns>The XMP element's string contents</returns>
        public string GetXMP()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetXMP", "Begin");
            string text = this.xmp.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetXMP", "Finish");
            return text;
        }

        /// <summary>
        /// Set the XMP description  on the current document.
        /// </summary>
        /// <param name="xmp">the xmp description</param>
        public void SetXMP(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetXMP", "Begin");

            this.xmp.SetText(xmp);

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetXMP", "Finish");
        }

        /// <summary>
        /// Sets the compliant flag on the document to true or false.
        /// </summary>
        /// <param name="flag">Whether the document is PDF/UA Compliant</param>
        public void SetPdfUACompliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetPdfUACompliant", "Begin");

            this.isPDFUACompliant = flag;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetPdfUACompliant", "Finish");
        }

        /// <summary>
        /// Is the document marked?
        /// </summary>
        /// <returns>The document's marked flag</returns>
        public bool IsMarked() 
        {
            // Unlike its neighbours, this accessor writes no log entries.
            return this.isMarked;
        }

        /// <summary>
        /// Set's the marked flag for the document
        /// </summary>
        /// <param name="flag">flag to set for the document's marked state</param>
        public void SetMarked(bool flag)
        {
            // This setter writes no log entries, unlike the other flag setters.
            this.isMarked = flag;
        }
        
        /// <summary>
        /// Is this document pdf/ua compliant?
        /// </summary>
        /// <returns>The document's is PDFUA compliant flag</returns>
        public bool IsPdfUACompliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsPdfUACompliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsPdfUACompliant", "Finish");
            // All compliance flags start false and change only through their setters; nothing in
            // this class computes them.
            return this.isPDFUACompliant;
        }

        /// <summary>
        /// Has the document's title element been set?
        /// </summary>
        /// <returns>The hasDisplayDocTitle flag</returns>
        public bool HasDisplayDocTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDisplayDocTitle", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDisplayDocTitle", "Finish");
            // This is a separate stored flag, not derived from the display-doc-title element;
            // IsDisplayDocTitle reads that element instead. Both start false.
            return this.hasDispDocTitle;
        }

        /// <summary>
        /// Set's the has display doc title flag
        /// </summary>
        /// <param name="flag">flag to set for has display doc title</param>
        public void SetHasDisplayDocTitle(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDisplayDocTitle", "Begin");
            this.hasDispDocTitle = flag;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDisplayDocTitle", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document has a title in its meta-data.
        /// </summary>
        /// <returns>The hasDCTitle flag</returns>
        public bool HasDCTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDCTitle", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDCTitle", "Finish");
            // This flag is set only through SetHasDCTitle and never derived from the title
            // element's text.
            return this.hasDCTitle;
        }

        /// <summary>
        /// Set's the has meta data title flag
        /// </summary>
        /// <param name="flag">flag to set for has meta data title</param>
        public void SetHasDCTitle(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDCTitle", "Begin");
            this.hasDCTitle = flag;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDCTitle", "Finish");
        }

        /// <summary>
        /// Sets the Section 508 compliant flag.
        /// </summary>
        /// <param name="value">whether the document is Section 508 Compliant or not</param>
        public void SetSection508Compliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSection508Compliant", "Begin");
            this.isSection508Compliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSection508Compliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document Section 508 Compliant.
        /// </summary>
        /// <returns>The isSection508Compliant flag</returns>
        public bool IsSection508Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsSection508Compliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsSection508Compliant", "Finish");
            return this.isSection508Compliant;
        }

        /// <summary>
        /// Sets the WCAG 2 Compliant flag.
        /// </summary>
        /// <param name="value">whether the document is WCAG2 Compliant or not</param>
        public void SetWCAG2Compliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2Compliant", "Begin");
            this.isWCAG2Compliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2Compliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document WCAG 2 Compliance.
        /// </summary>
        /// <returns>The isWCAG2Compliant flag</returns>
        public bool IsWCAG2Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2Compliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2Compliant", "Finish");
            return this.isWCAG2Compliant;
        }

        /// <summary>
        /// Sets the OBNERIA Compliant flag.
        /// </summary>
        /// <param name="value">whether the document is OBNERIA Compliant or not</param>
        public void SetOBNERIACompliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIACompliant", "Begin");
            this.isOBNERIACompliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIACompliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document OBNERIA Compliance.
        /// </summary>
        /// <returns>The isOBNERIACompliant flag</returns>
        public bool IsOBNERIACompliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIACompliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIACompliant", "Finish");
            return this.isOBNERIACompliant;
        }

        /// <summary>
        /// Sets the OBNERIA 2018 Compliant flag.
        /// </summary>
        /// <param name="value">whether the document is OBNERIA 2018 Compliant or not</param>
        public void SetOBNERIA2018Compliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIA2018Compliant", "Begin");
            this.isOBNERIA2018Compliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIA2018Compliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document OBNERIA 2018 Compliance.
        /// </summary>
        /// <returns>The isOBNERIA2018Compliant flag</returns>
        public bool IsOBNERIA2018Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIA2018Compliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIA2018Compliant", "Finish");
            return this.isOBNERIA2018Compliant;
        }

        /// <summary>
        /// Sets the WCAG 2.1 Compliant flag.
        /// </summary>
        /// <param name="value">whether the document is WCAG2_1 Compliant or not</param>
        public void SetWCAG2_1Compliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_1Compliant", "Begin");
            this.isWCAG2_1Compliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_1Compliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document WCAG 2.1 Compliance.
        /// </summary>
        /// <returns>The isWCAG2_1Compliant flag</returns>
        public bool IsWCAG2_1Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_1Compliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_1Compliant", "Finish");
            return this.isWCAG2_1Compliant;
        }

        /// <summary>
        /// Sets the WCAG 2.2 Compliant flag.
        /// </summary>
        /// <param name="value">whether the document is WCAG2_2 Compliant or not</param>
        public void SetWCAG2_2Compliant(bool value)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_2Compliant", "Begin");
            this.isWCAG2_2Compliant = value;

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_2Compliant", "Finish");
        }

        /// <summary>
        /// Determines whether the in-memory document WCAG 2.2 Compliance.
        /// </summary>
        /// <returns>The isWCAG2_2Compliant flag</returns>
        public bool IsWCAG2_2Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_2Compliant", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_2Compliant", "Finish");
            // This flag has an accessor pair but no attribute-name constant, unlike the other
            // compliance flags.
            return this.isWCAG2_2Compliant;
        }
    }
}
