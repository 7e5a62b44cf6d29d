/*
 * Holds a document's metadata as one model element. Text values such as title, author, subject,
 * keywords, language and XMP live in child text elements, and yes/no flags about language, titles,
 * marking and compliance live as attributes of this element. Init creates all eleven attributes
 * empty and calls SetStructuralElement for each of eight child types. Every getter and setter then
 * reads or writes those values directly, with no caching. Booleans are stored as "1" or "0", and
 * any other stored text, including the empty string Init leaves, reads as false. Setting a new ID
 * also refreshes the structural children's info.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public class MetaData : EnumerableModelElement, IMetaData
    {
        /// <summary>
        /// Local name handed to the base constructor. It and the names below are resolved once from
        /// ModelUtil, when the class is first used.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.MetaData);
        /// <summary>
        /// Names of the eight child elements, by ElementType. The private accessors further down
        /// look children up by literal keys, not through these fields.
        /// </summary>
        public static readonly string TitleElementName = ModelUtil.GetElementTypeName(ElementType.Title);
        public static readonly string AuthorElementName = ModelUtil.GetElementTypeName(ElementType.Author);
        public static readonly string SubjectElementName = ModelUtil.GetElementTypeName(ElementType.Subject);
        public static readonly string KeywordsElementName = ModelUtil.GetElementTypeName(ElementType.Keywords);
        public static readonly string DocLangElementName = ModelUtil.GetElementTypeName(ElementType.DocLang);
        public static readonly string DisplayDocTitleElementName = ModelUtil.GetElementTypeName(ElementType.DisplayDocTitle);
        public static readonly string SuspectsElementName = ModelUtil.GetElementTypeName(ElementType.Suspects);
        public static readonly string XMPElementName = ModelUtil.GetElementTypeName(ElementType.XMP);

        /// <summary>
        /// These strings are the attribute names themselves. Init creates each one, and the flag
        /// accessors index Attributes through the same field, so a rename moves both together.
        /// However, XML written under the old name would then no longer be found. After Init and
        /// before any setter, each attribute holds the empty string.
        /// </summary>
        public static readonly string HasDocLangAttributeName = "hasDocLang";
        public static readonly string IsPDFUACompliantAttributeName = "isPDFUACompliant";
        public static readonly string HasDisplayDocTitleAttributeName = "hasDispDocTitle";
        public static readonly string HasDCTitleAttributeName = "hasDCTitle";
        public static readonly string IsSection508CompliantAttributeName = "isSection508Compliant";
        public static readonly string IsWCAG2CompliantAttributeName = "isWCAG2Compliant";
        public static readonly string IsOBNERIACompliantAttributeName = "isOBNERIACompliant";
        public static readonly string IsOBNERIA2018CompliantAttributeName = "isOBNERIA2018Compliant";
        public static readonly string IsWCAG2_1CompliantAttributeName = "isWCAG2_1Compliant";
        public static readonly string IsWCAG2_2CompliantAttributeName = "isWCAG2_2Compliant";
        public static readonly string IsMarkedAttributeName = "isMarked";

        /// <summary>
        /// Each one is the child element of that name, looked up on each use so that it also
        /// works after a load from XML, where Init does not run; the getters and setters below
        /// read and write through it.
        /// </summary>
        private ITextModelElement title => (ITextModelElement)this["Title"];
        /// <summary>
        /// The cast assumes the child is an ITextModelElement. A child of another type throws
        /// InvalidCastException, and if the lookup yields null, the getter or setter using the
        /// property throws NullReferenceException. The literal key must match the name the child is
        /// stored under.
        /// </summary>
        private ITextModelElement author => (ITextModelElement)this["Author"];
        private ITextModelElement subject => (ITextModelElement)this["Subject"];
        private ITextModelElement keywords => (ITextModelElement)this["Keywords"];
        private ITextModelElement docLang => (ITextModelElement)this["DocLang"];
        private ITextModelElement displayDocTitle => (ITextModelElement)this["DisplayDocTitle"];
        private ITextModelElement suspects => (ITextModelElement)this["Suspects"];
        private ITextModelElement xmp => (ITextModelElement)this["XMP"];

        /// <summary>
        /// Adds nothing beyond the base call and logging. The attributes and children are set up in
        /// Init.
        /// </summary>
        public MetaData(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "MetaData", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "MetaData", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetElementType", "Finish");
            return ElementType.MetaData;
        }

        /// <summary>
        /// Runs base.Init first, then gives this element its eleven flag attributes and eight
        /// children. A loaded element has only the attributes and children its XML carries.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "Init", "Begin");
            base.Init(model);
            // Each flag starts as the empty string. The getters read this as false because they
            // compare with "1", until a setter writes "1" or "0".
            SetAttribute(HasDocLangAttributeName, string.Empty);
            SetAttribute(IsPDFUACompliantAttributeName, string.Empty);
            SetAttribute(HasDisplayDocTitleAttributeName, string.Empty);
            SetAttribute(HasDCTitleAttributeName, string.Empty);
            SetAttribute(IsSection508CompliantAttributeName, string.Empty);
            SetAttribute(IsWCAG2CompliantAttributeName, string.Empty);
            SetAttribute(IsOBNERIACompliantAttributeName, string.Empty);
            SetAttribute(IsOBNERIA2018CompliantAttributeName, string.Empty);
            SetAttribute(IsWCAG2_1CompliantAttributeName, string.Empty);
            SetAttribute(IsWCAG2_2CompliantAttributeName, string.Empty);
            SetAttribute(IsMarkedAttributeName, string.Empty);

            // One child per text-valued field. The lookups by literal name in the private
            // properties succeed only once these children exist.
            SetStructuralElement(ElementType.Title, model);
            SetStructuralElement(ElementType.Author, model);
            SetStructuralElement(ElementType.Subject, model);
            SetStructuralElement(ElementType.Keywords, model);
            SetStructuralElement(ElementType.DocLang, model);
            SetStructuralElement(ElementType.DisplayDocTitle, model);
            SetStructuralElement(ElementType.Suspects, model);
            SetStructuralElement(ElementType.XMP, model);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "Init", "Finish");
        }

        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetID", "Begin");
            base.SetID(newID);

            // Runs after base.SetID, so the refresh of the structural children's info happens once
            // this element already has newID.
            SetStructuralChildrenModelElementInfos();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetID", "Finish");
        }

        public string GetLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetLanguage", "Begin");
            // Returns the DocLang child's text as stored. It is independent of the hasDocLang
            // attribute that HasLanguage reads.
            string lang = docLang.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetLanguage", "Finish");
            return lang;
        }

        public void SetLanguage(string newLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetLanguage", "Begin");
            // Only the child text changes here. The hasDocLang flag keeps its value, so callers
            // set it separately through SetHasLanguage.
            docLang.SetText(newLanguage);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetLanguage", "Finish");
        }

        public string GetTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetTitle", "Begin");
            // Text of the Title child. If that child is a TextModelElement set up by its Init and
            // never written, this is the empty string.
            string newtitle = title.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetTitle", "Finish");
            return newtitle;
        }

        public void SetTitle(string newTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetTitle", "Begin");
            // Does not update the hasDCTitle attribute, and HasDCTitle reads only that attribute.
            title.SetText(newTitle);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetTitle", "Finish");
        }

        public string GetAuthor()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetAuthor", "Begin");
            // Same pattern as the title: a plain read of the child's text, with no trimming or
            // default.
            string newAuthor = author.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetAuthor", "Finish");
            return newAuthor;
        }

        public void SetAuthor(string newAuthor)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetAuthor", "Begin");
            author.SetText(newAuthor);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetAuthor", "Finish");
        }

        public string GetSubject()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetSubject", "Begin");
            string newSubject = subject.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetSubject", "Finish");
            return newSubject;
        }

        public void SetSubject(string newSubject)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSubject", "Begin");
            subject.SetText(newSubject);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSubject", "Finish");
        }

        public bool IsDisplayDocTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsDisplayDocTitle", "Begin");
            // Exact string comparison: a stored "1" gives true, while "0", "", "true" or " 1" all
            // give false. Only the value SetDisplayDocTitle writes for true counts.
            bool isDispDocTitle = displayDocTitle.GetText() == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsDisplayDocTitle", "Finish");
            return isDispDocTitle;
        }

        public void SetDisplayDocTitle(bool newDisplayDocTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetDisplayDocTitle", "Begin");
            // Writes "1" or "0", the form IsDisplayDocTitle tests, so a set followed by a get
            // returns the same bool.
            displayDocTitle.SetText(newDisplayDocTitle ? "1" : "0");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetDisplayDocTitle", "Finish");
        }

        public string GetKeywords()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetKeywords", "Begin");
            // Keywords are one string as the caller wrote it. No splitting or joining happens
            // here.
            string newKeywords = keywords.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetKeywords", "Finish");
            return newKeywords;
        }

        public void SetKeywords(string newKeywords)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetKeywords", "Begin");
            keywords.SetText(newKeywords);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetKeywords", "Finish");
        }

        public bool HasSuspects()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasSuspects", "Begin");
            // Same flag encoding as DisplayDocTitle, but kept as the Suspects child's text rather
            // than as an attribute.
            bool hasSuspects = suspects.GetText() == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasSuspects", "Finish");
            return hasSuspects;
        }

        public void SetHasSuspects(bool newSuspects)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasSuspects", "Begin");
            suspects.SetText(newSuspects ? "1" : "0");
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasSuspects", "Finish");
        }

        public bool HasLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasLanguage", "Begin");
            // Reads the hasDocLang attribute, not the DocLang text, so with the language set to
            // "en" and the flag "0" this returns false. The attribute must already exist, as after
            // Init, because the indexer result is used without a null check.
            bool lang = Attributes[HasDocLangAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasLanguage", "Finish");
            return lang;
        }

        public void SetHasLanguage(bool hasLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasLanguage", "Begin");
            // Writes "1" or "0" over whatever was there, including Init's empty string.
            Attributes[HasDocLangAttributeName].Value = hasLanguage ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasLanguage", "Finish");
        }

        public string GetXMP()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetXMP", "Begin");
            string text = xmp.GetText();
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "GetXMP", "Finish");
            return text;
        }

        /// <summary>
        /// The parameter shadows the private xmp property, so the body needs this.xmp to reach the
        /// child. The text is stored as given, with no parsing in this method.
        /// </summary>
        public void SetXMP(string xmp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetXMP", "Begin");
            this.xmp.SetText(xmp);
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetXMP", "Finish");
        }

        public bool IsPdfUACompliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsPdfUACompliant", "Begin");
            // Like every flag getter here, this is true only for the exact value "1".
            bool isPDFUACompliant = Attributes[IsPDFUACompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsPdfUACompliant", "Finish");
            return isPDFUACompliant;
        }

        public void SetPdfUACompliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetPdfUACompliant", "Begin");
            Attributes[IsPDFUACompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetPdfUACompliant", "Finish");
        }

        /// <summary>
        /// Unlike its neighbours, this pair writes no log entries. The flag logic is the same.
        /// </summary>
        public bool IsMarked()
        {
            bool isMarked = Attributes[IsMarkedAttributeName].Value == "1";
            return isMarked;
        }

        public void SetMarked(bool flag)
        {
            Attributes[IsMarkedAttributeName].Value = flag ? "1" : "0";
        }

        public bool IsSection508Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsSection508Compliant", "Begin");
            bool isSection508Compliant = Attributes[IsSection508CompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsSection508Compliant", "Finish");
            return isSection508Compliant;
        }

        public void SetSection508Compliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSection508Compliant", "Begin");
            Attributes[IsSection508CompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetSection508Compliant", "Finish");
        }

        public bool IsOBNERIACompliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIACompliant", "Begin");
            bool isOBNERIACompliant = Attributes[IsOBNERIACompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIACompliant", "Finish");
            return isOBNERIACompliant;
        }

        public void SetOBNERIACompliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIACompliant", "Begin");
            Attributes[IsOBNERIACompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIACompliant", "Finish");
        }

        public bool IsWCAG2Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2Compliant", "Begin");
            // Its setter, SetWCAG2Compliant, comes after the OBNERIA 2018 pair further down. Both
            // use the isWCAG2Compliant attribute.
            bool isWCAG2Compliant = Attributes[IsWCAG2CompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2Compliant", "Finish");
            return isWCAG2Compliant;
        }

        public bool IsOBNERIA2018Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIA2018Compliant", "Begin");
            bool isOBNERIA2018Compliant = Attributes[IsOBNERIA2018CompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsOBNERIA2018Compliant", "Finish");
            return isOBNERIA2018Compliant;
        }

        public void SetOBNERIA2018Compliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIA2018Compliant", "Begin");
            Attributes[IsOBNERIA2018CompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetOBNERIA2018Compliant", "Finish");
        }

        public void SetWCAG2Compliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2Compliant", "Begin");
            Attributes[IsWCAG2CompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2Compliant", "Finish");
        }

        public bool HasDisplayDocTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDisplayDocTitle", "Begin");
            // Reads the hasDispDocTitle attribute, which is separate from the DisplayDocTitle
            // child that IsDisplayDocTitle reads. The two can disagree, because neither setter
            // touches the other.
            bool hasDisplayDocTitle = Attributes[HasDisplayDocTitleAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDisplayDocTitle", "Finish");
            return hasDisplayDocTitle;
        }

        public void SetHasDisplayDocTitle(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDisplayDocTitle", "Begin");
            Attributes[HasDisplayDocTitleAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDisplayDocTitle", "Finish");
        }

        public bool HasDCTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDCTitle", "Begin");
            // Reads only the hasDCTitle attribute. It is not derived from whether GetTitle returns
            // text.
            bool hasDCTitle = Attributes[HasDCTitleAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "HasDCTitle", "Finish");
            return hasDCTitle;
        }

        public void SetHasDCTitle(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDCTitle", "Begin");
            Attributes[HasDCTitleAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetHasDCTitle", "Finish");
        }

        public bool IsWCAG2_1Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_1Compliant", "Begin");
            // The 2.1 and 2.2 flags are separate attributes from isWCAG2Compliant, and setting one
            // leaves the others unchanged.
            bool isWCAG2_1Compliant = Attributes[IsWCAG2_1CompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_1Compliant", "Finish");
            return isWCAG2_1Compliant;
        }

        public void SetWCAG2_1Compliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_1Compliant", "Begin");
            Attributes[IsWCAG2_1CompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_1Compliant", "Finish");
        }

        public bool IsWCAG2_2Compliant()
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_2Compliant", "Begin");
            bool isWCAG2_2Compliant = Attributes[IsWCAG2_2CompliantAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "IsWCAG2_2Compliant", "Finish");
            return isWCAG2_2Compliant;
        }

        public void SetWCAG2_2Compliant(bool flag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_2Compliant", "Begin");
            // Last of the attribute setters. Each one writes only its own attribute.
            Attributes[IsWCAG2_2CompliantAttributeName].Value = flag ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "MetaData", "SetWCAG2_2Compliant", "Finish");
        }
    }
}
