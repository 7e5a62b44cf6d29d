/*
 * Presents a document's metadata as grid properties backed by an IMetaData model: title, author,
 * subject, keywords, language, country, display-title and compliance flags. Language and country
 * share one model value, a tag such as "EN-US". The Language and Country getters split that tag
 * into the cached _language and _country fields each time they run. The setters read those caches
 * to rebuild the tag, so a getter must run before a setter uses them; each setter's own equality
 * check does this. Names shown in the grid are mapped to codes through the open document's
 * Languages and Countries dictionaries. Every setter requires an open document and records its
 * change for undo.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using CyviDor.Model;
using PropertyTools.DataAnnotations;
using System.Linq;
using GarsaNex.LanteTro.PDF.LicenseManager;
using LoggerLibrary;
using MonitoredUndo;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The MetaDataElement class is used for controlling the document metadata properties
    /// </summary>
    public class MetaDataElement : PDFElement
    {
        /// <summary>
        /// MetaData instance
        /// </summary>
        private IMetaData _modelElement;

        /// <summary>
        /// Language variable
        /// </summary>
        private string _language;

        /// <summary>
        /// Country variable
        /// </summary>
        private string _country;

        /// <summary>
        /// The constructor for metadata element
        /// </summary>
        public MetaDataElement(IModelElement modelElement) : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "MetaDataElement", "MetaDataElement", "Begin");
            // A model element that is not an IMetaData leaves this field null; getters then return
            // empty values or false, and setters skip the model write.
            _modelElement = modelElement as IMetaData;
            ActionLogger.GetInstance.Log("Infrastructure", "MetaDataElement", "MetaDataElement", "Finish");
        }

        /// <summary>
        /// Gets the Languages list
        /// </summary>
        [Browsable(false)]
        public IList<string> Languages { get { return PDFDocument.LanguagesValue; } }

        /// <summary>
        /// Gets/sets the document language
        /// </summary>
        [SortIndex(5)]
        [ItemsSourceProperty("Languages")]
        public string Language
        {
            get
            {
                string _selectedLanguage = string.Empty;
                string _selectedLanguageName = string.Empty;
                if (_modelElement != null)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // Re-reads the tag and refreshes both caches. For example, "en-US" sets
                        // _language to "en" and _country to "US", while "de" sets _language to
                        // "de" and clears _country.
                        _selectedLanguage = _modelElement.GetLanguage();
                        if (_selectedLanguage.Contains('-'))
                        {
                            string[] languageSplit = _selectedLanguage.Split('-');
                            _language = languageSplit[0];
                            _country = languageSplit[1];
                        }
                        else
                        {
                            _language = _selectedLanguage;
                            _country = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(_language))
                        {
                            Dictionary<string, string> document_languages = DocumentFactory.GetDocument().Languages;

                            if (document_languages.Count > 0)
                            {
                                // The first dictionary entry is skipped. A match is a
                                // case-insensitive substring test in which the cached code must
                                // contain the entry's key. The first matching entry in dictionary
                                // order supplies the display name.
                                foreach (KeyValuePair<string, string> kvp in document_languages.Skip(1))
                                {
                                    if (_language.ToLower().Contains(kvp.Key.ToString().ToLower()))
                                    {
                                        _selectedLanguageName = kvp.Value.ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // When no entry matches, the raw code is shown instead, so an unlisted code such
                // as "xx" still displays and IsLanguageSelected stays true.
                if (!string.IsNullOrEmpty(_selectedLanguageName))
                {
                    return _selectedLanguageName;
                }
                else
                {
                    return _language ?? string.Empty;
                }
            }
            set
            {
                // Reading Language here also refreshes _language and _country from the model; the
                // tag rebuild below takes its country part from that refreshed cache.
                if (Language != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        string ietfCode = string.Empty;

                        if (!string.IsNullOrEmpty(value))
                        {
                            // A two-letter value is taken as a code as it stands. A longer value
                            // is treated as a display name and looked up. A null or empty value
                            // leaves ietfCode empty, which clears the language.
                            if (value.Length == 2)
                            {
                                ietfCode = value;
                            }
                            else
                            {
                                Dictionary<string, string> document_languages = DocumentFactory.GetDocument().Languages;

                                if (document_languages.Count > 0)
                                {
                                    // An entry whose name is the whole value goes first, so that a name holding another
                                    // (Norwegian Bokmål, Norwegian) finds its own entry.
                                    foreach (KeyValuePair<string, string> kvp in document_languages.Skip(1).OrderBy(e => e.Value.ToLower() != value.ToLower()))
                                    {
                                        // A match needs the given value to contain the entry's
                                        // name, compared case-insensitively. A value that matches
                                        // no entry leaves ietfCode empty, so the language is
                                        // cleared.
                                        if (value.ToLower().Contains(kvp.Value.ToString().ToLower()))
                                        {
                                            ietfCode = kvp.Key.ToString();
                                            // Underscores are stripped from the matched key before
                                            // it becomes the stored language code.
                                            ietfCode = ietfCode.Replace("_", "");
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (_modelElement != null)
                        {
                            // The batch groups the language write with the clearing of Country
                            // below into a single undo step.
                            using (new UndoBatch(this, "Language", false))
                            {
                                DefaultChangeFactory.Current.OnChanging(this, "Language", Language, ietfCode);

                                _language = ietfCode;

                                // With no language or no cached country, the model gets the bare
                                // code and Country is cleared. Otherwise the cached country is
                                // kept and the tag is rebuilt: language "fr" with country "CA"
                                // stores "FR-CA".
                                if (string.IsNullOrEmpty(_language) || string.IsNullOrEmpty(_country))
                                {
                                    _modelElement.SetLanguage(_language);
                                    // The assignment runs the Country setter, whose getter-based
                                    // comparison skips the write when no country name was shown.
                                    Country = string.Empty;
                                    RaisePropertyChanged(() => Country);
                                }
                                else
                                {
                                    string str = string.Format("{0}-{1}", _language, _country).ToUpper();
                                    _modelElement.SetLanguage(str);
                                }
                            }

                            // This runs after the batch closes, so the HasLanguage change is
                            // recorded outside it. Setting false here starts HasLanguage's own
                            // clearing of Language, which then finds Language already empty and
                            // stops.
                            if (!string.IsNullOrEmpty(_language))
                            {
                                HasLanguage = true;
                            }
                            else
                            {
                                HasLanguage = false;
                            }

                            RaisePropertyChanged(() => Language);
                            // Country's EnableBy attribute reads IsLanguageSelected, which depends
                            // on Language, so this notification lets the grid re-evaluate whether
                            // Country can be edited.
                            RaisePropertyChanged(() => IsLanguageSelected);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Countries list
        /// </summary>
        [Browsable(false)]
        public IList<string> Countries { get { return PDFDocument.CountriesValue; } }

        /// <summary>
        /// Gets a value indicating if a Language is selected
        /// </summary>
        [Browsable(false)]
        public bool IsLanguageSelected { get { return (Language.Length > 0); } }

        /// <summary>
        /// Gets/sets the document country
        /// </summary>
        [SortIndex(6)]
        [EnableBy("IsLanguageSelected")]
        [ItemsSourceProperty("Countries")]
        public string Country
        {
            get
            {
                string _selectedCountry = string.Empty;
                string _selectedCountryName = string.Empty;
                if (_modelElement != null)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // Uses the same split as the Language getter, refreshing both caches from
                        // the current model tag.
                        _selectedCountry = _modelElement.GetLanguage();
                        if (_selectedCountry.Contains('-'))
                        {
                            string[] languageSplit = _selectedCountry.Split('-');
                            _language = languageSplit[0];
                            _country = languageSplit[1];
                        }
                        else
                        {
                            _language = _selectedCountry;
                            _country = string.Empty;
                        }

                        // A display name is looked up only when both parts exist. A tag without a
                        // country clears _country and yields an empty name.
                        if (!string.IsNullOrEmpty(_country) && !string.IsNullOrEmpty(_language))
                        {
                            Dictionary<string, string> document_countries = DocumentFactory.GetDocument().Countries;

                            if (document_countries.Count > 0)
                            {
                                // After skipping the first entry, the cached country code must
                                // contain an entry's key, compared case-insensitively. Unlike
                                // Language, an unmatched code returns an empty string rather than
                                // the raw code.
                                foreach (KeyValuePair<string, string> kvp in document_countries.Skip(1))
                                {
                                    if (_country.ToLower().Contains(kvp.Key.ToString().ToLower()))
                                    {
                                        _selectedCountryName = kvp.Value.ToString();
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
                return _selectedCountryName;
            }
            set
            {
                if (Country != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        string ietfCode = string.Empty;

                        // A country is resolved only when a language code is cached, and the
                        // comparison above has just refreshed that cache. Otherwise ietfCode stays
                        // empty and the tag is written as the language alone.
                        if ((!string.IsNullOrEmpty(value)) && (!string.IsNullOrEmpty(_language)))
                        {
                            // As for languages, two letters are taken as a code, and longer values
                            // are looked up by display name.
                            if (value.Length == 2)
                            {
                                ietfCode = value;
                            }
                            else
                            {
                                Dictionary<string, string> document_countries = DocumentFactory.GetDocument().Countries;

                                if (document_countries.Count > 0)
                                {
                                    // As for languages, the entry whose name is the whole value goes first (Romania, Oman).
                                    foreach (KeyValuePair<string, string> kvp in document_countries.Skip(1).OrderBy(e => e.Value.ToLower() != value.ToLower()))
                                    {
                                        if (value.ToLower().Contains(kvp.Value.ToString().ToLower()))
                                        {
                                            ietfCode = kvp.Key.ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (_modelElement != null)
                        {
                            // The country change is recorded as a single undo entry, without a
                            // batch.
                            DefaultChangeFactory.Current.OnChanging(this, "Country", Country, ietfCode);

                            _country = ietfCode;

                            // An empty country writes the bare language code. Otherwise both parts
                            // are joined and upper-cased: "en" and "GB" give "EN-GB".
                            if (string.IsNullOrEmpty(_country))
                            {
                                _modelElement.SetLanguage(_language);
                            }
                            else
                            {
                                string str = string.Format("{0}-{1}", _language, _country).ToUpper();
                                _modelElement.SetLanguage(str);
                            }

                            RaisePropertyChanged(() => Country);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the document title
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public string Title
        {
            get
            {
                string _title = string.Empty;
                if (_modelElement != null)
                {
                    _title = _modelElement.GetTitle();
                }
                return _title;
            }
            set
            {
                if (Title != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The old title is read before SetTitle runs, so undo restores the
                            // previous title.
                            DefaultChangeFactory.Current.OnChanging(this, "Title", Title, value);

                            _modelElement.SetTitle(value);
                            // Every title change, even to an empty string, sets this flag to true;
                            // no setter in this class sets it back to false.
                            _modelElement.SetHasDCTitle(true);
                            RaisePropertyChanged(() => Title);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the document author
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public string Author
        {
            get
            {
                string _author = string.Empty;
                if (_modelElement != null)
                {
                    _author = _modelElement.GetAuthor();
                }
                return _author;
            }
            set
            {
                if (Author != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "Author", Author, value);

                            _modelElement.SetAuthor(value);
                            RaisePropertyChanged(() => Author);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the document subject
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public string Subject
        {
            get
            {
                string _subject = string.Empty;
                if (_modelElement != null)
                {
                    _subject = _modelElement.GetSubject();
                }
                return _subject;
            }
            set
            {
                if (Subject != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "Subject", Subject, value);

                            _modelElement.SetSubject(value);
                            RaisePropertyChanged(() => Subject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the document keywords
        /// </summary>
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public string Keywords
        {
            get
            {
                string _keywords = string.Empty;
                if (_modelElement != null)
                {
                    _keywords = _modelElement.GetKeywords();
                }
                return _keywords;
            }
            set
            {
                if (Keywords != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "Keywords", Keywords, value);

                            _modelElement.SetKeywords(value);
                            RaisePropertyChanged(() => Keywords);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the Title shows up in the document
        /// </summary>
        public bool DisplayDocTitle
        {
            get
            {
                bool show_doc_title = false;
                if (_modelElement != null)
                {
                    show_doc_title = _modelElement.IsDisplayDocTitle();
                }

                return show_doc_title;
            }
            set
            {
                if (DisplayDocTitle != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The batch groups the display-title flag with the HasDisplayDocTitle
                            // change it can trigger, so one undo reverts both.
                            using (new UndoBatch(this, "DisplayDocTitle", false))
                            {
                                DefaultChangeFactory.Current.OnChanging(this, "DisplayDocTitle", DisplayDocTitle, value);

                                _modelElement.SetDisplayDocTitle(value);
                                RaisePropertyChanged(() => DisplayDocTitle);
                                // Turning display on also sets HasDisplayDocTitle to true. Turning
                                // it off leaves HasDisplayDocTitle as it was.
                                if (value == true)
                                {
                                    HasDisplayDocTitle = value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the metadata has a document display title
        /// </summary>
        [Browsable(false)]
        public bool HasDisplayDocTitle
        {
            get
            {
                bool has_display_doc_title = false;
                if (_modelElement != null)
                {
                    has_display_doc_title = _modelElement.HasDisplayDocTitle();
                }

                return has_display_doc_title;
            }
            set
            {
                if (HasDisplayDocTitle != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The property is hidden from the grid; within this class, only
                            // DisplayDocTitle sets it.
                            DefaultChangeFactory.Current.OnChanging(this, "HasDisplayDocTitle", HasDisplayDocTitle, value);

                            _modelElement.SetHasDisplayDocTitle(value);
                            RaisePropertyChanged(() => HasDisplayDocTitle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the metadata has a language
        /// </summary>
        [SortIndex(4)]
        public bool HasLanguage
        {
            get
            {
                bool has_language = false;
                if (_modelElement != null)
                {
                    has_language = _modelElement.HasLanguage();
                }

                return has_language;
            }
            set
            {
                if (HasLanguage != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The batch lets one undo restore both the flag and the language that
                            // clearing it removes.
                            using (new UndoBatch(this, "HasLanguage", false))
                            {
                                DefaultChangeFactory.Current.OnChanging(this, "HasLanguage", HasLanguage, value);

                                // The flag is written before Language is cleared. The nested
                                // Language setter then assigns HasLanguage = false, which matches
                                // the model and stops instead of recursing.
                                _modelElement.SetHasLanguage(value);

                                if (!value)
                                {
                                    // Clearing the flag also clears the language code and, through
                                    // the Language setter, the country. Setting it to true picks
                                    // no language.
                                    Language = string.Empty;
                                }

                                RaisePropertyChanged(() => HasLanguage);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is PDF/UA compliant
        /// </summary>
        [SortIndex(7)]
        [DisplayName("PDF/UA Compliant")]
        public bool PdfUACompliant
        {
            get
            {
                bool isPdfUACompliant = false;
                if (_modelElement != null)
                {
                    isPdfUACompliant = _modelElement.IsPdfUACompliant();
                }

                return isPdfUACompliant;
            }
            set
            {
                if (PdfUACompliant != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The compliance flags from here to the end of the class share one
                            // pattern: compare, require a document, record old and new values for
                            // undo, write the model flag, notify. Each flag is independent, and
                            // setting one changes no other.
                            DefaultChangeFactory.Current.OnChanging(this, "PdfUACompliant", PdfUACompliant, value);

                            _modelElement.SetPdfUACompliant(value);
                            RaisePropertyChanged(() => PdfUACompliant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is WCAG 2.0 Level AA compliant
        /// </summary>
        [SortIndex(8)]
        [DisplayName("WCAG 2.0 AA Compliant")]
        public bool WCAG2Compliant
        {
            get
            {
                bool isWcag2Compliant = false;
                if (_modelElement != null)
                {
                    isWcag2Compliant = _modelElement.IsWCAG2Compliant();
                }

                return isWcag2Compliant;
            }
            set
            {
                if (WCAG2Compliant != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "WCAG2Compliant", WCAG2Compliant, value);

                            // The getter reads this flag back from the model, so the grid shows
                            // the stored value, not a result computed here.
                            _modelElement.SetWCAG2Compliant(value);
                            RaisePropertyChanged(() => WCAG2Compliant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is OBNERIA 2018 regulation Compliant
        /// </summary>
        [SortIndex(9)]
        [DisplayName("OBNERIA 2018 regulations Compliant")]
        public bool OBNERIA2018Compliant
        {
            get
            {
                bool isOBNERIA2018Compliant = false;
                if (_modelElement != null)
                {
                    isOBNERIA2018Compliant = _modelElement.IsOBNERIA2018Compliant();
                }

                return isOBNERIA2018Compliant;
            }
            set
            {
                if (OBNERIA2018Compliant != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "OBNERIA2018Compliant", OBNERIA2018Compliant, value);

                            // This is a stored flag only: the value is whatever was last set or
                            // loaded, and the document is not evaluated against the regulation
                            // here.
                            _modelElement.SetOBNERIA2018Compliant(value);
                            RaisePropertyChanged(() => OBNERIA2018Compliant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is WCAG 2.1 Level AA compliant
        /// </summary>
        [SortIndex(10)]
        [DisplayName("WCAG 2.1 AA Compliant")]
        public bool WCAG2_1Compliant
        {
            get
            {
                bool isWcag2_1Compliant = false;
                if (_modelElement != null)
                {
                    isWcag2_1Compliant = _modelElement.IsWCAG2_1Compliant();
                }

                return isWcag2_1Compliant;
            }
            set
            {
                if (WCAG2_1Compliant != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "WCAG2_1Compliant", WCAG2_1Compliant, value);

                            // This has its own model flag, separate from the WCAG 2.0 and 2.2
                            // flags.
                            _modelElement.SetWCAG2_1Compliant(value);
                            RaisePropertyChanged(() => WCAG2_1Compliant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is WCAG 2.2 Level AA compliant
        /// </summary>
        [SortIndex(11)]
        [DisplayName("WCAG 2.2 AA Compliant")]
        public bool WCAG2_2Compliant
        {
            get
            {
                bool isWcag2_2Compliant = false;
                if (_modelElement != null)
                {
                    isWcag2_2Compliant = _modelElement.IsWCAG2_2Compliant();
                }

                return isWcag2_2Compliant;
            }
            set
            {
                if (WCAG2_2Compliant != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "WCAG2_2Compliant", WCAG2_2Compliant, value);

                            // Like the other WCAG flags, this one is written directly, with no
                            // batch and no change to related flags.
                            _modelElement.SetWCAG2_2Compliant(value);
                            RaisePropertyChanged(() => WCAG2_2Compliant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document has Suspects
        /// </summary>
        [Category("")]
        public bool Suspects
        {
            get
            {
                bool hasSuspects = false;
                if (_modelElement != null)
                {
                    hasSuspects = _modelElement.HasSuspects();
                }
                return hasSuspects;
            }
            set
            {
                if (Suspects != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "Suspects", Suspects, value);

                            // The flag is written as given; it is recorded for undo but no other
                            // property is updated with it.
                            _modelElement.SetHasSuspects(value);
                            RaisePropertyChanged(() => Suspects);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if the document is marked for accessibility
        /// </summary>
        [Category("")]
        public bool Marked
        {
            get
            {
                bool isMarked = false;
                if (_modelElement != null)
                {
                    isMarked = _modelElement.IsMarked();
                }
                return isMarked;
            }
            set
            {
                if (Marked != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            DefaultChangeFactory.Current.OnChanging(this, "Marked", Marked, value);

                            // Like Suspects, this is a single model write without a batch; Marked
                            // and Suspects do not affect each other here.
                            _modelElement.SetMarked(value);
                            RaisePropertyChanged(() => Marked);
                        }
                    }
                }
            }
        }
    }
}
