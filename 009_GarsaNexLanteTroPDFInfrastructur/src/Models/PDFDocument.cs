/*
 * Wraps a model IDoc and exposes its metadata, fonts, role maps, bookmarks, named destinations,
 * optional content configurations, untagged pages and tag structure as lazily built wrappers. Each
 * property builds its wrapper on the first read and caches it, so later reads return the same
 * object until a setter or ClearUpdateRoleMappedTypes replaces it. Language and country tables
 * come from resource sets for the current UI culture, and the static sorted value lists are filled
 * once from whichever document is current. Role-mapped types are resolved by taking each role
 * map's parent chain down to its base tag, and the document also holds selection settings and a
 * cancellation token source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Threading;
using System.Xml.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class PDFDocument : NotificationObject
    {
        private readonly IDoc _doc;
        private MetaDataElement _metaData;
        private ObservableCollection<RoleMap> _roleMaps;
        private ObservableCollection<BookMarkElement> _bookMarks;
        private ObservableCollection<FontElement> _fonts;
        private ObservableCollection<OptionalContentConfigElement> _optionalContentConfigs;
        private OptionalContentConfigElement _defaultOptionalContentConfig;
        private ObservableCollection<NamedDestinationElement> _namedDestinations;
        private StructureRoot _structure;
        private PagesElement _pages;
        private Dictionary<string, string> _languages;
        private Dictionary<string, string> _countries;
        private static List<string> _languagesValue;
        private static List<string> _countriesValue;

        public static List<string> LanguagesValue
        {
            get
            {
                // Cached statically on the first read from the document current at that moment, so
                // later documents reuse the same sorted list; that first read throws if no
                // document is current.
                if (_languagesValue == null)
                {
                    _languagesValue = DocumentFactory.GetDocument().Languages.Values.ToList();
                    _languagesValue.Sort();
                }
                return _languagesValue;
            }
        }

        public static List<string> CountriesValue
        {
            get
            {
                // Same static caching as LanguagesValue, using the countries table of the document
                // current at the first read.
                if (_countriesValue == null)
                {
                    _countriesValue = DocumentFactory.GetDocument().Countries.Values.ToList();
                    _countriesValue.Sort();

                }
                return _countriesValue;
            }
        }


        public bool CanClosed { get; set; }
        public bool IsBussy { get; set; }

        internal PDFDocument(IDoc doc)
        {
            _doc = doc;
            SelectionFilterHelper = new FilterHelper();
            SelectionOrder = SelectionOrderType.PhysicalOrder;
            SelectionTool = SelectionToolType.CommonLookSelection;
            // These reads are kept only for their side effect: they build the optional content
            // configurations and the default configuration during construction instead of on first
            // use.
            var defaultOptionalConfigs = OptionalContentConfigs;
            var defaultOptionalConfig = DefaultOptionalContentConfig;
            ListWhileSelectedFromPhysical = new List<IModelElement>();
            isLefttoRight = true;
            TokenSource = new CancellationTokenSource();
        }

        public CancellationTokenSource TokenSource { get; private set; }

        public bool isLefttoRight { get; set; }
        public IStructureViewModel CurrentTagRootViewModel { get; set; }
        public List<IModelElement> ListWhileSelectedFromPhysical { get; private set; }
        public IDoc ModelDocument { get { return _doc; } }
        public Dictionary<string, string> Languages
        {
            get
            {
                // Built once. Without an IDoc it stays empty; otherwise an empty key mapped to an
                // empty value comes first, followed by each resource key with its localized text.
                // Dictionary.Add throws ArgumentException on a duplicate key.
                if (_languages == null)
                {
                    _languages = new Dictionary<string, string>();
                    if (_doc != null)
                    {
                        _languages.Add(string.Empty, string.Empty);
                        // tryParents lets a culture without its own resources fall back to its
                        // parent cultures and finally to the neutral resources.
                        ResourceSet resourceSet = SataLiteResources.Languages.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, createIfNotExists: true, tryParents: true);
                        if (resourceSet != null)
                        {
                            foreach (System.Collections.DictionaryEntry entry in resourceSet)
                            {
                                string key = entry.Key.ToString();
                                string value = entry.Value.ToString();
                                _languages.Add(key, value);
                            }
                        }
                    }
                }
                return _languages;
            }
        }
        public Dictionary<string, string> Countries
        {
            get
            {
                // Same construction as Languages, using the countries resource set.
                if (_countries == null)
                {
                    _countries = new Dictionary<string, string>();
                    if (_doc != null)
                    {
                        _countries.Add(string.Empty, string.Empty);
                        ResourceSet resourceSet = SataLiteResources.Countries.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, createIfNotExists: true, tryParents: true);
                        if (resourceSet != null)
                        {
                            foreach (System.Collections.DictionaryEntry entry in resourceSet)
                            {
                                string key = entry.Key.ToString();
                                string value = entry.Value.ToString();
                                _countries.Add(key, value);
                            }
                        }
                    }
                }
                return _countries;
            }
        }
        public MetaDataElement MetaData
        {
            get
            {
                // Cached only after it has been built, so with no IDoc it stays null and the build
                // is retried on each read.
                if (_metaData == null && _doc != null)
                {
                    _metaData = new MetaDataElement(_doc.GetMetadata());
                }
                return _metaData;
            }
        }
        public ObservableCollection<FontElement> Fonts
        {
            get
            {
                // Unlike MetaData, the collection is cached even when there is no IDoc and then
                // stays empty.
                if (_fonts == null)
                {
                    _fonts = new ObservableCollection<FontElement>();
                    if (_doc != null)
                    {
                        foreach (IFont font in _doc.GetFonts())
                        {
                            FontElement fontElement = new FontElement(font);
                            _fonts.Add(fontElement);
                        }
                    }
                }
                return _fonts;
            }
        }
        public ObservableCollection<RoleMap> RoleMaps
        {
            get
            {
                // Returns null rather than an empty collection when there is no IDoc; otherwise it
                // holds one RoleMap wrapper for each entry of the document role map.
                if (_roleMaps == null && _doc != null)
                {
                    IRoleMap roleMap = _doc.GetRoleMap();
                    _roleMaps = new ObservableCollection<RoleMap>();
                    foreach (IEntry entry in roleMap)
                    {
                        RoleMap roleMapRoot = new RoleMap(entry);
                        _roleMaps.Add(roleMapRoot);
                    }
                }
                return _roleMaps;
            }
            set
            {
                // Notifies only when a different instance is assigned. The cached RoleMapedTypes
                // is not rebuilt here; ClearUpdateRoleMappedTypes drops it.
                if (_roleMaps != value)
                {
                    _roleMaps = value;
                    RaisePropertyChanged(() => RoleMaps);
                }
            }
        }
        public IBookmarkViewModel BookMarkRoot { get; set; }
        public ObservableCollection<BookMarkElement> BookMarks
        {
            get
            {
                // Like Fonts, an empty collection is cached when there is no IDoc.
                if (_bookMarks == null)
                {
                    _bookMarks = new ObservableCollection<BookMarkElement>();
                    if (_doc != null)
                    {
                        foreach (IBookmark bookmark in _doc.GetBookmarks())
                        {
                            _bookMarks.Add(new BookMarkElement(bookmark));
                        }
                    }
                }
                return _bookMarks;
            }
        }
        public ObservableCollection<NamedDestinationElement> NamedDestination
        {
            get
            {
                // Returns null without an IDoc. Each destination is cast to IModelElement, and a
                // direct cast throws InvalidCastException for an entry that does not implement it.
                if (_namedDestinations == null && _doc != null)
                {
                    INamedDestinations namedDestination = _doc.GetNamedDestinations();
                    _namedDestinations = new ObservableCollection<NamedDestinationElement>();
                    foreach (INamedDestination entry in namedDestination)
                    {
                        NamedDestinationElement namedDestinationElement = new NamedDestinationElement((IModelElement)entry);
                        _namedDestinations.Add(namedDestinationElement);
                    }
                }
                return _namedDestinations;
            }
            set
            {
                if (_namedDestinations != value)
                {
                    _namedDestinations = value;
                    RaisePropertyChanged(() => NamedDestination);
                }
            }
        }
        public PagesElement UntaggedRoot
        {
            get
            {
                // Stays null, and is retried on later reads, when the document has no untagged
                // content.
                if (_pages == null && _doc != null)
                {
                    IUntaggedContent untaggedCont = _doc.GetUntaggedContent();
                    if (untaggedCont != null)
                    {
                        IPages pages = untaggedCont.GetPages();
                        _pages = new PagesElement(pages);
                    }
                }
                return _pages;
            }
        }
        public StructureRoot Structure
        {
            get
            {
                // Built once per instance; without an IDoc it stays null.
                if (_structure == null && _doc != null)
                {
                    ITags modelElement = _doc.GetTags();
                    _structure = new StructureRoot(modelElement);
                }
                return _structure;
            }
        }
        public ObservableCollection<OptionalContentConfigElement> OptionalContentConfigs
        {
            get
            {
                if (_optionalContentConfigs == null)
                {
                    _optionalContentConfigs = new ObservableCollection<OptionalContentConfigElement>();
                    if (_doc != null)
                    {
                        foreach (IOptionalContentConfig optionalContentConfig in _doc.GetOptionalContentConfigs())
                        {
                            OptionalContentConfigElement optionalContentConfigElement = new OptionalContentConfigElement(optionalContentConfig);
                            _optionalContentConfigs.Add(optionalContentConfigElement);
                        }
                    }
                }
                return _optionalContentConfigs;
            }
        }
        public OptionalContentConfigElement DefaultOptionalContentConfig
        {
            get
            {
                // Built once from the document's default configuration; without an IDoc it stays
                // null.
                if (_defaultOptionalContentConfig == null && _doc != null)
                {
                    IOptionalContentConfig defaultOptionalContentConfig = _doc.GetDefaultOptionalContentConfig();
                    _defaultOptionalContentConfig = new OptionalContentConfigElement(defaultOptionalContentConfig);
                }
                return _defaultOptionalContentConfig;
            }
        }
        public Dictionary<string, string> RoleMapedTypes
        {
            get
            {
                // Computed on the first read and then reused; later role-map changes show up only
                // after ClearUpdateRoleMappedTypes drops this cache.
                if (_roleMapedTypes == null)
                {
                    _roleMapedTypes = UpdateRoleMappedTypes();
                }
                return _roleMapedTypes;
            }
        }
        public void ClearUpdateRoleMappedTypes()
        {
            _roleMapedTypes = null;
        }
        public XElement ParentRoleMap
        {
            get
            {
                return null;
            }
        }

        Dictionary<string, string> _roleMapedTypes;
        private Dictionary<string, string> UpdateRoleMappedTypes()
        {
            // Maps each role map's From tag to the value popped from its Parents stack, skipping
            // maps flagged with an infinite loop and maps with no parents. Example: a map from
            // MyPara whose Parents stack has P on top stores MyPara to P. The indexer lets a later
            // map with the same From overwrite an earlier one.
            Dictionary<string, string> roleMapToStandardTag = new Dictionary<string, string>();
            StructureElement.GetStandardTypeNames();
            foreach (RoleMap roleMap in RoleMaps)
            {
                // Get core type tag
                Stack<string> parents = roleMap.Parents;
                if (!roleMap.HasInfiniteLoop && parents != null && parents.Count > 0)
                {
                    roleMapToStandardTag[roleMap.From] = parents.Pop();
                }
            }
            return roleMapToStandardTag;
        }
        public List<string> GetDocumentTagType()
        {
            // Standard type names come first, then the custom tags from the role-map cache;
            // duplicates are not removed.
            List<string> mergeTags = new List<string>();
            mergeTags.AddRange(RoleMappedElement.GetStandardTypeNames());
            mergeTags.AddRange(RoleMapedTypes.Keys);
            return mergeTags;
        }
        public FilterHelper SelectionFilterHelper { get; private set; }
        public SelectionOrderType SelectionOrder { get; set; }
        public SelectionToolType SelectionTool { get; set; }

    }
}
