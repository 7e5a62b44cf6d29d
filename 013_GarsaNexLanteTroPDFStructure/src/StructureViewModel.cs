/*
 * Builds the tag tree's root view model from the current document and reports its selection to
 * other parts through the event aggregator. When the tree's multiple-selection service reports a
 * change to SelectedItems, the selected elements are published as a list of PDFElement, but only
 * if no plain TextElement is among them. A toggle command flips the highlight-content flag on the
 * tag tree and copies it to the untagged tree, then notifies IsHighlightContent. A true boolean
 * event clears the tag selection, and a "TagRegion" focus event focuses the view's tree list. If
 * no document exists at construction, the tree root, command and subscriptions all stay unset.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Structure
{
   [Export(typeof(StructureViewModel))]
   public class StructureViewModel : NotificationObject
   {
      IStructureViewModel tagRoot;
      CompositePresentationEvent<System.Collections.Generic.List<PDFElement>> _Event;

      IEventAggregator _eventAggregator;
      void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Only SelectedItems changes matter here; any other property change from the service is
         // ignored.
         if (e.PropertyName == "SelectedItems" && tagRoot is object && tagRoot.MultipleSelectionService is object)
         {
            // An item passes if its element is not a TextElement, or is also an AnnotationElement.
            // With one tag and one TextElement selected, nothing is published; an empty selection
            // passes, because TrueForAll is true on an empty list.
            if (tagRoot.MultipleSelectionService.SelectedItems
                .TrueForAll(l => l.StructureElement is TextElement == false ||
                                 l.StructureElement is AnnotationElement))
            {
               // Items are cast to IStructureViewModel; an element that is not a PDFElement
               // becomes a null entry through the as conversion.
               _Event.Publish(tagRoot.MultipleSelectionService.SelectedItems.Cast<IStructureViewModel>()
                  .Select(s => s.StructureElement as PDFElement)
                  .ToList());
            }
         }
      }

      public IStructureViewModel TreeRoot
      {
         get { return tagRoot; }
      }

      #region composition with MEF.

      [ImportingConstructor]
      public StructureViewModel(IEventAggregator eventAggregator)
      {
         if (eventAggregator == null)
         {
            throw new ArgumentNullException("eventAggregator");
         }
         _eventAggregator = eventAggregator;

         // From Doc Model.
         var doc = DocumentFactory.GetDocument();
         // Without a document, HighlightContentCommand, _Event and every subscription stay unset.
         if (doc is object)
         {
            var structurerRoot = doc.Structure;

            tagRoot = new TagsRootViewModel(structurerRoot, _eventAggregator);
            // Detaching here and attaching again below means the handler runs once per change.
            tagRoot.MultipleSelectionService.PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
            // Any publisher of the shared CompositePresentationEvent<bool> reaches Clear.
            _eventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe(Clear);
            // _Event must be assigned before the handler is attached below, since the handler
            // publishes through it.
            _Event = _eventAggregator.GetEvent<CompositePresentationEvent<System.Collections.Generic.List<PDFElement>>>();

            HighlightContentCommand = new DelegateCommand(HighlightContent, () => true);

            tagRoot.MultipleSelectionService.PropertyChanged += OnMultipleSelectionServicePropertyChanged;

            eventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);
         }
      }

      /// <summary>
      /// Only "TagRegion" requests act; the focus goes to the view last stored in
      /// StructureView.GetInstance.
      /// </summary>
      public void FocusOnTextControl(string regionName)
      {
         if (regionName == "TagRegion")
            Tags.StructureView.GetInstance.FocusOnControl();
      }

      #endregion

      // Tag Highlight Content On off Control
      public DelegateCommand HighlightContentCommand { get; private set; }

      /// <summary>
      /// The untagged tree's flag is set to the tag tree's new value rather than toggled on its
      /// own, so both flags match after each call.
      /// </summary>
      public void HighlightContent()
      {
         if (TreeRoot is object)
         {
            TreeRoot.MultipleSelectionService.EnableHighLightContent =
               !TreeRoot.MultipleSelectionService.EnableHighLightContent;

            PDFDocument doc = DocumentFactory.GetDocument();
            if (doc is object && doc.UntaggedRoot is object && doc.UntaggedRoot.ViewModel is object)
            doc.UntaggedRoot.ViewModel.MultipleSelectionService.EnableHighLightContent =
               TreeRoot.MultipleSelectionService.EnableHighLightContent;
            // Bindings to IsHighlightContent re-read the flag after it changes.
            RaisePropertyChanged(() => IsHighlightContent);
         }
      }

      public bool IsHighlightContent
      {
         get
         {
            return TreeRoot is object && TreeRoot.MultipleSelectionService.EnableHighLightContent;
         }
      }

      /// <summary>
      /// A false value leaves the selection as it is.
      /// </summary>
      private void Clear(bool clear)
      {
         if(clear)
            tagRoot.MultipleSelectionService.Clear();
      }
   }
}
