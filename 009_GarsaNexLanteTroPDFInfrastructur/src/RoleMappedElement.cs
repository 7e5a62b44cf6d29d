/*
 * Presents a tagged structure element of the PDF model as a bindable object. It exposes language
 * and country, expansion, actual and alt text, title, PDF ID and the standard type the tag maps
 * to, each read from and mostly written to the underlying ITag. Setters do nothing without a
 * current document or tag, and raise property-change notifications after writing. Language and
 * Country share one stored code of the form LL or LL-CC, which each getter parses and each setter
 * rebuilds, translating between codes and the display names in the document's Languages and
 * Countries dictionaries. Static helpers list the standard structure types, test names against
 * them, create tags, pick the element class for a model item, and map headings beyond H6 to
 * Figure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicGraphics;
using GarsaNex.LanteTro.PDF.RenderLibrary.BasicTypes;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using System.Threading;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class RoleMappedElement : StructureElement
    {

		/// <summary>
		/// The model element viewed as ITag; when it is not one, every getter returns empty or
		/// false and the setters write nothing.
		/// </summary>
		private ITag _modelElement;
        private string _roleMappedToType;
        private bool _isMapped;
        /// <summary>
        /// _language and _country hold the parts last parsed from the stored code; both getters
        /// refresh them, and the setters combine them when writing.
        /// </summary>
        private string _language;
        private string _country;
        /// <summary>
        /// Built on first use by GetStandardTypeNames and shared by every instance.
        /// </summary>
        private static IList<string> _roleMappedElementTypes;
        private bool _isRoleMapRemoved;


        /// <summary>
        /// _isMapped starts true, and the RoleMappedToType setter then updates it from the tag
        /// type's standard name; it stays true if that name is null, since the setter sees no
        /// change from the initial null.
        /// </summary>
        public RoleMappedElement(IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent as PDFElement)
        {
            _modelElement = ModelElement as ITag;
            _isMapped = true;
            RoleMappedToType = GetStandardName(Type);
        }

        [Browsable(false)]
        public IList<string> Languages
        {
            get
            {
                return PDFDocument.LanguagesValue;
            }
        }
        /// <summary>
        /// Returns the display name for the stored language code when one is found, otherwise the
        /// bare code.
        /// </summary>
        [ReadOnly(true)]
        [SortIndex(4)]
        public string Language
        {
            get
            {
                string langCode = string.Empty;
                string strippedlangCode = string.Empty;
                if (_modelElement != null)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {

                        langCode = _modelElement.GetLanguage();
                        // A stored "en-US" splits into language "en" and country "US"; a code with
                        // no hyphen has an empty country.
                        if (langCode.Contains('-'))
                        {
                            string[] langSplit = langCode.Split('-');
                            _language = langSplit[0];
                            _country = langSplit[1];

                        }
                        else
                        {
                            _language = langCode;
                            _country = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(_language))
                        {
                            Dictionary<string, string> supportedLanguages = DocumentFactory.GetDocument().Languages;
                            if (supportedLanguages.Count > 0)
                            {
                                // The first dictionary entry is skipped, and matching is by
                                // case-insensitive containment of a key in the code, so the first
                                // key found inside it wins.
                                foreach (var langPair in supportedLanguages.Skip(1))
                                {
                                    if (_language.ToLower().Contains(langPair.Key.ToString().ToLower()))
                                    {
                                        strippedlangCode = langPair.Value.ToString();
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strippedlangCode))
                    return strippedlangCode;

                return _language;
            }
            set
            {
                // Reading Language here also refreshes _language and _country from the stored
                // code, and the write below uses that _country.
                if (this.Language != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        string langCode = string.Empty;
                        if (!string.IsNullOrEmpty(value))
                        {
                            // A two-character value is taken as a code as it stands; anything
                            // longer is looked up as a display name.
                            if (value.Length == 2)
                                langCode = value;
                            else
                            {
                                Dictionary<string, string> supportedLanguages = DocumentFactory.GetDocument().Languages;
                                if (supportedLanguages.Count > 0)
                                {
                                    foreach (var langPair in supportedLanguages.Skip(1))
                                    {
                                        // Takes the key of the first entry, after the skipped
                                        // first one, whose name appears in the value, and removes
                                        // any underscores from it; an unmatched name leaves the
                                        // code empty.
                                        if (value.ToLower().Contains(langPair.Value.ToString().ToLower()))
                                        {
                                            langCode = langPair.Key.ToString();
                                            langCode = langCode.Replace("_", "");
                                            break;
                                        }

                                    }
                                }
                            }

                        }

                        if (_modelElement != null)
                        {
                            _language = langCode;
                            // With no country, or when the language is being cleared, only the
                            // language is stored and Country is reset; otherwise both parts are
                            // joined and upper-cased, e.g. "fr" with country "ca" is stored as
                            // "FR-CA".
                            if (string.IsNullOrEmpty(_language) || string.IsNullOrEmpty(_country))
                            {
                                _modelElement.SetLanguage(_language);
                                Country = string.Empty;
                                this.RaisePropertyChanged(() => Country);
                            }
                            else
                            {
                                string ln = string.Format("{0}-{1}", _language, _country).ToUpper();
                                _modelElement.SetLanguage(ln);
                            }
                            this.RaisePropertyChanged(() => Language);
                            this.RaisePropertyChanged(() => IsLanguageSelected);

                            if (!string.IsNullOrWhiteSpace(langCode))
                                HasLanguage = true;
                            else
                                HasLanguage = false;

                        }
                    }
                }
            }
        }

        [Browsable(false)]
        public IList<string> Countries 
        {
            get
            {
                return PDFDocument.CountriesValue;
            }
        }

        /// <summary>
        /// True when Language yields any non-empty display name or code.
        /// </summary>
        [Browsable(false)]
        public bool IsLanguageSelected
        {
            get
            {
                return Language.Length > 0;
            }
        }

        /// <summary>
        /// Returns only the display name for the stored country; it is empty when there is no
        /// language, no country or no matching entry, unlike Language, which falls back to the raw
        /// code.
        /// </summary>
        [ReadOnly(true)]
        [SortIndex(5)]
        public string Country
        {
            get
            {
                string countryCode = string.Empty;
                string strippedCountryCode = string.Empty;
                if (_modelElement != null)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        
                        countryCode = _modelElement.GetLanguage();
                        if (countryCode.Contains('-'))
                        {
                            string[] countrySplit = countryCode.Split('-');
                            _language = countrySplit[0];
                            _country = countrySplit[1];

                        }
                        else
                        {
                            _language = countryCode;
                            _country = string.Empty;
                        }
                        // A country part with no language part is dropped from _country.
                        if (!string.IsNullOrEmpty(_country) && (!string.IsNullOrEmpty(_language)))
                        {
                            Dictionary<string, string> supportedCountries = DocumentFactory.GetDocument().Countries;
                            if (supportedCountries.Count > 0)
                            {
                                foreach (var countryPair in supportedCountries.Skip(1))
                                {
                                    if (_country.ToLower().Contains(countryPair.Key.ToString().ToLower()))
                                    {
                                        strippedCountryCode = countryPair.Value.ToString();
                                        break;
                                    }

                                }
                            } 
                        }
                        else
                        {
                            _country = string.Empty;
                        }
                    }
                }
                return strippedCountryCode;
            }
            set
            {
                if (this.Country != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        string countryCode = string.Empty;
                        // A country is taken only when a language is already set; otherwise the
                        // code stays empty and only the language is written back.
                        if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(_language))
                        {
                            if (value.Length == 2)
                                countryCode = value;
                            else
                            {
                                Dictionary<string, string> supportedCountries = DocumentFactory.GetDocument().Countries;
                                if (supportedCountries.Count > 0)
                                {
                                    foreach (var countryPair in supportedCountries.Skip(1))
                                    {
                                        // Looks the country up by display name and keeps the key
                                        // as it stands, without the underscore removal used for
                                        // languages.
                                        if (value.ToLower().Contains(countryPair.Value.ToString().ToLower()))
                                        {
                                            countryCode = countryPair.Key.ToString();
                                            break;
                                        }

                                    }
                                }
                            }

                        }

                        if (_modelElement != null)
                        {
                            _country = countryCode;
                            // An empty country code stores the language alone, removing any
                            // country part from the tag.
                            if (string.IsNullOrEmpty(_country))
                            {
                                _modelElement.SetLanguage(_language);
                            }
                            else
                            {
                                string ln = string.Format("{0}-{1}", _language, _country).ToUpper();
                                _modelElement.SetLanguage(ln);
                            }
                            this.RaisePropertyChanged(() => Country);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Read from the tag; the setter discards assigned values, so this follows whatever
        /// SetLanguage stored.
        /// </summary>
        [SortIndex(3)]
        public bool HasLanguage
        {
            get
            {
                bool hasLanguage = false;
                if (_modelElement != null)
                {                    
                    hasLanguage = _modelElement.HasLanguage();
                }
                return hasLanguage;
            }
            set
            {
            }
        }
        
        /// <summary>
        /// Text the tag expands to, limited to 4096 bytes of UTF-16 when written.
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50, double.NaN, double.NaN)]
        [ReadOnly(true)]
        public string ExpansionText
        {
            get
            {
                string extext = string.Empty;
                if (_modelElement != null)
                {
                    extext = _modelElement.GetExpansionText();
                }
                return extext;
            }
            set
            {
                if (ExpansionText != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // 4096 UTF-16 bytes are 2048 characters: a 3000-character value (6000
                            // bytes) sets the error message and is cut to its first 2048
                            // characters before it is stored.
                            if (Encoding.Unicode.GetByteCount(value) > 4096) 
                            {
                                ErrorMessage = string.Format(Messages.ExceedStringLength, "Expansion Text");
                                RaisePropertyChanged(() => ErrorMessage);
                                value = Encoding.Unicode.GetString(Encoding.Unicode.GetBytes(value), 0, 4096);
                            }
                            _modelElement.SetExpansionText(value);
                            HasExpansionText = ((value != null) && (value.Length > 0));
                            this.RaisePropertyChanged(() => ExpansionText);
                                                   
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read from the tag; assignments are discarded.
        /// </summary>
        public bool HasExpansionText
        {
            get
            {
                bool hasText = false;
                if (_modelElement != null)
                {
                    hasText = _modelElement.HasExpansionText();
                }
                return hasText;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same 4096-byte UTF-16 limit and truncation as ExpansionText, with its own name in the
        /// error message.
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50, double.NaN, double.NaN)]
        [ReadOnly(true)]
        public string ActualText
        {
            get
            {
                string actualtext = string.Empty;

                if (_modelElement != null)
                {
                    actualtext = _modelElement.GetActualText();
                }
                return actualtext;
            }
            set
            {
                if (ActualText != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            if (Encoding.Unicode.GetByteCount(value) > 4096)
                            {
                                ErrorMessage = string.Format(Messages.ExceedStringLength, "Actual Text");
                                RaisePropertyChanged(() => ErrorMessage);
                                value = Encoding.Unicode.GetString(Encoding.Unicode.GetBytes(value), 0, 4096);
                            }
                            _modelElement.SetActualText(value);
                            HasActualText = ((value != null) && (value.Length > 0));
                            this.RaisePropertyChanged(() => ActualText);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Read from the tag; assignments are discarded.
        /// </summary>
        public bool HasActualText
        {
            get
            {
                bool hasText = false;
                if (_modelElement != null)
                {
                    hasText = _modelElement.HasActualText();
                }
                return hasText;
            }
            set
            {
            }
        }


        /// <summary>
        /// Only the getter reaches the tag; values assigned here are discarded.
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50, double.NaN, double.NaN)]
        [ReadOnly(true)]
        public string AltText
        {
            get
            {
                string alttext = string.Empty;

                if (_modelElement != null)
                {
                    alttext = _modelElement.GetAltText();
                }
                return alttext;
            }
            set
            {
           }
        }
        /// <summary>
        /// Read from the tag; assignments are discarded.
        /// </summary>
        public bool HasAltText
        {
            get
            {
                bool hasText = false;
                if (_modelElement != null)
                {
                    hasText = _modelElement.HasAltText();
                }
                return hasText;
            }
            set
            {
            }
        }

        /// <summary>
        /// Only the getter reaches the tag; values assigned here are discarded.
        /// </summary>
        [ReadOnly(true)]
        public string Title
        {
            get
            {
                string title = string.Empty;

                if (_modelElement != null)
                {
                    title = _modelElement.GetTitle();
                }
                return title;
            }
            set
            {
            }
        }

        /// <summary>
        /// Read from the tag; assignments are discarded.
        /// </summary>
        public bool HasTitle
        {
            get
            {
                bool hasTitle = false;
                if (_modelElement != null)
                {
                    hasTitle = _modelElement.HasTitle();
                }
                return hasTitle;
            }
            set
            {
            }
        }
  
        /// <summary>
        /// The tag's type name as stored in the model; this override discards assignments.
        /// </summary>
        public override string Type
        {
            get
            {
                string TagName = string.Empty;

                if (_modelElement != null)
                {
                    TagName = _modelElement.GetTagTypeName();
                }
                return TagName;
            }
            set
            {
            }
        }

        /// <summary>
        /// Standard type the tag maps to; setting a new value raises a change and sets IsMapped to
        /// whether the name is non-blank.
        /// </summary>
        [Browsable(false)]
        public string RoleMappedToType
        {
            get { return _roleMappedToType; }
            private set
            {
                if (_roleMappedToType != value)
                {
                    _roleMappedToType = value;
                    RaisePropertyChanged(() => RoleMappedToType);
                    IsMapped = !string.IsNullOrWhiteSpace(value);
                }
            }
        }

        /// <summary>
        /// Raises a change only when the value actually flips.
        /// </summary>
        [Browsable(false)]
        public bool IsMapped
        {
            get { return _isMapped; }
            private set
            {
                if (_isMapped != value)
                {
                    _isMapped = value;
                    RaisePropertyChanged(() => IsMapped);
                }
            }
        }

        /// <summary>
        /// Written straight to the tag with no format check.
        /// </summary>
        [Category("")]
        [DisplayName("ID")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string PdfID
        {
            get
            {
                string pdfId = string.Empty;

                if (_modelElement != null)
                {
                    pdfId = _modelElement.GetPdfID();
                }
                return pdfId;
            }
            set
            {
                if (this.PdfID != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetPdfID(value);
                            this.RaisePropertyChanged(() => PdfID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A flag kept on this object only, not in the tag; a new value is stored only while a
        /// document exists.
        /// </summary>
        [Browsable(false)]
        public bool IsRoleMapRemoved
        {
            get
            {
                return _isRoleMapRemoved;
            }
            set
            {
                if (_isRoleMapRemoved != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        _isRoleMapRemoved = value;
                    }
                }
            }
        }

        #region "Create Role Mapped Element"



        #region "IsXelementRoleMappedElement"
        /// <summary>
        /// Checks the name against the standard type list directly, then again after
        /// GetStandardName converts it, so either spelling matches.
        /// </summary>
        internal static bool IsXelementRoleMappedElement(string itemName)
        {
            bool roleMappedElement = false;
            IList<string> roleTypes = GetStandardTypeNames();
            roleMappedElement = roleTypes.Contains(itemName);
            if (roleMappedElement != true)
            {
                string tag = StructureElement.GetStandardName(itemName);
                roleMappedElement = roleTypes.Contains(tag);
            } 
            return roleMappedElement;
        }
       
		
		#endregion


      
        #region "GetStandardTypeNames"
        /// <summary>
        /// Builds the list on the first call, grouping-element types first and then the fixed names
        /// below, and returns that same instance on every later call, so a change any caller makes
        /// to it is seen by all.
        /// </summary>
        public static IList<string> GetStandardTypeNames()
        {
            if (_roleMappedElementTypes == null)
            {
                _roleMappedElementTypes = new List<string>();
                (_roleMappedElementTypes as List<string>).AddRange(GroupingElement.GetStandardTypeNames());
                _roleMappedElementTypes.Add("P");
                _roleMappedElementTypes.Add("H");
                _roleMappedElementTypes.Add("H1");
                _roleMappedElementTypes.Add("H2");
                _roleMappedElementTypes.Add("H3");
                _roleMappedElementTypes.Add("H4");
                _roleMappedElementTypes.Add("H5");
                _roleMappedElementTypes.Add("H6");
                _roleMappedElementTypes.Add("L");
                _roleMappedElementTypes.Add("LI");
                _roleMappedElementTypes.Add("Lbl");
                _roleMappedElementTypes.Add("LBody");
                _roleMappedElementTypes.Add("BlockQuote");
                _roleMappedElementTypes.Add("Caption");
                _roleMappedElementTypes.Add("Index");
                _roleMappedElementTypes.Add("TOC");
                _roleMappedElementTypes.Add("TOCI");
                _roleMappedElementTypes.Add("NonStruct");
                _roleMappedElementTypes.Add("Private");
                _roleMappedElementTypes.Add("Table");
                _roleMappedElementTypes.Add("TR");
                _roleMappedElementTypes.Add("TD");
                _roleMappedElementTypes.Add("TH");
                _roleMappedElementTypes.Add("THead");
                _roleMappedElementTypes.Add("TBody");
                _roleMappedElementTypes.Add("TFoot");
                _roleMappedElementTypes.Add("BibEntry");
                _roleMappedElementTypes.Add("Quote");
                _roleMappedElementTypes.Add("Span");
                _roleMappedElementTypes.Add("Code");
                _roleMappedElementTypes.Add("Figure");
                _roleMappedElementTypes.Add("Form");
                _roleMappedElementTypes.Add("Formula");
                _roleMappedElementTypes.Add("Link");
                _roleMappedElementTypes.Add("Note");
                _roleMappedElementTypes.Add("Reference");
                _roleMappedElementTypes.Add("Annot");
                _roleMappedElementTypes.Add("Ruby");
                _roleMappedElementTypes.Add("RB");
                _roleMappedElementTypes.Add("RT");
                _roleMappedElementTypes.Add("RP");
                _roleMappedElementTypes.Add("Warichu");
                _roleMappedElementTypes.Add("WT");
                _roleMappedElementTypes.Add("WP");
            }
            return _roleMappedElementTypes;
        }
        #endregion

        #region "CreateRoleMappedElement"
        /// <summary>
        /// Picks the element class from the tag's standard name: Figure and Formula become
        /// SizedElement; Table, L, Form, TD and TH get their own classes; any other name gives a
        /// plain RoleMappedElement. Items that are not ITag give null.
        /// </summary>
        internal static IStructureElement CreateRoleMappedElement(IModelElement item, IStructureElement parent)
        {
            IStructureElement element = null;

            if (item is ITag)
            {
                string tagName = StructureElement.GetStandardName(((ITag)item).GetTagTypeName());
                if (!string.IsNullOrWhiteSpace(tagName))
                {
                    switch (tagName)
                    {
                        case "Figure":
                        case "Formula":
                            element = new SizedElement(item, parent);
                            break;
                        case "Table":
                            element = new TableElement(item, parent);
                            break;
                        case "L":
                            element = new ListElement(item, parent);
                            break;
                        case "Form":
                            element = new FormElement(item, parent);
                            break;
                        case "TD":
                            element = new TableCellElement(item, parent);
                            break;
                        case "TH":
                            element = new TableHeaderElement(item, parent);
                            break;
                        default:
                            element = new RoleMappedElement(item, parent);
                            break;
                    }
                    (element as RoleMappedElement).RoleMappedToType = tagName;
                }
                else
                {
                    // A tag with no standard name still gets an element, marked as not mapped.
                    element = new RoleMappedElement(item, parent);
                    (element as RoleMappedElement).IsMapped = false;
                }
            }
            return element;
        }
		
		 #endregion

        /// <summary>
        /// CreateTag
        /// </summary>
        public static ITag Create(ElementType tagType)
        {
            // Returns null without a document; otherwise creates a Tag element named after the
            // enum member, e.g. ElementType.Figure gives "Figure".
            if (DocumentFactory.GetDocument() == null)
            {
                return null;
            }

            ITag tagElement = (ITag)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Tag);
            tagElement.SetTagTypeName(tagType.ToString(), tagType);
            return tagElement;
        }


        /// <summary>
        /// For heading names beyond H6, such as "H7" or "h12", adds a role map from that name to
        /// Figure unless the document's RoleMapedTypes already has the name. "H6", "Hx" and numbers
        /// too large for int do nothing.
        /// </summary>
        public static void HandleHeadersRoleMapCreation(string value)
        {
            int number;
			if (value.StartsWith("H", true, Thread.CurrentThread.CurrentUICulture) && System.Text.RegularExpressions.Regex.IsMatch(value, @"^[hH][0-9]+$") && int.TryParse(value.Substring(1), out number) && number > 6)
			{
                PDFDocument document = DocumentFactory.GetDocument();
                if (document != null && !document.RoleMapedTypes.ContainsKey(value))
                {
                    // The new map's From and To go through their setters, with the same checks and
                    // notifications, before the map is added to RoleMaps.
                    RoleMap roleMap = new RoleMap();
                    roleMap.From = value;
                    roleMap.To = ElementType.Figure.ToString();
                    document.RoleMaps.Add(roleMap);
                }
            }
        }

        #endregion
     
        /// <summary>
        /// Kept in UiServices, keyed by the tag, rather than on this object.
        /// </summary>
        [Browsable(false)]
        public IStructureViewModel ViewModel
        {
            get
            {
                return UiServices.GetElementStructureViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }


        /// <summary>
        /// Sets the RoleMappedToType to the value of Type (based on result of StructureElement.GetStandardName(Type)
        /// as of the time this method is called. This often triggers a refresh of part of the UI.
        /// </summary>
        public void RefreshRoleMappedToType()
        {
            // No notification fires when the standard name is unchanged, because the setter
            // compares with the stored value.
            RoleMappedToType = StructureElement.GetStandardName(this.Type);
        }

    }
}
