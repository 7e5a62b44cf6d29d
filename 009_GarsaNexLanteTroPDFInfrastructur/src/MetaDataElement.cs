/*
 * Presents a document's metadata record (language tag, title, author, subject, keywords,
 * display-title flags and compliance flags) as editable properties backed by a CyviDor IMetaData
 * object. The model stores language and country as one tag, either a bare language or
 * "language-country". The Language and Country getters split that tag into the cached _language
 * and _country fields on each read. Both setters read their property before writing, so the caches
 * match the model before the new code is merged with the other half and written back. Most other
 * properties pass straight through to the model and return empty or false when there is none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;


namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class MetaDataElement : PDFElement
    {
        private CyviDor.Model.IMetaData _modelElement = null;
        /// <summary>
        /// Cached halves of the model's language tag, refreshed by the Language and Country getters
        /// and consumed by both setters. They keep their previous values whenever a getter skips
        /// the refresh because no model or no document is present.
        /// </summary>
        private string _language = null;
        private string _country = null;

        public MetaDataElement(CyviDor.Model.IModelElement modelElement) : base(modelElement)
        {
            // The cast yields null for a model element that is not IMetaData, and most properties
            // then return empty or false and ignore writes.
            _modelElement = modelElement as CyviDor.Model.IMetaData;
        }

        [Browsable(false)]
        public IList<string> Languages
        {
            get
            {
                return PDFDocument.LanguagesValue;
            }
        }

        [SortIndex(5)]
        [ReadOnly(true)]
        public string Language
        {
            get
            {
                string langLabel = string.Empty;
                string langCode = string.Empty;

                if ((_modelElement != null) && (DocumentFactory.GetDocument() != null))
                {
                    // The whole tag is split here. A stored "EN-US" gives _language "EN" and
                    // _country "US", while "fr" gives _language "fr" and an empty _country. Only
                    // the first two dash-separated parts are kept.
                    langLabel = _modelElement.GetLanguage();

                    //if language and country is specified
                    if (langLabel.Contains('-'))
                    {
                        var langSplit = langLabel.Split('-');
                        _language = langSplit[0];
                        _country = langSplit[1];
                    }
                    else
                    {
                        _language = langLabel;
                        _country = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(_language))
                    {
                        Dictionary<string, string> LanguageDictionary = DocumentFactory.GetDocument().Languages;
                        if (LanguageDictionary.Count > 0)
                        {
                            // The first enumerated entry of the document's Languages dictionary is
                            // skipped. The match is the first remaining entry whose key, ignoring
                            // case, occurs inside the language part, and that entry's value is
                            // returned.
                            foreach (var kvp in LanguageDictionary.Skip(1))
                            {
                                if (_language.ToLower().Contains(kvp.Key.ToString().ToLower()))
                                {
                                    langCode = kvp.Value.ToString();
                                    break;
                                }
                            }
                        }
                    }
                }
                // When no entry matched, the raw language part of the tag is returned instead, so
                // an unrecognised code is still displayed.
                if (!string.IsNullOrEmpty(langCode))
                {
                    return langCode;
                }
                return _language;
            }

            set
            {
                // Reading Language here also refreshes _language and _country from the model. The
                // merge further down relies on that to keep the existing country.
                if (Language != value)
                {
                    // Language writes need an open document from DocumentFactory; without one
                    // nothing changes and no notification is raised.
                    if (DocumentFactory.GetDocument() != null)
                    {
                        var langCode = string.Empty;

                        // A null or empty value leaves the code empty, which later writes a tag
                        // without a language. A two-character value such as "de" is taken as a
                        // code as is. A longer value is treated as a label and matched against
                        // entry values.
                        if (!string.IsNullOrEmpty(value))
                        {
                            //if language code is selected just assign it
                            if (value.Length == 2)
                            {
                                langCode = value;
                            }
                            else                                
                            {
                                Dictionary<string, string> LanguageDictionary = DocumentFactory.GetDocument().Languages;
                                if (LanguageDictionary.Count > 0)
                                {
                                    foreach (var kvp in LanguageDictionary.Skip(1))
                                    {
                                        // The match is the first entry (after the skipped first)
                                        // whose value, ignoring case, occurs inside the given
                                        // label.
                                        if (value.ToLower().Contains(kvp.Value.ToString().ToLower()))
                                        {
                                            langCode = kvp.Key.ToString();
                                            // The matched key has its underscores removed before
                                            // it becomes the stored language code.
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
                            // With an empty code or no cached country, only the language is
                            // written and the country is cleared through the Country setter. With
                            // both parts present, for example "de" and "AT", the tag is written as
                            // "DE-AT". Only this combined form is upper-cased.
                            if ((string.IsNullOrEmpty(_language)) || (string.IsNullOrEmpty(_country)))
                            {
                                //if language or country is not selected
                                _modelElement.SetLanguage(_language);
                                Country = string.Empty;
                                RaisePropertyChanged(() => Country);
                            }
                            else
                            {
                                //if both language and country codes are selected
                                var temp = string.Format("{0}-{1}", _language, _country);
                                _modelElement.SetLanguage(temp.ToUpper());
                            }

                            if (!string.IsNullOrEmpty(_language))
                            {
                                HasLanguage = true;
                            }
                            else
                            {
                                HasLanguage = false;
                            }
                            // IsLanguageSelected is derived from Language, so it is announced
                            // together with it.
                            RaisePropertyChanged(() => Language);
                            RaisePropertyChanged(() => IsLanguageSelected);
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

        [Browsable(false)]
        public bool IsLanguageSelected
        {
            get
            {
                // True when the Language getter yields a non-empty label or code. Calling that
                // getter also refreshes the cached language and country.
                return Language.Length > 0;
            }
        }

        [ReadOnly(true)]
        [SortIndex(6)]
        public string Country
        {
            get
            {
                string countryLabel = string.Empty;
                string countryCode = string.Empty;

                if ((_modelElement != null) && (DocumentFactory.GetDocument() != null))
                {
                    // Parses the same tag as the Language getter and refreshes both cached fields
                    // the same way.
                    countryLabel = _modelElement.GetLanguage();

                    //if language and country is specified
                    if (countryLabel.Contains('-'))
                    {
                        var langSplit = countryLabel.Split('-');
                        _language = langSplit[0];
                        _country = langSplit[1];
                    }
                    else
                    {
                        _language = countryLabel;
                        _country = string.Empty;
                    }

                    // A country is looked up only when both parts exist. Otherwise the cached
                    // country is cleared and the property reads as empty.
                    if (!string.IsNullOrEmpty(_country) && !string.IsNullOrEmpty(_language))
                    {
                        Dictionary<string, string> CountryDictionary = DocumentFactory.GetDocument().Countries;
                        if (CountryDictionary.Count > 0)
                        {
                            // The first enumerated entry of the Countries dictionary is skipped.
                            // The match is the first remaining entry whose key, ignoring case,
                            // occurs inside the country part; for a tag of "DE-AT" that means a
                            // key contained in "at".
                            foreach (var kvp in CountryDictionary.Skip(1))
                            {
                                if (_country.ToLower().Contains(kvp.Key.ToString().ToLower()))
                                {
                                    countryCode = kvp.Value.ToString();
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
                // Unlike Language, an unmatched country yields an empty string rather than the raw
                // part of the tag.
                return countryCode;
            }

            set
            {
                // The comparison reads Country, which refreshes _language from the model before it
                // is checked below.
                if (Country != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        var countryCode = string.Empty;
                        
                        // A country is accepted only alongside a language. With an empty _language
                        // the code stays empty and the tag is rewritten as the language alone.
                        if ((!string.IsNullOrEmpty(value)) && (!string.IsNullOrEmpty(_language)))
                        {
                            //if country code is selected just assign it
                            if (value.Length == 2)
                            {
                                // A two-character value is used as the country code directly, with
                                // no dictionary lookup.
                                countryCode = value;
                            }
                            else
                            {
                                Dictionary<string, string> CountryDictionary = DocumentFactory.GetDocument().Countries;
                                if (CountryDictionary.Count > 0)
                                {
                                    // A longer label is matched by finding the first entry whose
                                    // value occurs inside it, and that entry's key is taken
                                    // unchanged.
                                    foreach (var kvp in CountryDictionary.Skip(1))
                                    {
                                        if (value.ToLower().Contains(kvp.Value.ToString().ToLower()))
                                        {
                                            countryCode = kvp.Key.ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (_modelElement != null)
                        {
                            _country = countryCode;
                            // An empty code leaves only the language in the model. Otherwise the
                            // tag becomes "language-country" upper-cased, so "fr" and "ca" become
                            // "FR-CA".
                            if ((string.IsNullOrEmpty(_country)))
                            {
                                //if country is not selected just assign the language
                                _modelElement.SetLanguage(_language);
                            }
                            else
                            {
                                //if both language and country codes are selected
                                var temp = string.Format("{0}-{1}", _language, _country);
                                _modelElement.SetLanguage(temp.ToUpper());
                            }
                            RaisePropertyChanged(() => Country);
                        }
                    }
                }
            }
        }

        [SortIndex(7)]
        [DisplayName("PDF/UA Compliant")]
        public bool PdfUACompliant
        {
            get
            {
                var output = false;
                if (_modelElement != null)
                {
                    // Each compliance flag is read from the model on every access. No state is
                    // kept on this element.
                    output = _modelElement.IsPdfUACompliant();
                }
                return output;
            }
            set { }
        }

        [SortIndex(8)]
        [DisplayName("WCAG 2.0 AA Compliant")]
        public bool WCAG2Compliant
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    output = _modelElement.IsWCAG2Compliant();
                }
                return output;
            }
            set { }
        }

        [SortIndex(9)]
        [DisplayName("OBNERIA 2018 regulations Compliant")]
        public bool OBNERIA2018Compliant
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    output = _modelElement.IsOBNERIA2018Compliant();
                }
                return output;
            }
            set { }
        }

        [SortIndex(10)]
        [DisplayName("WCAG 2.1 AA Compliant")]
        public bool WCAG2_1Compliant
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    output = _modelElement.IsWCAG2_1Compliant();
                }
                return output;
            }
            set { }
        }

        [SortIndex(11)]
        [DisplayName("WCAG 2.2 AA Compliant")]
        public bool WCAG2_2Compliant
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    output = _modelElement.IsWCAG2_2Compliant();
                }
                return output;
            }
            set { }
        }

        [ReadOnly(true)]
        public string Title
        {
            get
            {
                var title = string.Empty;
                if (_modelElement != null)
                {
                    title = _modelElement.GetTitle();
                }
                return title;
            }

            set
            {
                // The text setters share one pattern: skip when the value is unchanged, require an
                // open document and a metadata model, write, then notify.
                if (Title != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetTitle(value);
                            // Setting a title also calls SetHasDCTitle(true) on the model, which
                            // the author, subject and keywords setters do not do.
                            _modelElement.SetHasDCTitle(true);
                            RaisePropertyChanged(() => Title);
                        }
                    }
                }
            }
        }

        [ReadOnly(true)]
        public string Author
        {
            get
            {
                var author = string.Empty;
                if (_modelElement != null)
                {
                    author = _modelElement.GetAuthor();
                }
                return author;
            }

            set
            {
                if (Author != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetAuthor(value);
                            RaisePropertyChanged(() => Author);
                        }
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string Subject
        {
            get
            {
                var subject = string.Empty;
                if (_modelElement != null)
                {
                    subject = _modelElement.GetSubject();
                }
                return subject;
            }

            set
            {
                if (Subject != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetSubject(value);
                            RaisePropertyChanged(() => Subject);
                        }
                    }
                }
            }
        }

        [ReadOnly(true)]
        [HeaderPlacement(HeaderPlacement.Left)]
        [Height(50)]
        public string Keywords
        {
            get
            {
                var keywords = string.Empty;
                if (_modelElement != null)
                {
                    keywords = _modelElement.GetKeywords();
                }
                return keywords;
            }

            set
            {
                if (Keywords != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            _modelElement.SetKeywords(value);
                            RaisePropertyChanged(() => Keywords);
                        }
                    }

                }
            }
        }

        public bool DisplayDocTitle
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    // Read through IsDisplayDocTitle, a separate model call from
                    // HasDisplayDocTitle below.
                    output = _modelElement.IsDisplayDocTitle();
                }
                return output;
            }
            set { }
        }


        [Browsable(false)]
        public bool HasDisplayDocTitle
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    output = _modelElement.HasDisplayDocTitle();
                }
                return output;
            }

            set
            {
                // The comparison reads the model flag first, so re-setting the current value
                // writes nothing.
                if (HasDisplayDocTitle != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        _modelElement.SetHasDisplayDocTitle(value);
                        RaisePropertyChanged(() => HasDisplayDocTitle);
                    }
                }
            }
        }

        [SortIndex(4)]
        public bool HasLanguage
        {
            get
            {
                var lang = false;
                if (_modelElement != null)
                {
                    // Reported straight from the model, so it reflects whatever tag the Language
                    // or Country setter last wrote.
                    lang = _modelElement.HasLanguage();
                }
                return lang;
            }
            set { }
        }

        [Category("")]
        public bool Suspects
        {
            get
            {
                bool output = false;
                if (_modelElement != null)
                {
                    // Read from the model's HasSuspects on each access.
                    output = _modelElement.HasSuspects();
                }
                return output;
            }
            set { }
        }
    }
}
