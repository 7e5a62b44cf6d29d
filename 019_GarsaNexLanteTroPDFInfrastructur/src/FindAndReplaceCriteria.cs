/*
 * Holds the options of a find-and-replace search as a Prism NotificationObject, so bound views are
 * told when an option changes. Most properties raise PropertyChanged only when their value really
 * changes. TextToFind, UseWildcards, UseRegEx, Font and ExcludeCharacter are plain auto-properties
 * and raise nothing. PageFrom and PageTo clamp to the page count of the document returned by
 * DocumentFactory, and each setter moves the other bound so that PageFrom never exceeds PageTo.
 * Refresh re-announces both page bounds without changing them.
 */
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using CyviDor.Model;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FindAndReplaceCriteria : NotificationObject
    {
        private bool _searchDocument;
        private bool _matchOnlySingleTag;
        private bool _searchSelection;
        private bool _searchPage;
        /// <summary>
        /// Bounds of the page range as stored after clamping; both stay 0 until a positive value is
        /// set while a document is open.
        /// </summary>
        private int _pagefrom;
        private int _pageto;
        private string _replacementText;
        private bool _searchUp;
        private bool _caseSensitive;
        private bool _wholeWord;
        private bool _ignoreAlternateText;
        private bool _replaceByAltText;
        private bool _replaceByActualText;

        /// <summary>
        /// If a document with pages is open, setting PageFrom to 1 also raises PageTo from 0 to 1,
        /// giving the range 1 to 1. With no document open, both bounds stay 0.
        /// </summary>
        public FindAndReplaceCriteria()
        {
            ActionLogger.GetInstance.Log("Structure", "FindAndReplaceCriteria", "FindAndReplaceCriteria", "Begin");
            this.PageFrom = 1;
            this.Font = new FindAndReplaceFontCriteria();
            this.SearchDocument = true;
            this.ReplacementText = string.Empty;
            this.ReplaceByAltText = true;

            ActionLogger.GetInstance.Log("Structure", "FindAndReplaceCriteria", "FindAndReplaceCriteria", "Finish");
        }

        public bool SearchDocument
        {
            get
            {
                return _searchDocument;
            }
            set
            {
                if (value != _searchDocument)
                {
                    _searchDocument = value;
                    this.RaisePropertyChanged(() => SearchDocument);
                }
            }
        }
        public bool MatchOnlySingleTag
        {
            get
            {
                return _matchOnlySingleTag;
            }
            set
            {
                if (value != _matchOnlySingleTag)
                {
                    _matchOnlySingleTag = value;
                    this.RaisePropertyChanged(() => MatchOnlySingleTag);
                }
            }
        }
        public bool SearchSelection
        {
            get
            {
                return _searchSelection;
            }
            set
            {
                if (value != _searchSelection)
                {
                    _searchSelection = value;
                    this.RaisePropertyChanged(() => SearchSelection);
                }
            }
        }
        public bool SearchPage
        {
            get
            {
                return _searchPage;
            }
            set
            {
                if (value != _searchPage)
                {
                    _searchPage = value;
                    this.RaisePropertyChanged(() => SearchPage);
                }
            }
        }
        public int PageFrom
        {
            get
            {
                return _pagefrom;
            }
            set
            {
                if (value != _pagefrom)
                {
                    // Zero, negative values, and any value set while no document is open are not
                    // stored, but the notifications below still fire, so the view re-reads the
                    // unchanged value.
                    if (value > 0)
                    {
                        PDFDocument doc = DocumentFactory.GetDocument();
                        if (doc != null)
                        {
                            int numPages = doc.ModelDocument.GetModel().GetNumberOfPages();
                            // Clamps to the page count. With 10 pages, setting 15 stores 10, and a
                            // PageTo of 4 is then raised to 10 through its own setter.
                            _pagefrom = value > numPages ? numPages : value;
                            if (_pagefrom > PageTo)
                            {
                                PageTo = _pagefrom;
                            }
                        }
                    }

                    // SearchPage is announced as well, so anything bound to the page-range mode
                    // re-evaluates together with the range.
                    this.RaisePropertyChanged(() => PageFrom);
                    this.RaisePropertyChanged(() => SearchPage);
                }
            }
        }
        public int PageTo
        {
            get
            {
                return _pageto;
            }
            set
            {
                if (value != _pageto)
                {
                    if (value > 0)
                    {
                        PDFDocument _document = DocumentFactory.GetDocument();
                        if (_document != null)
                        {
                            int numPages = _document.ModelDocument.GetModel().GetNumberOfPages();
                            // Same clamping as PageFrom, but in the other direction. With PageFrom
                            // 5, setting PageTo to 3 stores 3 and pulls PageFrom down to 3.
                            _pageto = value > numPages ? numPages : value;
                            if (_pageto < PageFrom)
                            {
                                PageFrom = _pageto;
                            }
                        }
                    }
                    this.RaisePropertyChanged(() => PageTo);
                    this.RaisePropertyChanged(() => SearchPage);
                }
            }
        }
        /// <summary>
        /// Set and read without change notification, unlike the bound options around it.
        /// </summary>
        public string TextToFind { get; set; }
        public string ReplacementText
        {
            get { return _replacementText; }
            set
            {
                if (value != _replacementText)
                {
                    _replacementText = value;
                    this.RaisePropertyChanged(() => ReplacementText);
                }
            }
        }
        public Boolean UseWildcards { get; set; }
        public bool SearchUp
        {
            get
            {
                return _searchUp;
            }
            set
            {
                if (value != _searchUp)
                {
                    _searchUp = value;
                    this.RaisePropertyChanged(() => SearchUp);
                }
            }
        }
        public bool CaseSensitive
        {
            get
            {
                return _caseSensitive;
            }
            set
            {
                if (value != _caseSensitive)
                {
                    _caseSensitive = value;
                    this.RaisePropertyChanged(() => CaseSensitive);
                }
            }
        }
        public Boolean UseRegEx { get; set; }
        public bool WholeWord
        {
            get
            {
                return _wholeWord;
            }
            set
            {
                if (value != _wholeWord)
                {
                    _wholeWord = value;
                    this.RaisePropertyChanged(() => WholeWord);
                }
            }
        }
        /// <summary>
        /// Created in the constructor. Replacing it raises no notification, so views bound to the
        /// old instance keep it.
        /// </summary>
        public FindAndReplaceFontCriteria Font { get; set; }
        public string ExcludeCharacter { get; set; }


        public bool IgnoreAlternateText
        {
            get { return _ignoreAlternateText; }
            set
            {
                if (value != _ignoreAlternateText)
                {
                    _ignoreAlternateText = value;
                    this.RaisePropertyChanged(() => IgnoreAlternateText);
                }
            }
        }

        public bool ReplaceByAltText
        {
            get { return _replaceByAltText; }
            set
            {
                if (value != _replaceByAltText)
                {
                    _replaceByAltText = value;
                    this.RaisePropertyChanged(() => ReplaceByAltText);
                }
            }
        }

        public bool ReplaceByActualText
        {
            get { return _replaceByActualText; }
            set
            {
                if (value != _replaceByActualText)
                {
                    _replaceByActualText = value;
                    this.RaisePropertyChanged(() => ReplaceByActualText);
                }
            }
        }

        /// <summary>
        /// Re-raises PageFrom and PageTo so bound views re-read the current range, e.g. after the
        /// open document has changed.
        /// </summary>
        public void Refresh()
        {
            ActionLogger.GetInstance.Log("Structure", "FindAndReplaceCriteria", "Refresh", "Begin");
            this.RaisePropertyChanged(() => PageFrom);
            this.RaisePropertyChanged(() => PageTo);
            ActionLogger.GetInstance.Log("Structure", "FindAndReplaceCriteria", "Refresh", "Finish");
        }
    }
}
