/*
 * Wraps a bookmark model element for editing, exposing its label, type and destination, and builds
 * child wrappers from the bookmarks it enumerates. Each setter writes only when the value changed,
 * a model element exists and a document is open. A destination string is first checked as an
 * explicit view destination in square brackets, holding a zero-based page number, a fit type and
 * that fit type's numbers. If that check fails, the string is looked up as a named destination in
 * the document. ErrorMessage keeps the reason the last check failed and is announced only when
 * neither form matches.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class BookMarkElement : PDFElement
    {
        /// <summary>
        /// Splitting on these characters breaks a bracketed destination into plain tokens and drops
        /// the brackets, the slash before the fit type and the spaces between values.
        /// </summary>
        public static readonly char[] ViewDestinationDelimeters = new char[] { '[', '/', ' ', ']' };
        /// <summary>
        /// Null when the wrapped element is not an IBookmark, in which case every getter returns an
        /// empty string or an empty collection.
        /// </summary>
        protected IBookmark _modelElement = null;

        #region Constructors

        /// <summary>
        /// Creates a new bookmark in the open document's model, or wraps null when no document is
        /// open.
        /// </summary>
        public BookMarkElement() : base(Create())
        {
            _modelElement = ModelElement as IBookmark;
        }

        public BookMarkElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IBookmark;
        }
        #endregion Constructors

        #region Properties

        [ReadOnly(true), Height(50, Double.NaN, Double.NaN), HeaderPlacement(HeaderPlacement.Left)]
        public string Label
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetTitle();
                }
                return value;
            }
            set
            {
                if (this.Label != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // Collapses every run of whitespace, including line breaks and tabs, into one
                    // space, so "A\n\tB" is stored as "A B".
                    _modelElement.SetTitle(Regex.Replace(value, @"\s+", " "));
                    RaisePropertyChanged(() => this.Label);
                }
            }
        }

        [ReadOnly(true)]
        public string Type
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetBookmarkType();
                }
                return value;
            }
            set
            {
                if (this.Type != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    _modelElement.SetBookmarkType(value);
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        [ReadOnly(true)]
        [Category("")]
        public string Destination
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    // A named destination is shown by its name, any other destination by its
                    // ToString text, and a missing destination as an empty string.
                    value = _modelElement.GetDestination() is INamedDestination ?
                            (_modelElement.GetDestination() as INamedDestination).GetName() : _modelElement.GetDestination() != null ?
                            _modelElement.GetDestination().ToString() : string.Empty;
                }
                return value;
            }
            set
            {
                if (this.Destination != value && _modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // An explicit view destination is stored as the raw string; only strings that
                    // fail this check are treated as names.
                    if (ExtractViewDestinationParameters(value))
                    {
                        _modelElement.SetDestination(value);
                        RaisePropertyChanged(() => this.Destination);
                    }
                    else
                    {
                        // Resolves the text against the document's named destinations; an unknown
                        // name leaves the bookmark's destination unchanged.
                        INamedDestination d = _modelElement.GetModel().GetDoc().GetNamedDestinations().GetNamedDestinationForName(value);
                        if (d != null)
                        {
                            _modelElement.SetDestination(d);
                            RaisePropertyChanged(() => this.Destination);
                        }
                        else
                        {
                            // ErrorMessage was already set by the failed view-destination check,
                            // so only the change notification is needed here.
                            RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        public ObservableCollection<BookMarkElement> Children
        {
            get
            {
                // Builds a new collection of new wrappers on every read, one for each child
                // bookmark the model element enumerates.
                ObservableCollection<BookMarkElement> items = new ObservableCollection<BookMarkElement>();
                if (_modelElement != null)
                {
                    foreach (IBookmark bm in _modelElement)
                    {
                        items.Add(new BookMarkElement(bm));
                    }
                }
                return items;
            }
        }

        [Browsable(false)]
        public string ErrorMessage { get; private set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns null when no document is open, mirroring the other element factories.
        /// </summary>
        private static IBookmark Create()
        {
            if (DocumentFactory.GetDocument() == null)
                return null;

            return DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.BKMRK, true) as IBookmark;
        }

        /// <summary>
        /// Returns true only for a bracketed string whose first token is an in-range page number
        /// and whose second token is a known fit type followed by enough numeric parameters. On
        /// failure it leaves a message in ErrorMessage.
        /// </summary>
        private bool ExtractViewDestinationParameters(string destination)
        {
            int pageNum = 0;
            bool fValid = false;

            // Text without both brackets skips all parsing and falls through with fValid false,
            // which gives the generic invalid-destination message.
            if (!string.IsNullOrWhiteSpace(destination)
                && destination.StartsWith("[") && destination.EndsWith("]"))
            {
                // For example, "[3 /T 10 20]" splits into the four tokens "3", "T", "10" and "20",
                // and token 1 is then matched against the fit type constants.
                string[] strParams = destination.Split(BookMarkElement.ViewDestinationDelimeters, StringSplitOptions.RemoveEmptyEntries);

                if (strParams.Length >= 1)
                {
                    // The page token must parse as an integer; otherwise fValid stays false.
                    fValid = int.TryParse(strParams[0], out pageNum);
                }

                if (fValid)
                {
                    // Pages are zero-based, so in a 10-page document only 0 through 9 pass. An
                    // out-of-range page returns at once with its own message, so the generic
                    // message below is not used.
                    if (pageNum < 0 || pageNum >= DocumentFactory.GetDocument().ModelDocument.GetModel().GetNumberOfPages())
                    {
                        ErrorMessage = string.Format(SataLiteResources.Messages.BookmarkErrorDestination, pageNum);
                        return false;
                    }
                    else if (strParams.Length >= 2)
                    {
                        // Float parse results go into a scratch variable and are only checked for
                        // success, never stored.
                        string fitType = strParams[1];
                        float num = 0.0f;
                        if (fitType == Validation.FitTypes.XYZ)
                        {
                            // XYZ needs two numbers after the fit type; both must parse for
                            // fValid.
                            if (strParams.Length >= 4)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                                fValid &= float.TryParse(strParams[3], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else if (fitType == Validation.FitTypes.FIT)
                        {
                            //do nothing
                            fValid = true;
                        }
                        else if (fitType == Validation.FitTypes.FITH)
                        {
                            // This fit type takes one number, so at least three tokens are needed.
                            if (strParams.Length >= 3)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else if (fitType == Validation.FitTypes.FITV)
                        {
                            if (strParams.Length >= 3)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else if (fitType == Validation.FitTypes.FITR)
                        {
                            // FitR needs four numbers; here too every parse result must
                            // succeed.
                            if (strParams.Length >= 6)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                                fValid &= float.TryParse(strParams[3], out num);
                                fValid &= float.TryParse(strParams[4], out num);
                                fValid &= float.TryParse(strParams[5], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else if (fitType == Validation.FitTypes.FITB)
                        {
                            //do nothing
                            fValid = true;
                        }
                        else if (fitType == Validation.FitTypes.FITBH)
                        {
                            if (strParams.Length >= 3)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else if (fitType == Validation.FitTypes.FITBV)
                        {
                            if (strParams.Length >= 3)
                            {
                                fValid = float.TryParse(strParams[2], out num);
                            }
                            else
                            {
                                fValid = false;
                            }
                        }
                        else
                        {
                            fValid = false;
                        }
                    }
                    else
                    {
                        // A page number with no fit type after it is rejected.
                        fValid = false;
                    }
                }
            }

            // Every failure except the out-of-range page ends here, so ErrorMessage holds the
            // generic invalid-destination text.
            if (!fValid)
            {
                ErrorMessage = SataLiteResources.Messages.BookmarkInvalidDestination;
            }
            return fValid;
        }

        #endregion
    }
}
