/*
 * Builds the tree of a document's untagged content and connects its multiple-selection service to
 * Prism events. The constructor loads the current document, wraps its untagged root in a pages
 * view model, subscribes to a clear-selection event and a focus event, and then attaches a
 * selection handler. When the selection changes and every selected item passes the element-type
 * check, the handler publishes the selected elements as a list. A command toggles content
 * highlighting on this tree and copies the new flag to the structure tree's selection service.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    /// <summary>
    /// NonShared means each import gets a new instance, so each one builds its own tree from
    /// whatever document is current when it is created.
    /// </summary>
    [Export(typeof(UntaggedViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UntaggedViewModel : NotificationObject
    {
        /// <summary>
        /// Stays null when no document exists at construction; TreeRoot, the command and
        /// IsHighlightContent all read through it.
        /// </summary>
        private IUntaggedViewModel pageRoot;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Only assigned when a document exists; the selection handler publishes the selected
        /// elements through it.
        /// </summary>
        private CompositePresentationEvent<System.Collections.Generic.List<PDFElement>> _Event;

        public IUntaggedViewModel TreeRoot
        {
            get { return this.pageRoot; }
        }

        void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the selection service are ignored.
            if (e.PropertyName == "SelectedItems")
            {
                if (pageRoot != null && pageRoot.MultipleSelectionService != null)
                {
                    // The check reads as (neither BasicElement nor TextElement) or
                    // AnnotationElement, so an annotation passes even if it is also basic or text;
                    // a selection holding any other basic or text element publishes nothing.
                    if (pageRoot.MultipleSelectionService.SelectedItems.TrueForAll(
                        (IUntaggedViewModel l) => !(l.PDFElement is BasicElement) && !(l.PDFElement is TextElement) || l.PDFElement is AnnotationElement))
                    {
                        _Event.Publish((from IUntaggedViewModel s in pageRoot.MultipleSelectionService.SelectedItems select s.PDFElement).ToList<PDFElement>());
                    }
                }
            }
        }

        [ImportingConstructor]
        public UntaggedViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");

            this._eventAggregator = eventAggregator;

            PDFDocument pDFDocument = DocumentFactory.GetDocument();
            // Returning here leaves pageRoot, _Event and HighlightContentCommand null, and no
            // subscriptions are made.
            if (pDFDocument == null) return;

            this.pageRoot = new PagesViewModel(pDFDocument.UntaggedRoot);
            this.pageRoot.MultipleSelectionService.PropertyChanged -= new PropertyChangedEventHandler(this.OnMultipleSelectionServicePropertyChanged);
            this._Event = eventAggregator.GetEvent<CompositePresentationEvent<System.Collections.Generic.List<PDFElement>>>();
            // A true payload clears the selection; false does nothing.
            this._eventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe((bool clear) =>
            {
                if (clear) { this.pageRoot.MultipleSelectionService.Clear(); }

            });

            this._eventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);

            this.HighlightContentCommand = new DelegateCommand(this.HighlightContent, () => { return true; });
            // The handler is attached only after _Event is set, so it never publishes through a
            // null event.
            this.TreeRoot.MultipleSelectionService.PropertyChanged += new PropertyChangedEventHandler(this.OnMultipleSelectionServicePropertyChanged);
        }

        public void FocusOnTextControl(string regionName)
        {
            // Requests naming any other region are ignored.
            if (regionName == "UntaggedRegion")
            {
                UntaggedView.GetInstance.FocusOnControl();
            }
        }
        public DelegateCommand HighlightContentCommand { get; private set; }
        /// <summary>
        /// This method toggles highlighting of the selected untagged content
        /// </summary>
        public void HighlightContent()
        {
            if (this.TreeRoot != null)
            {
                // For example, false becomes true here, and the structure tree is then set to true
                // as well, so both trees agree.
                this.TreeRoot.MultipleSelectionService.EnableHighLightContent = !this.TreeRoot.MultipleSelectionService.EnableHighLightContent;
                PDFDocument pDFDocument = DocumentFactory.GetDocument();
                if (pDFDocument != null)
                {
                    if (pDFDocument.Structure != null && pDFDocument.Structure.ViewModel != null)
                    {
                        pDFDocument.Structure.ViewModel.MultipleSelectionService.EnableHighLightContent = this.TreeRoot.MultipleSelectionService.EnableHighLightContent;
                    }
                }
                // IsHighlightContent is computed from the service, so its change must be announced
                // by hand for bindings to refresh.
                this.RaisePropertyChanged(() => IsHighlightContent);
            }
        }
        public bool IsHighlightContent
        {
            // Reports false when there is no tree.
            get { return this.TreeRoot != null ? this.TreeRoot.MultipleSelectionService.EnableHighLightContent : false; }
        }
    }
}
