/*
 * Wraps a tagged structure element from the native PDF model as an editable, undoable object for a
 * property grid. Most properties read straight from the ITag on every get. On set, most of them
 * skip the write when no document is open; otherwise they record old and new values with
 * MonitoredUndo, write to the tag and raise PropertyChanged. Language and country are stored in
 * the tag as one code such as "EN-US" and are translated to and from display names through the
 * document's Languages and Countries dictionaries. The _language and _country fields are refreshed
 * by each getter and then read by the setters. Static helpers pick the element class for a tag by
 * its standard role, create new tags, and add an H6 role map for heading names above H6.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using CyviDor.Model;
    using Models;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

    /// <summary>
    /// The element with role assigned to it
    /// </summary>
    public class RoleMappedElement : StructureElement
    {
        #region [Fields]

        /// <summary>
        /// The tag provided by native library
        /// </summary>
        private ITag _modelElement;

        /// <summary>
        /// The standard type the element is mapped to
        /// </summary>
        private string _roleMappedToType;

        /// <summary>
        /// Whether the element type is mapped to a standard type
        /// </summary>
        private bool _isMapped;

        /// <summary>
        /// The language part of the element language
        /// </summary>
        private string _language;

        /// <summary>
        /// The country part of the element language
        /// </summary>
        private string _country;

        /// <summary>
        /// Whether the element is removed by a role map update
        /// </summary>
        private bool _isRoleMapRemoved;

        #endregion

        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="RoleMappedElement" /> class.
        /// </summary>
        /// <param name="modelElement">The structure element of Xelements provided by native library</param>
        /// <param name="parent">The parent structure element</param>
        public RoleMappedElement(IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent as PDFElement)
        {
            // The base constructor gets the parent through an "as PDFElement" cast, so a parent of
            // any other IStructureElement type arrives there as null.
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.RoleMappedElement, Constants.Begin);
            // If the model element is not an ITag, _modelElement is null; every getter below then
            // falls back to its default and most setters ignore writes.
            this._modelElement = this.ModelElement as ITag;
            // _isMapped starts true because the RoleMappedToType setter only updates IsMapped when
            // the new value differs from the field, which is still null here. A null standard name
            // therefore leaves IsMapped true, which is why CreateRoleMappedElement sets it to
            // false in that case.
            this._isMapped = true;
            // Type reads the tag's type name, and the standard role found for it is stored through
            // the property setter so that IsMapped and change notification follow.
            this.RoleMappedToType = GetStandardName(Type);
            this.DisplayErrorMessage = true;
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.RoleMappedElement, Constants.Finish);
        }
        #endregion

        #region [Properties]

        /// <summary>
        /// Gets or Sets whether the error message
        /// </summary>
        [Browsable(false)]
        public bool DisplayErrorMessage { get; set; }

        /// <summary>
        /// Gets Supported languages.
        /// </summary>
        [Browsable(false)]
        public IList<string> Languages
        {
            get
            {
                // The list is static on PDFDocument, so every element offers the same choices; it
                // feeds the Language editor through ItemsSourceProperty("Languages").
                return PDFDocument.LanguagesValue;
            }
        }

        /// <summary>
        /// Gets or sets Set the language in a structure type for the text inside the tag.
        /// </summary>
        [PropertyTools.DataAnnotations.SortIndex(4)]
        [PropertyTools.DataAnnotations.ItemsSourceProperty("Languages")]
        public string Language
        {
            get
            {
                string lang = string.Empty;
                string iso369 = string.Empty;
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // The code is read fresh from the tag on every get, and this getter overwrites
                    // the _language and _country fields as a side effect; the setters rely on that
                    // refresh.
                    lang = _modelElement.GetLanguage();
                    // Splitting on '-' turns "EN-US" into _language "EN" and _country "US". A code
                    // with no dash, such as "EN", leaves the country empty, and only the first two
                    // parts are kept if there are more dashes.
                    if (lang.Contains('-'))
                    {
                        string[] twoLettercodes = lang.Split('-');
                        _language = twoLettercodes[0];
                        _country = twoLettercodes[1];
                    }
                    else
                    {
                        _language = lang;
                        _country = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(_language))
                    {
                        Dictionary<string, string> dicCountry = DocumentFactory.GetDocument().Languages;

                        if (dicCountry.Count > 0)
                        {
                            // Skip(1) leaves out the first dictionary entry. Matching is by
                            // substring and ignores case, so the first remaining key contained in
                            // the language part wins and its value, the name shown in the list, is
                            // returned.
                            foreach (KeyValuePair<string, string> element in dicCountry.Skip(1))
                            {
                                if (_language.ToLower().Contains(element.Key.ToString().ToLower()))
                                {
                                    iso369 = element.Value.ToString();
                                    break;
                                }
                            }
                        }
                    }
                }

                // With no match, no tag or no document, the raw language code is returned instead,
                // so callers may see either a display name or a bare code.
                if (!string.IsNullOrEmpty(iso369))
                {
                    return iso369;
                }

                return _language;
            }

            set
            {
                // Reading this.Language here also refreshes _country from the tag, so the country
                // test further down uses the tag's current country.
                if (this.Language != value && DocumentFactory.GetDocument() != null)
                {
                    string saveValue = string.Empty;
                    if (!string.IsNullOrEmpty(value))
                    {
                        ////the language sent from the UI will have the full name of the language so it gets converted into the two letter value.
                        if (value.Length == 2)
                        {
                            // A two-character value such as "fr" is stored as given, with no
                            // dictionary lookup.
                            saveValue = value;
                        }
                        else
                        {
                            Dictionary<string, string> dicLanguage = DocumentFactory.GetDocument().Languages;
                            if (dicLanguage.Count > 0)
                            {
                                // Reverse lookup: the first entry after the first whose value is
                                // contained in the input, ignoring case, supplies its key with
                                // underscores removed. If nothing matches, saveValue stays empty
                                // and the language is cleared.
                                foreach (KeyValuePair<string, string> element in dicLanguage.Skip(1))
                                {
                                    if (value.ToLower().Contains(element.Value.ToString().ToLower()))
                                    {
                                        saveValue = element.Key.ToString();
                                        saveValue = saveValue.Replace("_", string.Empty);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (_modelElement != null)
                    {
                        // The batch groups this change with the Country and HasLanguage changes
                        // made inside it, so one undo step restores all of them.
                        using (new MonitoredUndo.UndoBatch(this, "Language"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Language", this.Language, saveValue);
                            _language = saveValue;
                            // Without both parts, the bare language code is written and Country is
                            // cleared. Otherwise both are joined and upper-cased: saveValue "fr"
                            // with country "ca" is written as "FR-CA".
                            if (string.IsNullOrEmpty(_language) || string.IsNullOrEmpty(_country))
                            {
                                _modelElement.SetLanguage(_language);
                                this.Country = string.Empty;
                                RaisePropertyChanged(() => this.Country);
                            }
                            else
                            {
                                string twoLetterCode = string.Format("{0}-{1}", _language, _country).ToUpper();
                                _modelElement.SetLanguage(twoLetterCode);
                            }

                            RaisePropertyChanged(() => this.Language);
                            RaisePropertyChanged(() => this.IsLanguageSelected);

                            // HasLanguage follows whether a code was stored. Setting it to false
                            // calls back into this setter with an empty value, and the inequality
                            // tests at the start of both setters end that exchange.
                            if (!string.IsNullOrWhiteSpace(saveValue))
                            {
                                this.HasLanguage = true;
                            }
                            else
                            {
                                this.HasLanguage = false;
                            }
                        }
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    this.HasLanguage = false;
                }
            } 
        }

        /// <summary>
        /// Gets supported countries.
        /// </summary>
        [Browsable(false)]
        public IList<string> Countries
        {
            get
            {
                // Static list shared by all elements; it feeds the Country editor through
                // ItemsSourceProperty("Countries").
                return PDFDocument.CountriesValue;
            }
        }

        /// <summary>
        /// Country's EnableBy("IsLanguageSelected") reads this, so the country editor is enabled
        /// only while Language returns non-empty text.
        /// </summary>
        [Browsable(false)]
        public bool IsLanguageSelected
        {
            get
            {
                return this.Language.Length > 0;
            }
        }

        /// <summary>
        /// Gets or sets country value.
        /// </summary>
        [PropertyTools.DataAnnotations.SortIndex(5)]
        [PropertyTools.DataAnnotations.EnableBy("IsLanguageSelected")]
        [PropertyTools.DataAnnotations.ItemsSourceProperty("Countries")]
        public string Country
        {
            get
            {
                string twoletterCode = string.Empty;
                string iSO_3166 = string.Empty;
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // Same split as in the Language getter, and it refreshes both cached fields in
                    // the same way.
                    twoletterCode = _modelElement.GetLanguage();

                    if (twoletterCode.Contains('-'))
                    {
                        string[] twoLettercodes = twoletterCode.Split('-');
                        _language = twoLettercodes[0];
                        _country = twoLettercodes[1];
                    }
                    else
                    {
                        _language = twoletterCode;
                        _country = string.Empty;
                    }

                    // A country name is looked up only when both parts exist. Unlike Language, an
                    // unmatched or missing country returns an empty string, never the raw code.
                    if (!string.IsNullOrEmpty(_country) && !string.IsNullOrEmpty(_language))
                    {
                        // Skip the first element.
                        Dictionary<string, string> dicCountry = DocumentFactory.GetDocument().Countries;

                        if (dicCountry.Count > 0)
                        {
                            // Same lookup rule as for languages: skip the first entry, then take
                            // the first key contained in the country part, ignoring case.
                            foreach (KeyValuePair<string, string> element in dicCountry.Skip(1))
                            {
                                if (_country.ToLower().Contains(element.Key.ToString().ToLower()))
                                {
                                    iSO_3166 = element.Value.ToString();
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

                return iSO_3166;
            }

            set
            {
                // Reading this.Country refreshes _language from the tag before it is tested just
                // below.
                if (this.Country != value && DocumentFactory.GetDocument() != null)
                {
                    string saveCountryValue = string.Empty;
                    // A country is kept only when a language exists. With no language, any input
                    // becomes empty, and the bare language code is written back.
                    if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(_language))
                    {
                        if (value.Length == 2)
                        {
                            // A two-letter value is stored as given. Keys found by the name lookup
                            // below are used unchanged, without the underscore stripping done for
                            // languages.
                            saveCountryValue = value;
                        }
                        else
                        {
                            Dictionary<string, string> dicCountry = DocumentFactory.GetDocument().Countries;
                            if (dicCountry.Count > 0)
                            {
                                foreach (KeyValuePair<string, string> element in dicCountry.Skip(1))
                                {
                                    if (value.ToLower().Contains(element.Value.ToString().ToLower()))
                                    {
                                        saveCountryValue = element.Key.ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (_modelElement != null)
                    {
                        // This setter records the change but opens no UndoBatch of its own; when
                        // called from the Language setter, it falls inside that batch.
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Country", this.Country, saveCountryValue);
                        _country = saveCountryValue;

                        if (string.IsNullOrEmpty(_country))
                        {
                            _modelElement.SetLanguage(_language);
                        }
                        else
                        {
                            // For example, _language "en" with country "gb" is written to the tag
                            // as "EN-GB".
                            string newCulture = string.Format("{0}-{1}", _language, _country).ToUpper();
                            _modelElement.SetLanguage(newCulture);
                        }

                        RaisePropertyChanged(() => this.Country);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure type definition contains a detectable language.
        /// </summary>
        [PropertyTools.DataAnnotations.SortIndex(3)]
        public bool HasLanguage
        {
            get
            {
               bool isExpansionText = false;
               if (_modelElement != null)
               {
                   // The flag comes from the tag, not from whether a language code is present, and
                   // it is false when there is no tag.
                   isExpansionText = _modelElement.HasLanguage();
               }

               return isExpansionText;
            }

            set
            {
                if (this.HasLanguage != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "HasLanguage"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasLanguage", this.HasLanguage, value);
                            // Turning the flag off also empties Language inside the same batch, so
                            // one undo restores both the flag and the code.
                            _modelElement.SetHasLanguage(value);

                            if (!value)
                            {
                                this.Language = string.Empty;
                            }

                            RaisePropertyChanged(() => this.HasLanguage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ExpansionText.
        /// </summary>
        [PropertyTools.DataAnnotations.Height(50, double.NaN)]
        [PropertyTools.DataAnnotations.HeaderPlacement(PropertyTools.DataAnnotations.HeaderPlacement.Above)]
        public string ExpansionText
        {
            get
            {
                string expansionTextValue = string.Empty;
                if (_modelElement != null)
                {
                    // Read straight from the tag; empty when there is no tag.
                    expansionTextValue = _modelElement.GetExpansionText();
                }

                return expansionTextValue;
            }

            set
            {
                if (this.ExpansionText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "ExpansionText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ExpansionText", this.ExpansionText, value);
                            _modelElement.SetExpansionText(value);
                            // Keeps HasExpansionText in step: non-empty text turns it on, and null
                            // or empty text turns it off. The flag's setter in turn clears the
                            // text when turned off, and the equality tests at the start of both
                            // setters end that exchange.
                            this.HasExpansionText = (value != null && value.Length > 0) ? true : false;
                            RaisePropertyChanged(() => this.ExpansionText);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    // When the text is unchanged or no document is open, an empty value still
                    // makes sure the flag is off.
                    this.HasExpansionText = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure type definition contains a detectable expansion text.
        /// </summary>
        public bool HasExpansionText
        {
            get
            {
               bool isExpansionText = false;
               if (_modelElement != null)
               {
                   isExpansionText = _modelElement.HasExpansionText();
               }

               return isExpansionText;
            }

            set
            {
                if (this.HasExpansionText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "HasExpansionText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasExpansionText", this.HasExpansionText, value);
                            // Turning the flag off empties the text in the same undo batch, so
                            // undo restores both the flag and the text.
                            _modelElement.SetHasExpansionText(value);

                            if (!value)
                            {
                                this.ExpansionText = string.Empty;
                            }

                            RaisePropertyChanged(() => this.HasExpansionText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ActualText.
        /// </summary>
        [PropertyTools.DataAnnotations.Height(50, double.NaN)]
        [PropertyTools.DataAnnotations.HeaderPlacement(PropertyTools.DataAnnotations.HeaderPlacement.Above)]
        public string ActualText
        {
            get
            {
                string actualTextValue = string.Empty;
                if (_modelElement != null)
                {
                    // Read straight from the tag; empty when there is no tag.
                    actualTextValue = _modelElement.GetActualText();
                }

                return actualTextValue;
            }

            set
            {
                if (this.ActualText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "ActualText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ActualText", this.ActualText, value);
                            _modelElement.SetActualText(value);
                            // Same pairing as ExpansionText: the flag tracks whether non-empty
                            // text was set.
                            this.HasActualText = (value != null && value.Length > 0) ? true : false;
                            RaisePropertyChanged(() => this.ActualText);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    // An empty value still clears the flag even when nothing else changes.
                    this.HasActualText = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure type definition contains a detectable actual text.
        /// </summary>
        public bool HasActualText
        {
            get
            {
               bool isActualText = false;
               if (_modelElement != null)
               {
                   isActualText = _modelElement.HasActualText();
               }

               return isActualText;
            }

            set
            {
                if (this.HasActualText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "HasActualText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasActualText", this.HasActualText, value);
                            // Turning the flag off also empties ActualText inside the same batch.
                            _modelElement.SetHasActualText(value);

                            if (!value)
                            {
                                this.ActualText = string.Empty;
                            }

                            RaisePropertyChanged(() => this.HasActualText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AltText.
        /// </summary>
        [PropertyTools.DataAnnotations.Height(50, double.NaN)]
        [PropertyTools.DataAnnotations.HeaderPlacement(PropertyTools.DataAnnotations.HeaderPlacement.Above)]
        public string AltText
        {
            get
            {
                string altTextValue = string.Empty;
                if (_modelElement != null)
                {
                    // Read straight from the tag; empty when there is no tag.
                    altTextValue = _modelElement.GetAltText();
                }

                return altTextValue;
            }

            set
            {
                if (this.AltText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "AltText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "AltText", this.AltText, value);
                            _modelElement.SetAltText(value);
                            // Same pairing again: HasAltText becomes true only for non-empty text.
                            this.HasAltText = (value != null && value.Length > 0) ? true : false;
                            RaisePropertyChanged(() => this.AltText);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(value))
                {
                    // An empty value still clears the flag even when the text is already equal.
                    this.HasAltText = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure type definition contains a detectable alternate text.
        /// </summary>
        public bool HasAltText
        {
            get
            {
               bool isAltText = false;
               if (_modelElement != null)
               {
                   isAltText = _modelElement.HasAltText();
               }

               return isAltText;
            }

            set
            {
                if (this.HasAltText != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "HasAltText"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasAltText", this.HasAltText, value);
                            // Turning the flag off also empties AltText inside the same batch.
                            _modelElement.SetHasAltText(value);

                            if (!value)
                            {
                                this.AltText = string.Empty;
                            }

                            RaisePropertyChanged(() => this.HasAltText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets title string.
        /// </summary>
        public string Title
        {
            get
            {
                string title = string.Empty;
                if (_modelElement != null)
                {
                    // Read straight from the tag; empty when there is no tag.
                    title = _modelElement.GetTitle();
                }

                return title;
            }

            set
            {
                if (this.Title != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "Title"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Title", this.Title, value);
                            _modelElement.SetTitle(value);
                            // HasTitle follows whether the title is non-empty. Unlike the other
                            // text setters, there is no else branch, so setting an unchanged empty
                            // title leaves HasTitle as it is.
                            this.HasTitle = (value != null && value.Length > 0) ? true : false;
                            RaisePropertyChanged(() => this.Title);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure type definition contains a detectable title attribute.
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
                if (this.HasTitle != value && DocumentFactory.GetDocument() != null)
                {
                    if (_modelElement != null)
                    {
                        using (new MonitoredUndo.UndoBatch(this, "HasTitle"))
                        {
                            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasTitle", this.HasTitle, value);
                            // Turning the flag off also empties Title inside the same batch.
                            _modelElement.SetHasTitle(value);

                            if (!value)
                            {
                                this.Title = string.Empty;
                            }

                            RaisePropertyChanged(() => this.HasTitle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Type of elementS
        /// </summary>
        public override string Type
        {
            get
            {
                string type = string.Empty;
                if (_modelElement != null)
                {
                    // The tag's current type name, which may be a custom name rather than a
                    // standard role.
                    type = _modelElement.GetTagTypeName();
                }

                return type;
            }

            set
            {
                // A null value is ignored silently; a whitespace-only value sets
                // EmptyTypeException as the error message.
                if (value != null && DocumentFactory.GetDocument() != null)
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // The limit is counted in UTF-16 bytes, two per character, so 127 bytes is
                        // 63.5 characters. A 100-character name has 200 bytes and is cut to its
                        // first 127 bytes: 63 whole characters plus half of the 64th.
                        if (System.Text.Encoding.Unicode.GetByteCount(value) > 127)
                        {
                            this.ErrorMessage = string.Format(SataLiteResources.Messages.ExceedStringLength, "Type"); ////For this purpose the value is used like ITem1 = 127, ITem2 = 128 -- the length is char not byte
                            RaisePropertyChanged(() => this.ErrorMessage);
                            value = System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Unicode.GetBytes(value), 0, 127);

                            // replace '�'
                            if (value.Contains('�'))
                            {
                               value = value.Replace("�", string.Empty);
                            }
                        }

                         // The old name is captured before anything changes, so the published
                         // event carries both names.
                         string oldType = this.Type;
                         // This runs before the standard name is worked out, so a name such as
                         // "H7" already has its H6 role map in the document when
                         // GetOriginalStandardName is called.
                         HandleHeadersRoleMapCreation(value);
                         this.RoleMappedToType = GetOriginalStandardName(value);

                         // None is what the event carries when the name has no standard role.
                         ElementType enumTag = ElementType.None; ////default by string converter code
                         if (!string.IsNullOrWhiteSpace(this.RoleMappedToType))
                         {
                             // Enum.Parse ignores case here and throws ArgumentException when the
                             // role name is not an ElementType member. If no role is found, the
                             // value stays None.
                             enumTag = (ElementType)Enum.Parse(typeof(ElementType), this.RoleMappedToType, true);
                         }

                         // The setter does not write the new name to the tag. It publishes a
                         // TagChangeType event carrying the new name, the old name, the parsed
                         // ElementType and the tag, and the subscribers act on it.
                         DocumentFactory.TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().Publish(new TagChangeType(value, oldType, enumTag, _modelElement));
                    }
                    else
                    {
                        // The error message is reported through ErrorMessage; the tag is not
                        // changed.
                        this.ErrorMessage = SataLiteResources.Exceptions.EmptyTypeException;
                        RaisePropertyChanged(() => this.ErrorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Gets standard name of the type. eg. for unknown type "mtext", returns null or empty value
        /// </summary>
        [Browsable(false)]
        public string RoleMappedToType
        {
            get
            {
                return this._roleMappedToType;
            }

            set
            {
                // Only a real change raises a notification. IsMapped is then derived from the new
                // value, so a null or blank role marks the element as not mapped.
                if (this._roleMappedToType != value)
                {
                    this._roleMappedToType = value;
                    RaisePropertyChanged(() => this.RoleMappedToType);

                    this.IsMapped = !string.IsNullOrWhiteSpace(value);
                }
            }
        }

        /// <summary>
        /// checks if the type of Xelement is proper standard or NonStandard.
        /// </summary>
        [Browsable(false)]
        public bool IsMapped
        {
            get
            {
                return this._isMapped;
            }

            private set
            {
                // The private setter is reached only from RoleMappedToType and from
                // CreateRoleMappedElement; notification fires only on a real change.
                if (this._isMapped != value)
                {
                    this._isMapped = value;
                    RaisePropertyChanged(() => this.IsMapped);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of TagId
        /// </summary>
        [CategoryAttribute(Constants.EmptyString)]
        [DisplayName("ID")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string PdfID
        {
            get
            {
                string pdfID = string.Empty;
                if (_modelElement != null)
                {
                    // Read straight from the tag; the ReadOnly(true) attribute only stops editing
                    // in the grid.
                    pdfID = _modelElement.GetPdfID();
                }

                return pdfID;
            }

            set
            {
                // The write happens only when the value changes, a document is open and a tag
                // exists; it is recorded for undo without a batch.
                if (this.PdfID != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                      MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "PdfID", this.PdfID, value);
                      _modelElement.SetPdfID(value);
                      RaisePropertyChanged(() => this.PdfID);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the structure element needs to be removed from the parent structure tree
        /// It is only set when role map is updated for elements.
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
                // The change is recorded for undo, but no PropertyChanged is raised for this flag.
                if (_isRoleMapRemoved != value && DocumentFactory.GetDocument() != null)
                {
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "IsRoleMapRemoved", this.IsRoleMapRemoved, value);
                    this._isRoleMapRemoved = value;
                }
            }
        }
        #endregion

        #region [Methods]

        /// <summary>
        /// The item is Xelement and check the type of element is existing in role list
        /// </summary>
        /// <param name="itemName">The item to be added.</param>
        /// <returns> returns a boolean value based on result</returns>
        internal static bool IsXelementRoleMappedElement(string itemName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.IsXelementRoleMappedElement, Constants.Begin);
            // The check succeeds if the name is itself a standard type name, or if the standard
            // name found for it is; for example, a custom type that maps to a listed standard
            // type.
            bool isExists = false;

            IList<string> listStandardTypeNames = GetStandardTypeNames();
            isExists = listStandardTypeNames.Contains(itemName);

            if (!isExists)
            {
                string role = GetStandardName(itemName);
                isExists = listStandardTypeNames.Contains(role);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.IsXelementRoleMappedElement, Constants.Finish);
            return isExists;
        }

        /// <summary>
        /// Gets All standard types names
        /// </summary>
        /// <returns>Returns the list of all standard type</returns>
        public static IList<string> GetStandardTypeNames()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.GetStandardTypeNames, Constants.Begin);

#pragma warning disable SA1202
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.GetStandardTypeNames, Constants.Finish);
            // Both log lines are written before the list is fetched; the list comes from
            // DocumentFactory on every call.
            return Models.DocumentFactory.ListOfStandardTypeNames();
        }

        /// <summary>
        /// Create Element by Xelement item.
        /// </summary>
        /// <param name="item">Structure of Xelement</param>
        /// <param name="parent">Parent element</param>
        /// <returns>Returns Element created</returns>
        internal static IStructureElement CreateRoleMappedElement(IModelElement item, IStructureElement parent)
        {
#pragma warning restore SA1202
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.CreateRoleMappedElement, Constants.Begin);
            // The result stays null when the item is not an ITag, so callers receive null for any
            // other model element.
            IStructureElement structureElement = null;

            if (item is ITag)
            {
                // The standard role of the tag's type name, not the name itself, picks the class
                // to build.
                string standardType = GetStandardName(((ITag)item).GetTagTypeName());

                if (!string.IsNullOrWhiteSpace(standardType))
                {
                    //// check which ontype with proper standard type
                    switch (standardType)
                    {
                        // These eight roles all share SizedElement.
                        case "Figure":
                        case "Formula":
                        case "Note":
                        case "Link":
                        case "Code":
                        case "Quote":
                        case "Annot":
                        case "Reference":
                            structureElement = new SizedElement(item, parent);
                            break;
                        case "Table":
                            structureElement = new TableElement(item, parent);
                            break;
                        // The list role "L" gets ListElement.
                        case "L":
                            structureElement = new ListElement(item, parent);
                            break;
                        case "Form":
                            structureElement = new FormElement(item, parent);
                            break;
                        case "TD":
                            structureElement = new TableCellElement(item, parent);
                            break;
                        case "TH":
                            structureElement = new TableHeaderElement(item, parent);
                            break;

                        // Any other standard role gets a plain RoleMappedElement. After the
                        // switch, the role found is stored on the new element's RoleMappedToType.
                        default:
                            structureElement = new RoleMappedElement(item, parent);
                            break;
                    }

                    ((RoleMappedElement)structureElement).RoleMappedToType = standardType;
                }
                else
                {
                    // With no standard role, a plain element is built and IsMapped is then forced
                    // to false, because the constructor left it true.
                    structureElement = new RoleMappedElement(item, parent);
                    ((RoleMappedElement)structureElement).IsMapped = false;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.CreateRoleMappedElement, Constants.Finish);
            return structureElement; ////the item created is a role mapped element.
        }

        /// <summary>
        /// Creates a basic structure element ITag
        /// </summary>
        /// <param name="tagType">Type of Role to be created</param>
        /// <returns>Returns the structure element created.</returns>
        public static ITag Create(ElementType tagType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.Create, Constants.Begin);
            // Without an open document, no tag is created and null is returned.
            if (DocumentFactory.GetDocument() == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.Create, Constants.Finish);
                return null;
            }

            // The tag is created as a plain Tag first, and its real type name and kind are set on
            // the next line.
            ITag newTag = (ITag)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Tag, true);
            // tagType.ToString() gives the enum member name, so ElementType.H6 sets the name "H6"
            // together with the kind H6.
            newTag.SetTagTypeName(tagType.ToString(), tagType);

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.Create, Constants.Finish);
            return newTag;
        }

        /// <summary>
        /// handle Xelement role map creation for header.
        /// </summary>
        /// <param name="value">The type of the Xelement to be added in to the role map</param>
        public static void HandleHeadersRoleMapCreation(string value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.HandleHeadersRoleMapCreation, Constants.Begin);
            int number;

            // The name must be "H" or "h" followed only by digits, and the number must exceed 6:
            // "H7" and "h12" qualify, while "H6" and "H1a" do not.
            if (value.StartsWith("H", true, Thread.CurrentThread.CurrentUICulture) && System.Text.RegularExpressions.Regex.IsMatch(value, "^[hH][0-9]+$") &&
                            int.TryParse(value.Substring(1), out number) && number > 6)
            {
                PDFDocument document = DocumentFactory.GetDocument();
                // Only one map is added per name; a name already in RoleMapedTypes is left alone,
                // as are all names when no document is open.
                if (document != null && !document.RoleMapedTypes.ContainsKey(value))
                {
                    // The new map points the custom heading name at H6 and is appended to the
                    // document's RoleMaps.
                    RoleMap roleMap = new RoleMap();
                    roleMap.From = value;
                    roleMap.To = ElementType.H6.ToString();

                    document.RoleMaps.Add(roleMap);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.HandleHeadersRoleMapCreation, Constants.Finish);
        }
        #endregion

        /// <summary>
        /// Get or set's the structure element provided from native library
        /// </summary>
        [Browsable(false)]
        public IStructureViewModel ViewModel
        {
            get
            {
                // The view model is not stored here; it is looked up from UiServices by the tag,
                // and the setter registers it there the same way.
                return UiServices.GetElementStructureViewModel(_modelElement);
            }

            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }

        /// <summary>
        /// Update's element role with current element type.
        /// </summary>
        public void RefreshRoleMappedToType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.RefreshRoleMappedToType, Constants.Begin);
            // Recomputes the role with GetOriginalStandardName, as the Type setter does, so that
            // role map changes show up; the constructor uses GetStandardName instead.
            this.RoleMappedToType = GetOriginalStandardName(Type);
            LoggerLibrary.ActionLogger.GetInstance.Log(Constants.Infrastructure, Constants.RoleMappedElement, Constants.RefreshRoleMappedToType, Constants.Finish);
        }
    }
}
