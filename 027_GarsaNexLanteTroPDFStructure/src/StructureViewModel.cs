/*
 * Builds and edits the tag tree of an open PDF. OnDocumentOpened creates a root view model for the
 * current document and subscribes handlers on the shared event aggregator for tag edits, type
 * changes, untagged selections, create operations and annotation tagging, and most edits run
 * inside undo batches. The root kept in tagRoot and the untagged list kept in
 * SelectedUntaggedViewModels are the state most handlers read, so the tree handlers rely on
 * OnDocumentOpened having built the root first. HandleOperation and TagAnnotation both go through
 * CreateTag, which picks an anchor from the selection, creates and places the tag with
 * DropModeSwitch, and drops the gathered content into it. Static geometry helpers group page
 * elements into lines and measure overlap with annotation boxes, and KeyBindings and Menu are
 * rebuilt on each read from the operations the current root offers.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    using CyviDor;
    using CyviDor.Acrobat.Sdk.Structs;
    using CyviDor.Model;
    using LoggerLibrary;
    using Microsoft.Practices.Prism;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Prism.ViewModel;
    using MonitoredUndo;
    using GarsaNex.LanteTro.PDF.Infrastructure;
    using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
    using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using GarsaNex.LanteTro.PDF.SataLiteResources;
    using PropertyTools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Validation;

    /// <summary>
    /// Structure view model class.
    /// </summary>
    [Export(typeof(StructureViewModel))]
    public class StructureViewModel : NotificationObject, IFocused
    {
        #region Fields

        /// <summary>
        /// The tag root
        /// </summary>
        private IStructureViewModel tagRoot = null;

        /// <summary>
        /// The _is convert command
        /// </summary>
        private bool _IsConvertCommand = false;

        /// <summary>
        /// The properties title
        /// </summary>
        private string _proprtiesTitle = string.Empty;

        /// <summary>
        /// The is focused
        /// </summary>
        private bool _isFocused = false;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the confirmation request.
        /// </summary>
        /// <value>
        /// The confirmation request.
        /// </value>
        public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }

        /// <summary>
        /// Gets the insert cells action request.
        /// </summary>
        /// <value>
        /// The insert cells action request.
        /// </value>
        public InteractionRequest<InsertCellsAction> InsertCellsActionRequest { get; private set; }

        /// <summary>
        /// Gets the tag similar action request.
        /// </summary>
        /// <value>
        /// The tag similar action request.
        /// </value>
        public static InteractionRequest<TagSimilarPanel> TagSimilarActionRequest { get; private set; }


        /// <summary>
        /// Gets or sets the selected untagged view models.
        /// </summary>
        /// <value>
        /// The selected untagged view models.
        /// </value>
        private List<IUntaggedViewModel> SelectedUntaggedViewModels
        {
            // Holds the list reference stored by UntaggedSlectionChanged and stays null until the
            // first publish; CreateTag adds its items to the content dropped into a new tag, and
            // HandleOperation clears it in place so they are not added again.
            get;
            set;
        }

       
        /// <summary>
        /// Called when [multiple selection service property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnMultipleSelectionServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Most methods here write a Begin and a Finish entry with the same module, class and
            // method names, which gives a trace of handler entry and exit.
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");

            // Only changes of SelectedItems are handled, and only while the root exists, has a
            // selection service and is not in a batch, so selection changes made while IsInBatch
            // is set are not passed to other panels one by one; the cast requires the root to be a
            // TagsRootViewModel, which OnDocumentOpened guarantees.
            if (e.PropertyName == "SelectedItems" && tagRoot != null && !((TagsRootViewModel)tagRoot).IsInBatch && tagRoot.MultipleSelectionService != null)
            {
                // An item passes the test when its element is not a TextElement, or when it is an
                // AnnotationElement, and the list of underlying PDF elements is published only if
                // every item passes; items whose element is not a PDFElement give null entries
                // because the projection uses as.
                if (tagRoot.MultipleSelectionService.SelectedItems.TrueForAll(l => (!(l.StructureElement is AnnotationElement) && !(l.StructureElement is TextElement)) || l.StructureElement is AnnotationElement))
                {
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish(tagRoot.MultipleSelectionService.SelectedItems.Cast<IStructureViewModel>().Select(s => s.StructureElement as PDFElement).ToList());
                }

                // The selection itself is published on every handled change, whether or not the
                // element list went out above.
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Publish(tagRoot.MultipleSelectionService.SelectedItems);

                this.RaisePropertyChanged(() => KeyBindings); // Need to update. This is used in menu items editor gesture
                // The context menu is rebuilt because it lists the operations
                // TagsRootViewModel.CurrentTagRoot reports for the current selection.
                this.RaisePropertyChanged(() => Menu);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        /// <summary>
        /// Gets the tree root.
        /// </summary>
        /// <value>
        /// The tree root.
        /// </value>
        public IStructureViewModel TreeRoot
        {
            get
            {
                // Null until a document has been opened; OnDocumentOpened replaces it with a new
                // root each time a document is published and then raises a change for this
                // property.
                return tagRoot;
            }
        }


        /// <summary>
        /// Gets or sets the name of the properties.
        /// </summary>
        /// <value>
        /// The name of the properties.
        /// </value>
        public string PropertiesTitle
        {
            get { return this._proprtiesTitle; }
            private set
            {
                // Equal values raise no change, so repeating the same title through
                // PropertiesWindowNameChanged does not refresh bindings.
                if (this._proprtiesTitle != value)
                {
                    this._proprtiesTitle = value;
                    this.RaisePropertyChanged(() => this.PropertiesTitle);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureViewModel"/> class.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">eventAggregator</exception>
        [ImportingConstructor]
        public StructureViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "StructureViewModel", "Begin");

            // Construction fails when the shared aggregator is missing, since every handler in
            // this class is wired through it.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            // The panel is made before the shell opens the document, so the tree is built once
            // DocumentFactory publishes it.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().Subscribe(this.OnDocumentOpened);
            // The handler is also called directly, so a document that is already open when the
            // panel is created still gets its tree; when none is open the call does nothing
            // because OnDocumentOpened ignores null.
            this.OnDocumentOpened(DocumentFactory.GetDocument());

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "StructureViewModel", "Finish");
        }

        private void OnDocumentOpened(PDFDocument document)
        {
            // A null document leaves the existing root, requests and subscriptions untouched.
            if (document != null)
            {
                // isInitialization is raised while the root and its handlers are built so that
                // changes made during setup are not treated as user edits.
                StructureElementAbstractViewModel.isInitialization++;

                // The root is built from the document DocumentFactory holds at this moment, not
                // from the published argument.
                tagRoot = new TagsRootViewModel(DocumentFactory.GetDocument().Structure);

                // The interaction requests are taken from the new root and from statics on
                // StructureElementAbstractViewModel, so bindings on this panel reach the same
                // request objects the tree view models raise.
                this.ConfirmationRequest = tagRoot.ConfirmationRequest;
                this.InsertCellsActionRequest = StructureElementAbstractViewModel.InsertCellsActionRequest;
                TagSimilarActionRequest = StructureElementAbstractViewModel.TagSimilarActionRequest;

                // Removing each handler before adding it means the root's service and the root
                // carry at most one copy of each handler, even if the same root were wired again.
                tagRoot.MultipleSelectionService.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
                ((StructureElementAbstractViewModel)tagRoot).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnStructureViewModelPropertyChanged);

                tagRoot.MultipleSelectionService.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
                ((StructureElementAbstractViewModel)tagRoot).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnStructureViewModelPropertyChanged);

                // Tag edits, type changes, title changes, create operations and focus requests
                // published by other panels are routed to the handlers below.
                DocumentFactory.TheEventAggregator.GetEvent<TagCompositePresentationEvent>().Subscribe(this.ChangeInTag);
                DocumentFactory.TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().Subscribe(this.ChangeTagType);
                // The title goes through the private setter, which raises a change only when the
                // text differs.
                DocumentFactory.TheEventAggregator.GetEvent<PropertiesWindowNameChanged>().Subscribe((a) => { PropertiesTitle = a; });
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Subscribe(this.HandleOperation);
                DocumentFactory.TheEventAggregator.GetEvent<PropertiesPanelFocusCompositePresentationEvent>().Subscribe(this.FocusPropertiesPanel);

                // Untagged selections are only stored here; the bool event goes to Clear, where a
                // true payload empties the tree selection.
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().Subscribe(this.UntaggedSlectionChanged);
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe(this.Clear);

                DocumentFactory.TheEventAggregator.GetEvent<TagAnnotationsCompositePresentationEvent>().Subscribe(this.TagAnnotation);
                DocumentFactory.TheEventAggregator.GetEvent<RefreshTagsCompositePresentationEvent>().Subscribe(OnRefreshRolemap);
                DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(this.FocusOnTextControl);
                // The new root is announced to other subscribers while the initialization counter
                // is still raised.
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IStructureViewModel>>().Publish(tagRoot);
                // Lowered only after the wiring and the announcement, so handlers that run during
                // them still see setup in progress.
                StructureElementAbstractViewModel.isInitialization--;

                // The document's undo history is emptied, so building the tree cannot be undone
                // and no earlier history carries over to the new root.
                MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].Clear();
                // Bindings to TreeRoot read tagRoot again only on this notification.
                this.RaisePropertyChanged(() => this.TreeRoot);
            }
        }

        /// <summary>
        /// Focuses the on text control.
        /// </summary>
        /// <param name="regionName">Name of the region.</param>
        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "FocusOnTextControl", "Begin");
            
            // Only the tag region is handled; any other region name is ignored.
            if (regionName == "TagRegion")
            {
                // Goes through the static view instance, so the view must exist by the time this
                // event is published.
                Tags.StructureView.GetInstance.FocusOnControl();
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "FocusOnTextControl", "Finish");
        }

        /// <summary>
        /// Called when [structure view model property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnStructureViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnStructureViewModelPropertyChanged", "Begin");

            // HighlightContent decides the check mark GetMenuItem sets from
            // EnableHighLightContent, so the menu is rebuilt when it changes.
            if (e.PropertyName == "HighlightContent")
            {
                this.RaisePropertyChanged(() => this.Menu);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnStructureViewModelPropertyChanged", "Finish");
        }

        /// <summary>
        /// Focuses the properties panel.
        /// </summary>
        /// <param name="isConvertCommand">if set to <c>true</c> [is convert command].</param>
        private void FocusPropertiesPanel(bool isConvertCommand)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "FocusPropertiesPanel", "Begin");

            // Only stored; ChangeTagType reads it to decide whether to publish PropertyRegion
            // after a type change.
            this._IsConvertCommand = isConvertCommand;

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "FocusPropertiesPanel", "Finish");
        }

        /// <summary>
        /// Clears the specified clear.
        /// </summary>
        /// <param name="clear">if set to true [clear].</param>
        private void Clear(bool clear)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "Clear", "Begin");

            // A false payload does nothing at all.
            if (clear)
            {
                // The last entry of the selection list is taken as the most recently selected tag.
                var current = tagRoot.MultipleSelectionService.SelectedItems.LastOrDefault();

                if (current != null)
                {
                    // Basic element views are not announced as the last selected tag; only tag
                    // view models are.
                    if (current is BasicElementViewModel == false)
                    {
                        DocumentFactory.TheEventAggregator.GetEvent<LastSelectedTagCompositePresentationEvent>().Publish(current);
                    }
                }

                // ClearAll runs for any true payload, including when the selection was already
                // empty.
                tagRoot.ClearAll();
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "Clear", "Finish");
        }

        /// <summary>
        /// Uns the tagged slection changed.
        /// </summary>
        /// <param name="selectedUntaggedVM">The selected untagged vm.</param>
        private void UntaggedSlectionChanged(List<IUntaggedViewModel> selectedUntaggedVM)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "UntaggedSlectionChanged", "Begin");

            // The reference is kept as published; HandleOperation takes a snapshot of it and
            // CreateTag reads it when gathering content to drop.
            this.SelectedUntaggedViewModels = selectedUntaggedVM;

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "UntaggedSlectionChanged", "Finish");
        }

        /// <summary>
        /// Handles the operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        private void HandleOperation(Operation operation)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandleOperation", "Begin");

            try
            {
                PDFDocument document = DocumentFactory.GetDocument();
                // Nothing happens, and nothing is logged, when the operation, root, selection
                // service or document is missing.
                if (operation != null && tagRoot != null && tagRoot.MultipleSelectionService != null && document != null)
                {
                    ElementType type;
                    // A null CommandParameter becomes an empty string, which GetElementType maps
                    // to Span.
                    string insertType = operation.CommandParameter == null ? string.Empty : operation.CommandParameter.ToString();

                    // When the parameter's string form ends with the Operation type's full name,
                    // or the parameter names one of the create operations itself, the requested
                    // type becomes Span; any other parameter, such as an element type name, is
                    // kept as the requested tag type.
                    if (insertType.EndsWith(typeof(Operation).FullName) || insertType == Operations.CreateTagAsChild
                        || insertType == Operations.CreateTagAsParent || insertType == Operations.CreateTagAfterAsSibling)
                    {
                        insertType = ElementType.Span.ToString();
                        // This tests the operation's Text, not its parameter: for create after as
                        // sibling the physical selection list is emptied, so CreateTag gathers
                        // content from the tree and untagged selections instead.
                        if (operation.Text == Operations.CreateTagAfterAsSibling)
                        {
                            document.ListWhileSelectedFromPhysical.Clear();
                        }
                    }

                    // A copy is taken before the branches clear SelectedUntaggedViewModels, so the
                    // loops below still see the untagged items after the shared list has been
                    // emptied.
                    List<IUntaggedViewModel> drag = this.SelectedUntaggedViewModels == null ? null : this.SelectedUntaggedViewModels.ToList();
                    // The tree selection is copied as well, because each pass below clears it and
                    // selects a single item.
                    List<IStructureViewModel> selected = tagRoot.MultipleSelectionService.SelectedItems.ToList();
                    // Collects the new tags so they can be reselected at the end and, when there
                    // is more than one, announced as a batch.
                    List<IStructureViewModel> outputResult = new List<IStructureViewModel>();

                    // Plain create tag is handled exactly like create tag as parent, and both
                    // record their undo batch under the CreateTagAsParent name.
                    if (operation.Text == Operations.CreateTag || operation.Text == Operations.CreateTagAsParent)
                    {
                        using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.CreateTagAsParent))
                        {
                            // The type is resolved once and reused for every tag created in this
                            // branch.
                            type = this.GetElementType(ref insertType);

                            // With individual parents enabled each selected tag gets its own
                            // parent, instead of one parent wrapping the whole selection.
                            if (document.EnableIndividualParents && selected != null)
                            {
                                // Emptying the physical list and the untagged list stops CreateTag
                                // from pulling that content into each new parent; the untagged
                                // items are handled afterwards from the snapshot.
                                document.ListWhileSelectedFromPhysical.Clear();
                                if (this.SelectedUntaggedViewModels != null)
                                {
                                    this.SelectedUntaggedViewModels.Clear();
                                }

                                // The root is skipped. Each pass narrows the selection to one item
                                // so CreateTag wraps only that item; three selected paragraphs
                                // give three new parents.
                                foreach (IStructureViewModel item in selected.Where(v => !(v is ITagRootViewModel)))
                                {
                                    tagRoot.MultipleSelectionService.Clear();
                                    item.IsSelected = true;
                                    IStructureViewModel vv = this.CreateTag(CreateTagMode.AsParent, type, insertType);
                                    if (vv != null)
                                    {
                                        // The same view is not added to the result twice.
                                        if (!outputResult.Contains(vv))
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }

                                // Each untagged item gets its own tag, created as a sibling after
                                // the current selection and then filled with that one item.
                                if (drag != null && drag.Count > 0)
                                {
                                    // i only counts the passes down while j walks the snapshot
                                    // forward, so for three items j takes 0, 1 and 2 and the items
                                    // are handled in list order.
                                    for (int i = drag.Count - 1, j = 0; i >= 0; i--, j++)
                                    {
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingAfter, type, insertType);
                                        if (vv != null)
                                        {
                                            // The untagged item is dropped with DropPosition.Add,
                                            // so it becomes content of the new tag.
                                            vv.Drop(new List<IDragSource>() { drag[j] }, DropPosition.Add, false);
                                            if (!outputResult.Contains(vv))
                                            {
                                                outputResult.Add(vv);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without individual parents one parent is made for the whole
                                // selection, and CreateTag may also pull in the untagged and
                                // physical selections, which are not cleared on this path.
                                IStructureViewModel vv = this.CreateTag(CreateTagMode.AsParent, type, insertType);
                                if (vv != null)
                                {
                                    if (!outputResult.Contains(vv))
                                    {
                                        outputResult.Add(vv);
                                    }
                                }
                            }
                        }
                    }
                    else if (operation.Text == Operations.CreateTagBeforeAsSibling)
                    {
                        // The before-sibling, after-sibling and as-child branches share one shape;
                        // they differ in the CreateTagMode passed to CreateTag and in the undo
                        // batch name.
                        using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.CreateTagBeforeAsSibling))
                        {
                            type = this.GetElementType(ref insertType);
                            // In individual mode the physical and untagged lists are emptied
                            // first, as in the parent branch, so each CreateTag call works only
                            // from the single selected item.
                            if (document.EnableIndividualParents)
                            {
                                document.ListWhileSelectedFromPhysical.Clear();
                                if (this.SelectedUntaggedViewModels != null)
                                {
                                    this.SelectedUntaggedViewModels.Clear();
                                }

                                // Selected items get tags unless at most one is selected while
                                // untagged items are waiting; with one selected tag and two
                                // untagged items only the untagged loop runs, with two selected
                                // and one untagged both loops run.
                                if (selected.Count > 1 || drag == null || drag.Count == 0)
                                {
                                    // Each pass makes the item the only selection so CreateTag
                                    // anchors the new sibling on it.
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingBefore, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }

                                // Each untagged item gets its own tag anchored on whatever is
                                // selected at that point, and is dropped into it.
                                if (drag != null)
                                {
                                    foreach (IUntaggedViewModel item in drag)
                                    {
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingBefore, type, insertType);
                                        if (vv != null)
                                        {
                                            vv.Drop(new List<IDragSource>() { item }, DropPosition.Add, false);
                                            // A new tag that is one of the originally selected
                                            // items is not added to the result.
                                            if (!selected.Contains(vv))
                                            {
                                                outputResult.Add(vv);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The copy is never null here; every selected item gets its own
                                // sibling in turn, and since the lists are not cleared on this
                                // path CreateTag may also pull in untagged and physical content.
                                if (selected != null)
                                {
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingBefore, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (operation.Text == Operations.CreateTagAfterAsSibling)
                    {
                        // For CreateTagMode.AsSiblingAfter, CreateTag anchors on the last selected
                        // item rather than the first.
                        using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.CreateTagAfterAsSibling))
                        {
                            type = this.GetElementType(ref insertType);
                            if (document.EnableIndividualParents)
                            {
                                document.ListWhileSelectedFromPhysical.Clear();
                                if (this.SelectedUntaggedViewModels != null)
                                {
                                    this.SelectedUntaggedViewModels.Clear();
                                }

                                // Same selection rule as the before-sibling branch: selected items
                                // are processed unless at most one is selected while untagged
                                // items exist.
                                if (selected.Count > 1 || drag == null || drag.Count == 0)
                                {
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingAfter, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }

                                if (drag != null)
                                {
                                    foreach (IUntaggedViewModel item in drag)
                                    {
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingAfter, type, insertType);
                                        if (vv != null)
                                        {
                                            vv.Drop(new List<IDragSource>() { item }, DropPosition.Add, false);
                                            if (!selected.Contains(vv))
                                            {
                                                outputResult.Add(vv);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Outside individual mode each selected item still gets its own
                                // following sibling, and the untagged and physical lists are left
                                // for CreateTag to use.
                                if (selected != null)
                                {
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsSiblingAfter, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (operation.Text == Operations.CreateTagAsChild)
                    {
                        // As-child creation puts the new tag at the front of the selected tag's
                        // children and moves the existing children into it.
                        using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.CreateTagAsChild))
                        {
                            type = this.GetElementType(ref insertType);
                            if (document.EnableIndividualParents)
                            {
                                document.ListWhileSelectedFromPhysical.Clear();
                                if (this.SelectedUntaggedViewModels != null)
                                {
                                    this.SelectedUntaggedViewModels.Clear();
                                }

                                // Same selection rule as the sibling branches, applied with
                                // CreateTagMode.AsChild.
                                if (selected.Count > 1 || drag == null || drag.Count == 0)
                                {
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsChild, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }

                                if (drag != null)
                                {
                                    foreach (IUntaggedViewModel item in drag)
                                    {
                                        // Each untagged item becomes the content of a new child
                                        // tag of the current selection.
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsChild, type, insertType);
                                        if (vv != null)
                                        {
                                            vv.Drop(new List<IDragSource>() { item }, DropPosition.Add, false);
                                            if (!selected.Contains(vv))
                                            {
                                                outputResult.Add(vv);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Each selected item gets its own child tag in turn.
                                if (selected != null)
                                {
                                    foreach (IStructureViewModel item in selected)
                                    {
                                        tagRoot.MultipleSelectionService.Clear();
                                        item.IsSelected = true;
                                        IStructureViewModel vv = this.CreateTag(CreateTagMode.AsChild, type, insertType);
                                        if (vv != null)
                                        {
                                            outputResult.Add(vv);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A single new tag is not announced as a batch.
                    if (outputResult.Count > 1)
                    {
                        DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(outputResult);
                    }

                    // The untagged panel's selection is cleared after any handled create
                    // operation.
                    if (document.UntaggedRoot != null && document.UntaggedRoot.ViewModel != null)
                    {
                        document.UntaggedRoot.ViewModel.ClearAll();
                    }

                    // The tree selection is replaced by the new tags.
                    tagRoot.MultipleSelectionService.Clear();
                    outputResult.ForEach(vv =>
                    {
                        vv.IsUserSelected = false; // Select(true) when IsUserSelected is true would throw an exception
                        vv.IsSelected = true;
                    });

                    // Only a root that implements ITreeModel gets the selection-changed refresh.
                    ITreeModel refresh = tagRoot as ITreeModel;
                    if (refresh != null)
                    {
                        refresh.RaiseSelectionChanged(true, true, true);
                    }
                }
            }
            catch (Exception error)
            {
                // Exceptions are logged and not rethrown; tags created before the failure stay in
                // the tree.
                LogManager.WriteMessage(error, true);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandleOperation", "Finish");
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <param name="insertType">Type of the insert.</param>
        /// <returns></returns>
        private ElementType GetElementType(ref string insertType)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetElementType", "Begin");

            ElementType type;
            // Null, empty or whitespace-only names give Span.
            if (string.IsNullOrWhiteSpace(insertType))
            {
                type = ElementType.Span;
            }
            else
            {
                // Called for every non-empty name before the standard-name lookup, so any header
                // role map it sets up exists whether or not the name resolves.
                RoleMappedElement.HandleHeadersRoleMapCreation(insertType);

                // Maps the requested name, which may be a custom role-mapped name, to a standard
                // element type name; an empty result means no mapping was found.
                string stndandardName = StructureElement.GetStandardName(insertType);

                if (!string.IsNullOrEmpty(stndandardName))
                {
                    // A standard name that does not parse as an ElementType gives None rather
                    // than throwing.
                    if (Enum.TryParse(stndandardName, out type) == false)
                    {
                        type = ElementType.None;
                    }
                }
                else if (insertType == "ReversedChars")
                {
                    PDFDocument currentDocument = DocumentFactory.GetDocument();
                    if (currentDocument != null)
                    {
                        currentDocument.RoleMaps.Add(new RoleMap() { From = insertType, To = ElementType.Div.ToString() });
                        type = ElementType.Div;
                    }
                    else
                    {
                        type = ElementType.None;
                    }
                }
                else
                {
                    // Any other unknown name gives None.
                    type = ElementType.None;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetElementType", "Finish");

            return type;
        }

        /// <summary>
        /// Creates the tag.
        /// </summary>
        /// <param name="creationMode">The creation mode.</param>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private IStructureViewModel CreateTag(CreateTagMode creationMode, ElementType elementType = ElementType.Span, string type = null)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "CreateTag", "Begin");

            // Stays null, and null is returned, when there is no document, root, selection service
            // or selected item.
            IStructureViewModel newTag = null;
            PDFDocument document = DocumentFactory.GetDocument();

            // A non-empty tree selection is required; the callers' loops select an item before
            // most calls.
            if (document != null && tagRoot != null && tagRoot.MultipleSelectionService != null && tagRoot.MultipleSelectionService.SelectedItems != null && tagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                // After-siblings anchor on the last selected item and every other mode on the
                // first: with A, B and C selected, an after-sibling goes after C and a
                // before-sibling before A.
                IStructureViewModel selected = creationMode == CreateTagMode.AsSiblingAfter ?
                                               tagRoot.MultipleSelectionService.SelectedItems.LastOrDefault() :
                                               tagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                List<IDragSource> dragElements = new List<IDragSource>();
                List<BasicElement> basics = null;

                // Content comes from the physical selection only when the document has a selection
                // filter whose current type does not include lines, the physical list is non-empty
                // and SelectionOrder is None; otherwise the tree and untagged selections are used.
                if (document.SelectionFilterHelper != null && !SelectionTypeHelper.IncludeValue(document.SelectionFilterHelper.CurrentSelectionType, SelectionType.Lines) && document.ListWhileSelectedFromPhysical != null && document.ListWhileSelectedFromPhysical.Count > 0 && document.SelectionOrder == SelectionOrderType.None)
                {
                    // Only items whose underlying object is a drag source are gathered.
                    foreach (IModelElement item in document.ListWhileSelectedFromPhysical)
                    {
                        ITextRun run = item as ITextRun;
                        if (item.GetObject() is PropertyTools.IDragSource)
                        {
                            dragElements.Add(item.GetObject() as IDragSource);
                        }
                       
                    }

                    // The physical list is emptied as soon as it is read, so the next CreateTag
                    // call in a loop falls back to the tree selection.
                    document.ListWhileSelectedFromPhysical.Clear();
                    // A non-null basics marks this path for the later steps: it forces the
                    // content-moving block even in sibling modes and routes annotations to
                    // HandelCreationOfLinkOrForm.
                    basics = new List<BasicElement>();
                    // Tagged sources contribute their leaf basic elements; untagged sources go
                    // through the root's lookup for untagged content.
                    dragElements.ForEach(v => 
                    {
                        if (v is IStructureViewModel)
                        {
                            basics.AddRange(GetBasicElementsOfStructureElement(v as IStructureViewModel));
                        }
                        else
                        {
                            basics.AddRange(((StructureElementAbstractViewModel)tagRoot).GetBasicElementsOfUntaggedElement(v as IUntaggedViewModel).Select(vv => vv.PDFElement as BasicElement).ToList());
                        }
                    });
                }
                else
                {
                    // Sibling and parent modes move the selected items themselves; as-child moves
                    // their children, so a selected list with items a and b gives a new child
                    // holding a and b.
                    if (creationMode != CreateTagMode.AsChild)
                    {
                        dragElements.AddRange(tagRoot.MultipleSelectionService.SelectedItems);
                    }
                    else
                    {
                        tagRoot.MultipleSelectionService.SelectedItems.ToList().ForEach(v => v.Children.ToList().ForEach(c => dragElements.Add(c)));
                    }

                    // Untagged selections join the moved content, and their panel's selection is
                    // cleared through the first item's service.
                    if (this.SelectedUntaggedViewModels != null && this.SelectedUntaggedViewModels.Count > 0)
                    {
                        dragElements.AddRange(this.SelectedUntaggedViewModels);
                        IUntaggedViewModel clear = this.SelectedUntaggedViewModels.FirstOrDefault();
                        if (clear != null)
                        {
                            clear.MultipleSelectionService.Clear();
                        }
                    }
                }

                // A nested undo batch named CreateTag; inside HandleOperation it runs within the
                // outer operation's batch.
                using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.CreateTag))
                {
                    // The tag is created from the element type, and a non-empty name then sets its
                    // tag type name, so a custom name keeps its text while the element type gives
                    // its standard meaning.
                    ITag tag = RoleMappedElement.Create(elementType);

                    if (!string.IsNullOrEmpty(type))
                    {
                        tag.SetTagTypeName(type, elementType);
                    }

                    // By default the new tag is created inside the selected item and added to it.
                    IStructureElement parentElement = selected.StructureElement;
                    IStructureViewModel parentView = selected;
                    DropPosition style = DropPosition.Add;

                    // When the anchor is the root, the tag is added inside it whatever the mode.
                    if (!(selected is TagsRootViewModel))
                    {
                        // A selected text run moves the anchor up and inserts before it: normally
                        // to its parent, but to its grandparent when that grandparent is
                        // role-mapped to Div and not captioned ReversedChars. parentElement and
                        // parentView keep the values taken from the run.
                        if (selected is TextRunViewModel)
                        {
                            selected = ((RoleMappedElement)selected.Parent.Parent.StructureElement).RoleMappedToType == ElementType.Div.ToString() ? selected.Parent.Parent.Caption != "ReversedChars" ? selected.Parent.Parent : selected.Parent : selected.Parent;
                            style = DropPosition.InsertBefore;
                        }
                        else if (creationMode != CreateTagMode.AsChild)
                        {
                            // Sibling modes create the tag under the anchor's parent and insert it
                            // before or after the anchor.
                            parentElement = selected.Parent.StructureElement;
                            parentView = selected.Parent;
                            if (creationMode == CreateTagMode.AsSiblingBefore)
                            {
                                style = DropPosition.InsertBefore;
                            }
                            else
                            {
                                style = DropPosition.InsertAfter;
                            }
                        }
                    }

                    // The structure element is created under parentElement and its view model
                    // under parentView before the tag is placed in the tree.
                    newTag = TagsRootViewModel.CreateViewModel(StructureElement.CreateStructureElement(tag, parentElement), parentView);
                    // Non-child modes place the new tag relative to the anchor with the chosen
                    // style.
                    if (creationMode != CreateTagMode.AsChild)
                    {
                        ((StructureElementAbstractViewModel)selected).DropModeSwitch(newTag, style);
                    }
                    else if (selected.Children != null && selected.Children.Count > 0)
                    {
                        // As-child with existing children inserts the new tag before the first
                        // child, making it the first child; a childless anchor has it added inside
                        // with the Add style.
                        IStructureViewModel child = selected.Children.FirstOrDefault();
                        if (child is StructureElementAbstractViewModel)
                        {
                            (child as StructureElementAbstractViewModel).DropModeSwitch(newTag, DropPosition.InsertBefore);
                        }
                    }
                    else
                    {
                        ((StructureElementAbstractViewModel)selected).DropModeSwitch(newTag, style);
                    }

                    // The root is never moved into a new tag, even when it was in the selection.
                    if (selected is TagsRootViewModel)
                    {
                        dragElements.Remove(selected);
                    }

                    // Content is moved only for parent and child modes, or for any mode when the
                    // physical path supplied basics; plain sibling creation leaves the new tag
                    // empty.
                    if ((creationMode != CreateTagMode.AsSiblingAfter && creationMode != CreateTagMode.AsSiblingBefore) || basics != null)
                    {
                        // The first selected item is checked here, because a selected text run
                        // needs its preceding siblings handled before the rest of the content.
                        IStructureViewModel selectedElement = tagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                        if (selectedElement is TextRunViewModel && selectedElement != tagRoot)
                        {
                            List<IDragSource> drops = new List<IDragSource>();
                            int start;
                            // Collects every sibling before the selected run: for a parent with
                            // children a, b, run, c, drops becomes a and b. The run must be one of
                            // its parent's children for the loop to stop.
                            for (start = 0; selectedElement.Parent.Children[start] != selectedElement; start++)
                            {
                                drops.Add(selectedElement.Parent.Children[start]);
                            }

                            // When the anchor is a Div, content before the run is kept apart: a
                            // copy of the Div goes before the new tag and receives that content.
                            if (selected.StructureElement.ModelElement.GetElementType() == ElementType.Div)
                            {
                                // For a Div with several children, the children before the run's
                                // parent are put at the front: with Div children p0, p1, p2 and
                                // the run inside p2, end is 2 and p0 and p1 are inserted at
                                // positions 0 and 1.
                                if (selected.Children.Count > 1)
                                {
                                    start = 0;
                                    int end = selected.Children.IndexOf(selectedElement.Parent);
                                    if (end > 0)
                                    {
                                        for (; end > start; start++)
                                        {
                                            drops.Insert(start, selected.Children[start]);
                                        }
                                    }
                                }

                                if (drops.Count > 0)
                                {
                                    // The copy is made from the anchor with false as its second
                                    // argument, and after the drop its caption is set to the
                                    // anchor's caption.
                                    IStructureViewModel tempView = ((StructureElementAbstractViewModel)selected).CopyStructureViewModel(selected, false);
                                    ((StructureElementAbstractViewModel)newTag).DropModeSwitch(tempView, DropPosition.InsertBefore);
                                    tempView.Drop(drops, DropPosition.Add, false);
                                    tempView.Caption = selected.Caption;
                                }
                            }
                            else if (drops.Count > 0)
                            {
                                // Outside a Div the preceding siblings are dropped with
                                // InsertBefore relative to the new tag.
                                newTag.Drop(drops, DropPosition.InsertBefore, false);
                            }
                        }

                        // When physical basics exist and the new tag is not a link, form or
                        // annotation tag, annotations among them get their own tags through
                        // HandelCreationOfLinkOrForm; otherwise every gathered drag source is
                        // dropped into the new tag as it is.
                        if (basics != null && basics.Count > 0 && elementType != ElementType.Link && elementType != ElementType.Form && elementType != ElementType.Annot && elementType != ElementType.Form)
                        {
                            HandelCreationOfLinkOrForm(newTag, basics);
                        }
                        else
                        {
                            newTag.Drop(dragElements, DropPosition.Add, false);
                        }

                        // A Div anchor left with no children after the move is deleted and
                        // untagged.
                        if (selected.StructureElement.ModelElement.GetElementType() == ElementType.Div && selected.Children.Count == 0)
                        {
                            selected.DeleteAndUntagMe();
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "CreateTag", "Finish");

            return newTag;
        }

        /// <summary>
        /// Handel the creation of link or form.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="basics">The basics.</param>
        public static void HandelCreationOfLinkOrForm(IStructureViewModel view, List<BasicElement> basics)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandelCreationOfLinkOrForm", "Begin");

            // Either argument null skips all the work.
            if (basics != null && view != null)
            {
                List<IDragSource> dropList = new List<IDragSource>();
                List<BasicElement> _annot = new List<BasicElement>();
                // Iterates a copy because elements are removed from basics inside the loop;
                // afterwards basics holds only the non-annotation elements.
                basics.ToList().ForEach(b =>
                {
                    // Link and widget checks come before the general annotation check, so an
                    // element matching a more specific type gets that tag type.
                    if (b is LinkAnnotationElement)
                    {
                        // A Link tag is created under view and the annotation's view model is
                        // dropped into it; the Form and Annot cases below do the same with their
                        // own types.
                        IStructureViewModel vm = TagsRootViewModel.CreateViewModel(StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Link), view.StructureElement), view);
                        vm.Drop(new List<IDragSource>() { b.ViewModel as IDragSource }, DropPosition.Add, false);
                        dropList.Add(vm);
                        _annot.Add(b);
                        basics.Remove(b);
                    }
                    else if (b is WidgetAnnotationElement)
                    {
                        IStructureViewModel vm = TagsRootViewModel.CreateViewModel(StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Form), view.StructureElement), view);
                        vm.Drop(new List<IDragSource>() { b.ViewModel as IDragSource }, DropPosition.Add, false);
                        dropList.Add(vm);
                        _annot.Add(b);
                        basics.Remove(b);
                    }
                    else if (b is AnnotationElement)
                    {
                        IStructureViewModel vm = TagsRootViewModel.CreateViewModel(StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Annot), view.StructureElement), view);
                        vm.Drop(new List<IDragSource>() { b.ViewModel as IDragSource }, DropPosition.Add, false);
                        dropList.Add(vm);
                        _annot.Add(b);
                        basics.Remove(b);
                    }
                    else if (b != null)
                    {
                        // Non-annotation elements are queued to go directly into view.
                        dropList.Add(b.ViewModel as IDragSource);
                    }
                });

                #region Group encounterd text
                // Second pass: text near each annotation is taken out of the direct list and
                // grouped into that annotation's new tag.
                if (_annot.Count > 0)
                {
                    List<IDragSource> drop = new List<IDragSource>();
                    foreach (BasicElement annot in _annot)
                    {
                        if (annot is WidgetAnnotationElement)
                        {
                            // Integer midpoint of the widget's vertical span; for top 500 and
                            // bottom 400, mid is 450.
                            int mid = (annot.LocationInformation.Bottom + annot.LocationInformation.Top) / 2;
                            // Candidates are remaining elements whose span straddles the midpoint:
                            // top above 450 and bottom below 450 in that example.
                            List<BasicElement> someList = basics.Where(nn => nn.LocationInformation.Top > mid && mid > nn.LocationInformation.Bottom).ToList();
                            drop.Clear();
                            // Candidates that overlap the widget with a ratio of 50 or more are
                            // taken out of basics and the direct list and collected in drop.
                            someList.ToList().ForEach(ch =>
                            {
                                GroupOfTextRunInAnnotation(basics, dropList, drop, ch, annot.BoundingBox);
                            });

                            // The collected text is dropped into the parent of the widget's view
                            // model.
                            if (drop.Count > 0)
                            {
                                (annot.ViewModel as IStructureViewModel).Parent.Drop(drop, DropPosition.Add, false);
                            }
                            else
                            {
                                // With no overlapping text on the widget's line, it takes every
                                // remaining element whose bottom is above the widget's bottom,
                                // highest top first; when there are none, every remaining element.
                                List<BasicElement> lessThanXaxis = basics.OrderByDescending(nn => nn.LocationInformation.Top).Where(nn => nn.LocationInformation.Bottom > annot.LocationInformation.Bottom).ToList();
                                if (lessThanXaxis.Count == 0)
                                {
                                    lessThanXaxis = basics.ToList();
                                }

                                // Every chosen element with a drag-source view model moves into
                                // the widget's parent, however far it lies from the widget.
                                lessThanXaxis.ForEach(n =>
                                {
                                    IDragSource drag = n.ViewModel as IDragSource;
                                    if (drag != null)
                                    {
                                        dropList.Remove(drag);
                                        drop.Add(drag);
                                        basics.Remove(n);
                                    }
                                });

                                (annot.ViewModel as IStructureViewModel).Parent.Drop(drop, DropPosition.Add, false);
                            }
                        }
                        else
                        {
                            // drop is reused and reset for each annotation.
                            drop.Clear();

                            // Other annotations prefilter text at a ratio of 10, then
                            // GroupOfTextRunInAnnotation keeps only those at 50 or more.
                            basics.Where(nn => ValidationUtilities.GetBoundingBoxesIntersectionRatio(annot.BoundingBox, nn.BoundingBox) >= 10).ToList().ForEach(nn =>
                            {
                                GroupOfTextRunInAnnotation(basics, dropList, drop, nn, annot.BoundingBox);
                            });

                            if (drop.Count > 0)
                            {
                                (annot.ViewModel as IStructureViewModel).Parent.Drop(drop, DropPosition.Add, false);
                            }
                        }
                    }
                }
                #endregion

                // Whatever was not grouped, including the new annotation tags, is dropped into
                // view last.
                view.Drop(dropList, DropPosition.Add, false);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandelCreationOfLinkOrForm", "Finish");
        }

        /// <summary>
        /// Groups the text run in annotation.
        /// </summary>
        /// <param name="basics">The basics.</param>
        /// <param name="dropList">The drop list.</param>
        /// <param name="drop">The drop.</param>
        /// <param name="nn">The nn.</param>
        /// <param name="annotBox">The annot box.</param>
        private static void GroupOfTextRunInAnnotation(List<BasicElement> basics, List<IDragSource> dropList, List<IDragSource> drop, BasicElement nn, ASFixedRect annotBox)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GroupOfTextRunInAnnotation", "Begin");

            // Elements without a drag-source view model are left where they are.
            IDragSource drag = nn.ViewModel as IDragSource;
            if (drag != null)
            {
                // At a ratio of 50 or more the element moves from basics and the direct list into
                // drop; below that it stays for the direct drop into the parent.
                if (ValidationUtilities.GetBoundingBoxesIntersectionRatio(annotBox, nn.BoundingBox) >= 50)
                {
                    dropList.Remove(drag);
                    drop.Add(drag);
                    basics.Remove(nn);
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GroupOfTextRunInAnnotation", "Finish");
        }

        /// <summary>
        /// Gets the key bindings.
        /// </summary>
        /// <value>
        /// The key bindings.
        /// </value>
        public IList<KeyBinding> KeyBindings
        {
            get
            {
                // A new list is built on each read by flattening the leaf bindings of every
                // operation for the current selection; it is empty when there is no current root.
                List<KeyBinding> list = new List<KeyBinding>();
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    foreach (Operation item in TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations)
                    {
                        IList<KeyBinding> result = this.GetOperationNestedKeyBindings(item);
                        if (result != null && result.Count > 0)
                        {
                            list.AddRange(result);
                        }
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Gets the operation nested key bindings.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private List<KeyBinding> GetOperationNestedKeyBindings(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetOperationNestedKeyBindings", "Begin");

            List<KeyBinding> list = new List<KeyBinding>();
            // Operations with children contribute only their descendants' bindings, found
            // recursively; only leaves add their own binding.
            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation secondary in item.Children)
                {

                    IList<KeyBinding> result = this.GetOperationNestedKeyBindings(secondary);
                    if (result != null && result.Count > 0)
                    {
                        list.AddRange(result);
                    }
                }
            }
            else
            {
                KeyBinding binding = item.OperationKeyBinding;
                if (binding != null)
                {
                    list.Add(binding);
                    // A leaf whose command parameter is an operation with sibling in its text gets
                    // a second binding: Key.Add for create after as sibling and Key.Subtract for
                    // any other, so both gestures run the same command.
                    if (binding.CommandParameter is Operation)
                    {
                        if (((Operation)binding.CommandParameter).Text.Contains("sibling"))
                        {
                            // The extra binding is cloned so changing its key leaves the original
                            // gesture as it was.
                            KeyBinding siblingBinding = binding.Clone() as KeyBinding;
                            siblingBinding.Key = ((Operation)binding.CommandParameter).Text == Operations.CreateTagAfterAsSibling ? Key.Add : Key.Subtract;
                            list.Add(siblingBinding);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetOperationNestedKeyBindings", "Finish");

            return list;
        }

        /// <summary>
        /// Gets the menu.
        /// </summary>
        /// <value>
        /// The menu context menu.
        /// </value>
        public virtual ContextMenu Menu
        {
            get
            {
                // Null when there is no current root or no operations for the selection, so no
                // menu object is produced.
                ContextMenu context = null;
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    List<Operation> availableOperations = TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations;
                    if (availableOperations.Count > 0)
                    {
                        context = new ContextMenu();
                        foreach (Operation item in availableOperations)
                        {
                            // Only the menu item is used here; the paired binding matters for
                            // nested items inside GetMenuItem.
                            KeyValuePair<MenuItem, KeyBinding> menuItem = this.GetMenuItem(item);
                            context.Items.Add(menuItem.Key);
                        }
                    }
                }

                return context;
            }
        }

        /// <summary>
        /// Gets the menu item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private KeyValuePair<MenuItem, KeyBinding> GetMenuItem(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetMenuItem", "Begin");

            MenuItem menuItem = new MenuItem();

            // Only leaves get a command and parameter; items with children just open their
            // submenu.
            if (item.Children == null || item.Children.Count == 0)
            {
                menuItem.Command = item.Command;
                menuItem.CommandParameter = item.CommandParameter;
            }

            menuItem.Header = item.Text;
            KeyBinding binding = null;
            // Gesture text is set only for operations that have a key.
            if (item.Key != System.Windows.Input.Key.None)
            {
                binding = item.OperationKeyBinding;
                if (item.Modifiers != ModifierKeys.None)
                {
                    // With modifiers the converter gives text such as Ctrl+OemPlus, which the
                    // replace below shortens to Ctrl+Plus.
                    KeyGestureConverter converter = new KeyGestureConverter();
                    menuItem.InputGestureText = converter.ConvertToString(binding.Gesture);
                    if (menuItem.InputGestureText.Contains("+Oem"))
                    {
                        menuItem.InputGestureText = menuItem.InputGestureText.Replace("+Oem", "+");
                    }
                }
                else
                {
                    // Without modifiers the key name alone is shown.
                    menuItem.InputGestureText = binding.Key.ToString();
                }
            }

            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation secondary in item.Children)
                {
                    KeyValuePair<MenuItem, KeyBinding> subMenuItem = this.GetMenuItem(secondary);
                    menuItem.Items.Add(subMenuItem.Key);
                    // Children that have a key add their bindings to this item's input bindings.
                    if (secondary.Key != System.Windows.Input.Key.None)
                    {
                        menuItem.InputBindings.Add(subMenuItem.Value);
                    }
                }
            }

            // A null IsChecked leaves the item's check state unset; HighlightContent takes its
            // state from the selection service instead of from the operation.
            if (item.IsChecked != null)
            {
                if (menuItem.Header.ToString() == Operations.HighlightContent.ToString())
                {
                    menuItem.IsChecked = tagRoot.MultipleSelectionService.EnableHighLightContent;
                }
                else
                {
                    menuItem.IsChecked = item.IsChecked.Value;
                }
            }

            // The binding in the pair is null when the operation has no key.
            KeyValuePair<MenuItem, KeyBinding> pair = new KeyValuePair<MenuItem, KeyBinding>(menuItem, binding);

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetMenuItem", "Finish");

            return pair;
        }

        /// <summary>
        /// Changes the in tag.
        /// </summary>
        /// <param name="tags">The tags.</param>
        private void ChangeInTag(List<ITag> tags)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ChangeInTag", "Begin");

            // A null or empty list does nothing.
            if (tags != null && tags.Count > 0)
            {
                foreach (ITag tag in tags)
                {
                    // A tag with no view model yet is new in the model and gets one inserted at
                    // the model's child index.
                    IStructureViewModel vm = UiServices.GetElementStructureViewModel(tag);
                    if (vm == null)
                    {
                        IStructureViewModel parentView = UiServices.GetElementStructureViewModel(tag.GetParent());
                        IStructureElement se = StructureElement.CreateStructureElement(tag, parentView.StructureElement);
                        vm = TagsRootViewModel.CreateViewModel(se, parentView);
                        // The model's index is used for the view collection, so the view's
                        // children must follow the model's order for the insert to land in place;
                        // an index past the end of the view collection throws.
                        int index = tag.GetParent().GetChildElementIndex(tag);
                        // The counter is raised around the insert, as during setup, so the insert
                        // is not taken as a user edit.
                        StructureElementAbstractViewModel.isInitialization++;
                        parentView.Children.Insert(index, vm);
                        StructureElementAbstractViewModel.isInitialization--;
                    }
                    else
                    {
                        // A tag whose model parent is gone, or whose view has no parent, is
                        // treated as removed.
                        if (tag.GetParent() == null || (vm).Parent == null)
                        {
                            // A view model with no parent is in no tree, so there is nothing to remove.
                            vm = vm.Parent?.Children.Where(v => v.StructureElement.ID == vm.StructureElement.ID).FirstOrDefault();
                            // The view is looked up again among its parent's children by element
                            // ID, and the match is removed under the raised counter.
                            if (vm != null)
                            {
                                StructureElementAbstractViewModel.isInitialization++;
                                vm.Parent.Children.Remove(vm);
                                vm = null;
                                StructureElementAbstractViewModel.isInitialization--;
                            }
                        }
                        else
                        {
                            (vm as StructureElementAbstractViewModel).LoadChildren();
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ChangeInTag", "Finish");
        }

        /// <summary>
        /// Changes the type of the tag.
        /// </summary>
        /// <param name="elem">The elem.</param>
        private void ChangeTagType(TagChangeType elem)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ChangeTagType", "Begin");

            // Only StructureElementViewModel views are retyped; other views and elements without a
            // view are ignored.
            IStructureViewModel view = UiServices.GetElementStructureViewModel(elem.ModelElement);
            if (view != null && view is StructureElementViewModel)
            {
                // The search panel gets the view before the change, and null afterwards when the
                // user had selected it.
                DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(view);
                IStructureViewModel oldParent = view.Parent;
                // The position is saved so the replacement view goes back at the same index.
                int oldChildIndex = oldParent.Children.IndexOf(view);
                elem.IsUserSelected = view.IsUserSelected;
                // Table-cell spans and headers are read from the old element before it is
                // replaced.
                TableCellElement te = view.StructureElement as TableCellElement;
                // One undo batch named ChangeType, created on the document with true as its third
                // argument, covers the whole change.
                using (UndoBatch batch = new UndoBatch(DocumentFactory.GetDocument() as ISupportsUndo, "ChangeType", true))
                {
                    IStructureElement elemStructure = view.StructureElement;
                    // During undo or redo the view is not rebuilt; only the type name is set and
                    // the role mapping refreshed.
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsUndoingOrRedoing)
                    {
                        // The children are copied and detached, then the old view is detached, so
                        // they can be dropped into the replacement view.
                        List<IStructureViewModel> structure = view.Children.ToList();
                        structure.ForEach(a => a.Detach());
                        view.Detach();
                        string oldType = elem.ModelElement.GetTagTypeName();
                        // The old type name is captured first so the change can be reported with
                        // both the old and the new value.
                        elem.ModelElement.SetTagTypeName(elem.Type, elem.ElementType);
                        IStructureElement oldStructureElement = elemStructure;
                        // A new structure element is built for the same tag under the old parent,
                        // and its role-mapped type is refreshed for the new name.
                        elemStructure = StructureElement.CreateStructureElement(elem.ModelElement as ITag, oldParent.StructureElement);
                        (elemStructure as RoleMappedElement).RefreshRoleMappedToType();
                        IStructureViewModel state = TagsRootViewModel.CreateViewModel(elemStructure, oldParent);
                        // Changes to Type and StructureElement are reported to the undo change
                        // factory so the open batch can record them.
                        DefaultChangeFactory.Current.OnChanging(state, "Type", oldType, elem.Type);
                        oldParent.Children.Insert(oldChildIndex, state);
                        // The element-to-view lookup now returns the new view for this tag.
                        UiServices.SetElementViewModel(elem.ModelElement, state);
                        DefaultChangeFactory.Current.OnChanging(state, "StructureElement", oldStructureElement, elemStructure);
                        state.Parent = oldParent;

                        // The original children are dropped into the new view in the order they
                        // had.
                        state.Drop(structure.ToList<IDragSource>(), DropPosition.Add, false);
                        state.IsUserSelected = view.IsUserSelected;
                        view = state;
                        // Expanding and then collapsing leaves the new view collapsed.
                        view.IsExpanded = true;
                        view.IsExpanded = false;
                    }
                    else
                    {
                        elem.ModelElement.SetTagTypeName(elem.Type, elem.ElementType);
                        (elemStructure as RoleMappedElement).RefreshRoleMappedToType();
                    }

                    // Extended attributes come from the new structure element's tag.
                    IModelElementExtendedAttributes attributes = (elemStructure.ModelElement as ITag).GetExtendedAttributes();
                    // Only when the old element was a table cell and the new tag still has
                    // table-cell attributes are column span, row span and headers copied over;
                    // Headers cast with as gives null when it is not a List<string>.
                    if (te != null && attributes is ITableCellTagExtendedAttributes)
                    {
                        (attributes as ITableCellTagExtendedAttributes).SetColumnSpan(te.ColumnSpan);
                        (attributes as ITableCellTagExtendedAttributes).SetRowSpan(te.RowSpan);

                        (attributes as ITableCellTagExtendedAttributes).SetLinkedHeaders(te.Headers as List<string>);
                    }
                }

                // Only a view the user had selected is reselected and announced.
                if (elem.IsUserSelected)
                {
                    // For High light
                    oldParent.MultipleSelectionService.RaiseSelectedItemsChanged();

                    view.IsSelected = true;
                    // After a convert command the PropertyRegion focus is not published.
                    if (!this._IsConvertCommand)
                    {
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().Publish("PropertyRegion");
                    }

                    DocumentFactory.TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(true);
                    DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(null as IStructureViewModel);
                }

                (view as StructureElementViewModel).PropertyChange("Type");
                (view as StructureElementViewModel).PropertyChange("Caption");
                (view as StructureElementViewModel).PropertyChange("ToolTip");
                (view as StructureElementViewModel).PropertyChange("Image");
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ChangeTagType", "Finish");
        }

        /// <summary>
        /// Called when [refresh rolemap].
        /// </summary>
        /// <param name="tags">The tags.</param>
        private void OnRefreshRolemap(List<IStructureViewModel> tags)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnRefreshRolemap", "Begin");

            // Each item must be a StructureElementViewModel; the foreach cast throws
            // InvalidCastException for any other type.
            foreach (StructureElementViewModel tag in tags)
            {
                // The role-mapped type is recomputed from the caption's original standard name.
                string standardName = StructureElement.GetOriginalStandardName((tag as StructureElementViewModel).Caption);
                (tag as StructureElementViewModel).RoleMappedToType = standardName;
                // IsExpanded is flipped and restored, ending at its original value.
                bool isExpanded = tag.IsExpanded;
                tag.IsExpanded = !isExpanded;
                tag.IsExpanded = isExpanded;
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "OnRefreshRolemap", "Finish");
        }

        /// <summary>
        /// Annotations the bounding box.
        /// </summary>
        /// <param name="annot">The annot.</param>
        /// <param name="elements">The elements.</param>
        private void AnnotationBoundingBox(LinkAnnotationElement annot, List<IPageContentElement> elements)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "AnnotationBoundingBox", "Begin");

            // The last text run among the elements is the one whose line is extended to the right.
            ITextRun firstElementOlEelements = elements.LastOrDefault(e => e is ITextRun) as ITextRun;
            // No text run, or one whose text already holds a space, leaves the list as it is.
            if (firstElementOlEelements == null || (firstElementOlEelements != null && firstElementOlEelements.GetText().Contains(" ")))
            {
                ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "AnnotationBoundingBox", "Finish");

                return;
            }

            // The annotation's box is widened for the search: left to that run's left edge and
            // right to the page's crop box right edge.
            int firstLeft = firstElementOlEelements.GetBBox().left;
            int right = annot.LocationInformation.Right;
            int left = annot.LocationInformation.Left;

            annot.LocationInformation.Left = firstLeft;
            annot.LocationInformation.Right = DocumentFactory.GetDocument().UntaggedRoot.Pages[annot.PageNumber].CropBox.Right;
            // Elements overlapping the widened box by at least 80 are fetched from the document's
            // tags.
            List<IPageContentElement> things = ValidationUtilities.GetElementsWithinBoundingBox(annot.ModelElement.GetModel().GetDoc().GetTags(), annot.PageNumber, annot.BoundingBox, 80);
            for (int i = 0; i < things.Count; i++)
            {
                firstElementOlEelements = things[i] as ITextRun;
                if (firstElementOlEelements != null)
                {
                    // Elements already in the list are skipped.
                    if (elements.Contains(firstElementOlEelements) == false)
                    {
                        firstLeft = firstElementOlEelements.GetBBox().left;
                        // Scanning stops at the first new run that starts right of the
                        // annotation's original right edge; with an original right of 200, a run
                        // starting at 210 ends it.
                        if (firstLeft > right)
                        {
                            break;
                        }
                        else
                        {
                            string text = firstElementOlEelements.GetText();
                            // A splittable run with an inner space is split at its first space and
                            // only the first part is added; for the text mple.com more the split
                            // index is 8.
                            if (text.Trim().Contains(" ") && firstElementOlEelements.IsSplittable())
                            {
                                TextRunViewModel tr = firstElementOlEelements.GetObject() as TextRunViewModel;
                                if (tr != null)
                                {
                                    List<IStructureViewModel> twoParts = tr.SplitTextRun(text.IndexOf(" "), true);
                                    if (twoParts.FirstOrDefault() != null)
                                    {
                                        elements.Add(twoParts.FirstOrDefault().StructureElement.ModelElement as IPageContentElement);
                                    }
                                }
                            }
                            else if (text.TrimStart() == text)
                            {
                                elements.Add(firstElementOlEelements);
                            }
                        }
                    }
                }
            }

            // The original left and right are written back, so the widening does not outlast this
            // method.
            annot.LocationInformation.Left = left;
            annot.LocationInformation.Right = right;

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "AnnotationBoundingBox", "Finish");
        }

        /// <summary>
        /// Checks the splitable text runs.
        /// </summary>
        /// <param name="textrunView">The textrun view.</param>
        /// <param name="elements">The elements.</param>
        /// <param name="boundingBox">The bounding box.</param>
        /// <param name="isBefore">if set to true [is before].</param>
        public void CheckSplitableTextRuns(TextRunViewModel textrunView, ref List<IPageContentElement> elements, ASFixedRect boundingBox, bool isBefore)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "CheckSplitableTextRuns", "Begin");

            TextRunViewModel firstElementOlEelements = null;
            int index = 0;
            IStructureViewModel parent = textrunView.Parent;
            TextRunViewModel original = null;

            // Without a parent the index stays 0.
            if (parent != null)
            {
                index = parent.Children.IndexOf(textrunView);
            }

            if (isBefore)
            {
                // A run with no earlier sibling has nothing before it to split.
                if (index <= 0)
                {
                    return;
                }

                // The previous sibling, or null when it is not a text run view.
                firstElementOlEelements = parent.Children[index - 1] as TextRunViewModel;
                original = firstElementOlEelements;
            }
            else
            {
                // For the after case the next sibling is taken instead.
                firstElementOlEelements = parent.Children[index + 1] as TextRunViewModel;
                original = firstElementOlEelements;
            }

            // A neighbour that is not a text run, such as a tag, is not split.
            if (firstElementOlEelements == null)
            {
                return;
            }

            // Only a neighbour that partly overlaps the box, with a ratio above 0 and below 80, is
            // split; no overlap or overlap of 80 or more leaves it alone.
            double intersection = ValidationUtilities.GetBoundingBoxesIntersectionRatio(boundingBox, (firstElementOlEelements.StructureElement as TextRunElement).BoundingBox);
            if (intersection > 0 && intersection < 80)
            {
                // At most one pass per character of the neighbour's text; each pass splits one
                // more character off the far end until the remaining piece overlaps at least 80.
                for (int i = 0; i < firstElementOlEelements.LogicalText.Length; i++)
                {
                    if (isBefore)
                    {
                        // For a neighbour abcd before the box, the first pass splits off a and
                        // tests bcd, the next splits off b and tests cd, and so on.
                        if (this.GetSplitableTextRunBefore(boundingBox, ref original))
                        {
                            if (original != null)
                            {
                                // The accepted piece goes to the front of the list, since it
                                // precedes the other elements.
                                List<IPageContentElement> tmp = new List<IPageContentElement>();
                                tmp.Add(original.StructureElement.ModelElement as IPageContentElement);
                                tmp.AddRange(elements);
                                elements = tmp;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (this.GetSplitableTextRunAfter(boundingBox, ref original))
                        {
                            if (original != null)
                            {
                                List<IPageContentElement> tmp = new List<IPageContentElement>();
                                // For the after case the accepted piece is appended to the end of
                                // the list.
                                elements.Add(original.StructureElement.ModelElement as IPageContentElement);
                                break;
                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "CheckSplitableTextRuns", "Finish");
        }

        /// <summary>
        /// Gets the splitable text run before.
        /// </summary>
        /// <param name="boundingBox">The bounding box.</param>
        /// <param name="nextTextRun">The next text run.</param>
        /// <returns></returns>
        public bool GetSplitableTextRunBefore(ASFixedRect boundingBox, ref TextRunViewModel nextTextRun)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetSplitableTextRunBefore", "Begin");

            List<IStructureViewModel> twoParts = new List<IStructureViewModel>();
            bool result = false;

            // Runs that are not splittable return false and leave nextTextRun unchanged.
            if ((nextTextRun.StructureElement.ModelElement as ITextRun).IsSplittable())
            {
                // A run of a single character is not split, so twoParts stays empty and the result
                // is false.
                if (nextTextRun.LogicalText.Length > 1)
                {
                    // Splits at position 1 and tests the last part, the text left after the first
                    // character.
                    twoParts = nextTextRun.SplitTextRun(1, true);
                }

                if (twoParts != null && twoParts.Count > 0)
                {
                    result = ValidationUtilities.GetBoundingBoxesIntersectionRatio(boundingBox, (twoParts.LastOrDefault().StructureElement as TextRunElement).BoundingBox) >= 80;
                    // nextTextRun becomes the last part even when the test fails, so the caller's
                    // next pass continues from it.
                    nextTextRun = twoParts.LastOrDefault() as TextRunViewModel;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetSplitableTextRunBefore", "Finish");

            return result;
        }

        /// <summary>
        /// Gets the splitable text run after.
        /// </summary>
        /// <param name="boundingBox">The bounding box.</param>
        /// <param name="nextTextRun">The next text run.</param>
        /// <returns></returns>
        public bool GetSplitableTextRunAfter(ASFixedRect boundingBox, ref TextRunViewModel nextTextRun)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetSplitableTextRunAfter", "Begin");

            List<IStructureViewModel> twoParts = new List<IStructureViewModel>();
            bool result = false;

            if ((nextTextRun.StructureElement.ModelElement as ITextRun).IsSplittable())
            {
                if (nextTextRun.LogicalText.Length > 1)
                {
                    // Splits at length minus one, position 4 for a five-character run, and tests
                    // the first part.
                    twoParts = nextTextRun.SplitTextRun(nextTextRun.LogicalText.Length - 1, true);
                }

                if (twoParts != null && twoParts.Count > 0)
                {
                    result = ValidationUtilities.GetBoundingBoxesIntersectionRatio(boundingBox, (twoParts.FirstOrDefault().StructureElement as TextRunElement).BoundingBox) >= 80;
                    // nextTextRun becomes the first part whatever the result.
                    nextTextRun = twoParts.FirstOrDefault() as TextRunViewModel;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetSplitableTextRunAfter", "Finish");

            return result;
        }

        /// <summary>
        /// Tags the annotation.
        /// </summary>
        /// <param name="tagAnnotsList">The tag annots list.</param>
        protected void TagAnnotation(List<TagAnnotations> tagAnnotsList)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "TagAnnotation", "Begin");

            try
            {
                List<IStructureViewModel> affectedElements = new List<IStructureViewModel>();
                // Each entry covers annotations of one page; null entries and entries without
                // basic elements are skipped.
                foreach (var annots in tagAnnotsList)
                {
                    if (annots != null && annots.BasicElements.Count > 0)
                    {
                        // Undo
                        using (UndoBatch batch = new UndoBatch(tagRoot as ISupportsUndo, Operations.TagAnnotations))
                        {
                            // Only tagged text runs on that page are candidates for anchoring the
                            // annotations.
                            List<BasicElement> basics = GetBasicElementsOfStructureElement(TreeRoot, annots.PageNumber).Where(bb => bb is TextRunElement).ToList(); // Select the target page
                            if (basics != null && basics.Count > 0)
                            {
                                IStructureViewModel revisedParent = null;
                                IStructureViewModel selectedElement = null;
                                List<BasicElement> txt = new List<BasicElement>();
                                DropPosition position = DropPosition.InsertAfter;
                                // Lines are built with false, so whitespace-only runs may start a
                                // line.
                                var notSamePageLines = ElementsHasSameLine(basics, false);

                                var grouped = new Dictionary<Tuple<decimal, decimal, decimal, decimal>, List<BasicElement>>();
                                foreach (var group in notSamePageLines)
                                {
                                    // Each line is re-keyed by its top and bottom plus the
                                    // smallest left and largest right of its elements; for
                                    // elements with lefts 100 to 160 and rights 140 to 220 the key
                                    // holds 100 and 220.
                                    int left = group.Value.Min(bb => bb.LocationInformation.Left);
                                    int right = group.Value.Max(bb => bb.LocationInformation.Right);

                                    // Elements of each line are ordered left to right; lines with
                                    // the same top, bottom, left and right share one key and the
                                    // later one replaces the earlier.
                                    grouped[new Tuple<decimal, decimal, decimal, decimal>(group.Key.Item2, group.Key.Item3, left, right)] = group.Value.OrderBy(bb => bb.LocationInformation.Left).ToList() as List<BasicElement>;
                                }

                                if (grouped.Count > 0)
                                {
                                    List<IStructureViewModel> outputResult = new List<IStructureViewModel>();
                                    List<IStructureViewModel> newViews = new List<IStructureViewModel>();
                                    // Each annotation gets an anchor element and a drop position.
                                    foreach (BasicElement annot in annots.BasicElements)
                                    {
                                        selectedElement = null;
                                        txt.Clear();
                                        // Tagged content on the page that overlaps the annotation
                                        // by at least 40 percent.
                                        List<IPageContentElement> elements = ValidationUtilities.GetElementsWithinBoundingBox(annot.ModelElement.GetModel().GetDoc().GetTags(), annot.PageNumber, annot.BoundingBox, 40);

                                        #region Special Cases

                                        #region Annotation bounding box
                                        // Links first extend their element list to the right along
                                        // their line.
                                        if (annot is LinkAnnotationElement)
                                        {
                                            this.AnnotationBoundingBox((LinkAnnotationElement)annot, elements);
                                        }
                                        #endregion

                                        #region Opt. character is includes by more than 80% in annotatuion
                                        // When the first overlapping element is a text run view, a
                                        // partly covered run before it may be split and its piece
                                        // put first.
                                        TextRunViewModel firsknown = (elements.FirstOrDefault()?.GetObject()) as TextRunViewModel;
                                        if (firsknown != null)
                                        {
                                            this.CheckSplitableTextRuns(firsknown, ref elements, annot.BoundingBox, true);
                                            // The first element with a tree view becomes the
                                            // anchor, and the annotation goes before it.
                                            selectedElement = elements.FirstOrDefault(ele => ele.GetObject() is IStructureViewModel)?.GetObject() as IStructureViewModel;
                                        }
                                        #endregion

                                        #endregion

                                        if (selectedElement != null)
                                        {
                                            position = DropPosition.InsertBefore;
                                        }
                                        else
                                        {
                                            // Without overlapping tagged text, the line is found
                                            // from the annotation's vertical midpoint.
                                            int mid = annot.LocationInformation.ToASFixedRect().MidPointY;

                                            // A line matches when the midpoint lies within its top
                                            // and bottom widened by 65536 each way; for top 700000
                                            // and bottom 600000, midpoints 650000 and 710000 both
                                            // match.
                                            var temp = grouped.Where(bb => bb.Key.Item1 + 65536 > mid && mid > bb.Key.Item2 - 65536).ToList();

                                            // ToList never returns null, so only the empty check
                                            // matters: no line holds the midpoint.
                                            if (temp == null || temp.Count == 0)
                                            {
                                                // Lines whose top is below the midpoint, ordered by
                                                // top, so the last has the greatest such top.
                                                temp = grouped.OrderBy(bb => bb.Key.Item1).Where(bb => bb.Key.Item1 < mid).ToList();
                                                if (temp == null || temp.Count == 0)
                                                {
                                                    // With no such line, the first element of the line
                                                    // with the smallest top is the anchor and the
                                                    // annotation goes before it.
                                                    selectedElement = grouped.OrderBy(bb => bb.Key.Item1).FirstOrDefault().Value.FirstOrDefault().ViewModel as IStructureViewModel;
                                                    position = DropPosition.InsertBefore;
                                                }
                                                else
                                                {
                                                    // In the chosen line, the last element starting at
                                                    // or left of the annotation becomes the anchor with
                                                    // InsertAfter; if none, the line's first element
                                                    // with InsertBefore.
                                                    BasicElement tempBasic = temp.LastOrDefault().Value.LastOrDefault(bb => bb.LocationInformation.Left <= annot.LocationInformation.Left);
                                                    if (tempBasic == null)
                                                    {
                                                        selectedElement = temp.LastOrDefault().Value.FirstOrDefault().ViewModel as IStructureViewModel;
                                                        position = DropPosition.InsertBefore;
                                                    }
                                                    else
                                                    {
                                                        selectedElement = tempBasic.ViewModel as IStructureViewModel;
                                                        position = DropPosition.InsertAfter;
                                                    }
                                                }

                                                if (annot is LinkAnnotationElement)
                                                {
                                                    // For links the anchor climbs to the ancestor two
                                                    // levels below the top: for a run inside P inside Q
                                                    // under the root, it stops at P.
                                                    for (IStructureViewModel ancestor = selectedElement; ancestor != null && ancestor.Parent != null && ancestor.Parent.Parent != null; ancestor = ancestor.Parent)
                                                    {
                                                        selectedElement = ancestor;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // In the matching line, elements starting left of
                                                // the annotation are gathered; the last of them is
                                                // the anchor and the annotation goes after it.
                                                txt.AddRange(temp.LastOrDefault().Value.Where(bb => bb.LocationInformation.Left < annot.LocationInformation.Left));
                                                BasicElement tempBasic = txt.LastOrDefault();
                                                if (tempBasic != null)
                                                {
                                                    selectedElement = tempBasic.ViewModel as IStructureViewModel;
                                                    position = DropPosition.InsertAfter;
                                                    // For widgets that are not text fields, txt is
                                                    // replaced by the elements to the right, which are
                                                    // selected later for the Form tag.
                                                    if (annot is WidgetAnnotationElement && (annot as WidgetAnnotationElement).FieldType != "Text Field")
                                                    {
                                                        txt.Clear();
                                                        txt.AddRange(temp.LastOrDefault().Value.Where(bb => bb.LocationInformation.Left > annot.LocationInformation.Left));
                                                    }
                                                }
                                                else
                                                {
                                                    // With nothing to the left, the whole line is
                                                    // gathered and the annotation goes before its first
                                                    // element.
                                                    txt.AddRange(temp.LastOrDefault().Value);
                                                    selectedElement = txt.FirstOrDefault().ViewModel as IStructureViewModel;
                                                    position = DropPosition.InsertBefore;
                                                }
                                            }
                                        }

                                        // An annotation is placed only when the anchor has both a
                                        // parent and a grandparent.
                                        if (selectedElement != null && selectedElement.Parent != null && selectedElement.Parent.Parent != null)
                                        {
                                            // A text run anchor places the annotation under the
                                            // run's grandparent; other anchors under their parent.
                                            revisedParent = selectedElement.StructureElement.ModelElement is ITextRun ? (selectedElement.Parent).Parent : selectedElement.Parent;
                                            IStructureViewModel newTag = null;
                                            if (annot.ViewModel is IUntaggedViewModel)
                                            {
                                                (annot.ViewModel as IUntaggedViewModel).DetachAndClear();
                                                // An untagged annotation is detached from the
                                                // untagged panel and wrapped in a new basic element
                                                // view under revisedParent; an already tagged basic
                                                // element view is moved as it is.
                                                newTag = TagsRootViewModel.CreateViewModel(BasicElement.CreateBasicElement(annot.ModelElement, revisedParent.StructureElement as PDFElement), revisedParent);
                                            }
                                            else if (annot.ViewModel is BasicElementViewModel)
                                            {
                                                newTag = annot.ViewModel as BasicElementViewModel;
                                            }

                                            // The annotation is dropped next to the anchor with
                                            // the chosen position.
                                            selectedElement.Drop(new List<IDragSource>() { newTag }, position, false);
                                            if (!outputResult.Contains(revisedParent))
                                            {
                                                outputResult.Add(revisedParent);
                                            }
                                            newViews.Add(newTag);

                                            // Both selections are cleared so the create operation
                                            // below wraps only the items selected next.
                                            this.tagRoot.MultipleSelectionService.Clear();
                                            DocumentFactory.GetDocument().UntaggedRoot.ViewModel.MultipleSelectionService.Clear();
                                            // A create-as-parent operation is built with an
                                            // element type as parameter, which HandleOperation
                                            // turns into its name for GetElementType.
                                            Operation operation = new Operation(Operations.CreateTagAsParent);
                                            if (annot is LinkAnnotationElement)
                                            {
                                                operation.CommandParameter = ElementType.Link;
                                                newTag.IsSelected = true;
                                            }
                                            else if (annot is WidgetAnnotationElement)
                                            {
                                                operation.CommandParameter = ElementType.Form;

                                                // Text fields select the annotation and, when placed
                                                // after the anchor, the elements gathered to its
                                                // left.
                                                if ((annot as WidgetAnnotationElement).FieldType == "Text Field")
                                                {
                                                    if (position == DropPosition.InsertAfter)
                                                    {
                                                        // Select all elements after
                                                        txt.ForEach(v => (v.ViewModel as IStructureViewModel).IsSelected = true);
                                                    }

                                                    newTag.IsSelected = true;
                                                }
                                                else
                                                {
                                                    // Other widgets select the annotation and the text
                                                    // to its right until two blank captions in a row
                                                    // follow some text: captions empty, Yes, blank,
                                                    // blank, No select the first four and stop.
                                                    int selcetCount = 0;
                                                    bool selectedText = false;
                                                    newTag.IsSelected = true;
                                                    foreach (BasicElement element in txt)
                                                    {
                                                        IStructureViewModel see = element.ViewModel as IStructureViewModel;
                                                        if (see != null)
                                                        {
                                                            see.IsSelected = true;
                                                            if (selectedText == false && string.IsNullOrWhiteSpace(see.Caption) == false)
                                                            {
                                                                selectedText = true;
                                                            }

                                                            if (selectedText == true && string.IsNullOrWhiteSpace(see.Caption) == true)
                                                            {
                                                                selcetCount++;
                                                            }
                                                            else
                                                            {
                                                                selcetCount = 0;
                                                            }

                                                            if (selcetCount > 1)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                operation.CommandParameter = ElementType.Annot;
                                                newTag.IsSelected = true;
                                            }

                                            // The wrap is skipped when the annotation's parent
                                            // already has the wanted element type.
                                            if (newTag.Parent.StructureElement.ModelElement.GetElementType() != (ElementType)operation.CommandParameter)
                                            {
                                                this.HandleOperation(operation);
                                            }

                                            if (annot is LinkAnnotationElement)
                                            {
                                                // For links, the overlapping text runs, minus leader
                                                // runs, are moved into the annotation's view in
                                                // position order.
                                                this.HandleAnnotationContaint(annot.ViewModel as IStructureViewModel, elements);
                                            }

                                            // When the new parent is role-mapped to Div, LevelUp
                                            // is called on the annotation's view.
                                            if ((revisedParent as StructureElementViewModel).RoleMappedToType == ElementType.Div.ToString())
                                            {
                                                (annot.ViewModel as StructureElementAbstractViewModel).LevelUp();
                                            }

                                            // Selected nodes have their expanded state set with
                                            // false after each annotation.
                                            this.tagRoot.MultipleSelectionService.ExpandedSelectedNodes(false);
                                        }
                                    }

                                    // Each distinct parent of the new annotation views is recorded
                                    // as affected.
                                    affectedElements.AddRange(newViews.GroupBy(p => p.Parent).Select(p => p.Key).ToList());
                                }
                            }
                            else
                            {
                                // A page with no tagged text runs: the annotations go under the
                                // top-level tag holding the first element on a later page, or
                                // under the root when there is none.
                                IStructureViewModel view = tagRoot;
                                List<BasicElement> lessThanXaxis = GetBasicElementsOfStructureElement(TreeRoot).Where(b => (b.PageNumber > annots.PageNumber)).OrderBy(b => b.PageNumber).ToList(); // Select the target page
                                if (lessThanXaxis.Count() > 0)
                                {
                                    // Climbs until the parent is the root, so view ends as a
                                    // direct child of the root.
                                    IStructureViewModel ancestor = lessThanXaxis.FirstOrDefault().ViewModel as IStructureViewModel;
                                    while (ancestor != tagRoot)
                                    {
                                        view = ancestor;
                                        ancestor = ancestor.Parent;
                                    }
                                }

                                HandelCreationOfLinkOrForm(view, annots.BasicElements.ToList());
                                // Under a top-level tag, the new annotation tags are selected and
                                // raised one level when the level-up command can run.
                                if (view != tagRoot)
                                {
                                    view.MultipleSelectionService.Clear();
                                    view.MultipleSelectionService.SelectedItems.AddRange(annots.BasicElements.Select(s => (s.ViewModel as IStructureViewModel).Parent).ToList());
                                    
                                    if (StructureElementAbstractViewModel.LevelUpCommand.CanExecute())
                                    {
                                        StructureElementAbstractViewModel.LevelUpCommand.Execute();
                                    }
                                }

                                annots.BasicElements.ForEach(bb => affectedElements.Add((bb.ViewModel as IStructureViewModel).Parent));
                            }
                        }
                    }
                }

                // Affected parents become the new tree selection and are announced as one batch;
                // the selection-changed refresh afterwards runs even when nothing was affected.
                if (affectedElements.Count > 0)
                {
                    tagRoot.MultipleSelectionService.Clear();
                    affectedElements.ForEach(e =>
                    {
                        e.IsUserSelected = false; // Select(true) when IsUserSelected is true would throw an exception
                        e.IsSelected = true;
                    });

                    DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(affectedElements);
                }

                (tagRoot as ITreeModel).RaiseSelectionChanged(false, true, true);
            }
            catch (Exception error)
            {
                // Errors are logged and not rethrown, so annotations handled before the failure
                // stay tagged.
                LogManager.WriteMessage(error, true);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "TagAnnotation", "Finish");
        }

       
        /// <summary>
        /// Handles the annotation containt.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="elements">The elements.</param>
        private void HandleAnnotationContaint(IStructureViewModel view, List<IPageContentElement> elements)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandleAnnotationContaint", "Begin");

            // Matches two or more repeats of an ellipsis, dot, dash or underscore, each with
            // optional surrounding whitespace.
            string pattern = @"(\s*[…]\s*|\s*[.]\s*|\s*[-]\s*|\s*[_]\s*){2,}";
            Regex rgx = new Regex(pattern);

            List<TextRunElement> elementsInsideAnnot = new List<TextRunElement>();
            string text = string.Empty;

            elements.ForEach(e =>
            {
                object tvm = e.GetObject();
                TextRunElement temp;
                // Objects that are not tree views are cast to IUntaggedViewModel, and any other
                // type throws.
                if (tvm is IStructureViewModel)
                {
                    temp = ((IStructureViewModel)tvm).StructureElement as TextRunElement;
                }
                else
                {
                    temp = ((IUntaggedViewModel)tvm).PDFElement as TextRunElement;
                }

                if (temp != null)
                {
                    Match match = rgx.Match(temp.Text);
                    // A run whose first match is at least as long as its trimmed text is leader
                    // text and skipped: ..... is skipped, while Intro.....3 has a five-character
                    // match against eleven characters and is kept.
                    if (match.Success && match.Length >= temp.Text.Trim().Length)
                    {
                        return;
                    }

                    elementsInsideAnnot.Add(temp);
                    text += temp.Text;
                }
            });

            // The kept runs are sorted with PositionComparer before the drop.
            elementsInsideAnnot.Sort(new PositionComparer());
            // Runs whose view is not a drag source become null entries in the drop list.
            view.Drop(new List<IDragSource>(elementsInsideAnnot.Select(e => e.ViewModel as IDragSource)), DropPosition.Add, false);

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "HandleAnnotationContaint", "Finish");
        }

        #endregion

        #region IFocused Members

        /// <summary>
        /// Gets or sets a value indicating whether this instance is focused.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is focused; otherwise, <c>false</c>.
        /// </value>
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }

            set
            {
                // The change is raised on every set, including when the value is the same.
                _isFocused = value;
                this.RaisePropertyChanged(() => this.IsFocused);
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Gets the basic elements of structure element.
        /// </summary>
        /// <param name="structure">The structure.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <returns></returns>
        public static List<BasicElement> GetBasicElementsOfStructureElement(IStructureViewModel structure, int pageNumber = -1)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetBasicElementsOfStructureElement", "Begin");

            List<BasicElement> result = new List<BasicElement>();
            if (structure != null)
            {
                // Recurses to the leaves; inner nodes contribute only through their children, and
                // a leaf without a basic element adds nothing.
                if (structure.Children != null && structure.Children.Count > 0)
                {
                    // Iterates a copy of the children.
                    foreach (IStructureViewModel child in structure.Children.ToList())
                    {
                        result.AddRange(GetBasicElementsOfStructureElement(child, pageNumber));
                    }
                }
                else
                {
                    BasicElement basic = structure.StructureElement as BasicElement;
                    if (basic != null)
                    {
                        // A page number of -1 collects leaves from every page; any other value
                        // only from that page.
                        if (basic.PageNumber == pageNumber || pageNumber == -1)
                        {
                            result.Add(basic);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "GetBasicElementsOfStructureElement", "Finish");

            return result;
        }

        /// <summary>
        /// Elementses the has same bottom.
        /// </summary>
        /// <param name="basics">The basics.</param>
        /// <returns></returns>
        public static Dictionary<Tuple<int, decimal>, List<BasicElement>> ElementsHasSameBottom(List<BasicElement> basics)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ElementsHasSameBottom", "Begin");

            // Groups by page in ascending order, then sorts each page by bottom ascending.
            IOrderedEnumerable<IGrouping<int, BasicElement>> samePage = basics.GroupBy(bb => bb.PageNumber).OrderBy(bb => bb.Key);
            Dictionary<Tuple<int, decimal>, List<BasicElement>> result = new Dictionary<Tuple<int, decimal>, List<BasicElement>>();
            foreach (var pageItem in samePage)
            {
                basics = pageItem.OrderBy(bb => bb.LocationInformation.Bottom).ToList() as List<BasicElement>;

                foreach (BasicElement element in basics)
                {
                    // Elements share a key only when page and bottom match exactly.
                    Tuple<int, decimal> tuple = new Tuple<int, decimal>(pageItem.Key, element.LocationInformation.Bottom);
                    if (result.Keys.Contains(tuple))
                    {
                        result[tuple].Add(element);
                    }
                    else
                    {
                        var blankSpace = element as TextRunElement;
                        // Whitespace-only text runs never start a group but join one with the same
                        // bottom; one that comes before any visible element with its bottom is
                        // left out.
                        if (blankSpace == null || !string.IsNullOrWhiteSpace(blankSpace.Text))
                        {
                            result[tuple] = new List<BasicElement>() { element };
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ElementsHasSameBottom", "Finish");

            return result;
        }

        /// <summary>
        /// Elementses the has same line.
        /// </summary>
        /// <param name="basics">The basics.</param>
        /// <returns></returns>
        public static Dictionary<Tuple<int, int, int>, List<BasicElement>> ElementsHasSameLine(List<BasicElement> basics, bool notincludeSpace = true)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ElementsHasSameLine", "Begin");

            IOrderedEnumerable<IGrouping<int, BasicElement>> samePage = basics.GroupBy(bb => bb.PageNumber).OrderBy(bb => bb.Key);
            Dictionary<Tuple<int, int, int>, List<BasicElement>> result = new Dictionary<Tuple<int, int, int>, List<BasicElement>>();
            foreach (var pageItem in samePage)
            {
                foreach (BasicElement basic in pageItem)
                {
                    // The element's vertical midpoint is compared with each line already found.
                    int mid = basic.LocationInformation.ToASFixedRect().MidPointY;

                    // A line matches when it is on the same page, its top is at least mid minus
                    // 65536 and its bottom is below mid plus 65536; for a line keyed top 700000
                    // and bottom 600000, a midpoint of 650000 joins it. The first matching key
                    // found wins.
                    Tuple<int, int, int> tuple = result.Keys.Where(k => k.Item1 == basic.PageNumber && k.Item2 >= mid - 65536 && mid + 65536 > k.Item3).FirstOrDefault();

                    if (tuple != null)
                    {
                        result[tuple].Add(basic);
                    }
                    else
                    {
                        TextRunElement blankSpace = basic as TextRunElement;
                        // With notincludeSpace true, whitespace-only runs cannot start a line;
                        // false lets them.
                        if (!notincludeSpace || blankSpace == null || !string.IsNullOrWhiteSpace(blankSpace.Text))
                        {
                            // A new line is keyed by this element's own top and bottom, which stay
                            // fixed as more elements join it.
                            tuple = new Tuple<int, int, int>(pageItem.Key, basic.LocationInformation.Top, basic.LocationInformation.Bottom);
                            result[tuple] = new List<BasicElement>() { basic };
                        }
                    }
                }
            }

            // Every line is then sorted with PositionComparer, replacing its list with the sorted
            // copy.
            foreach (var key in result.Keys.ToList())
            {
                List<BasicElement> txt = result[key].ToList();
                txt.Sort(new PositionComparer());
                result[key] = txt;
            }

            ActionLogger.GetInstance.Log("Structure", "StructureViewModel", "ElementsHasSameLine", "Finish");

            return result;
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Finalizes an instance of the <see cref="StructureViewModel" /> class.
        /// </summary>
        ~StructureViewModel()
        {
            // The finalizer detaches from the root and its selection service, then drops its
            // references.
            if (tagRoot != null && tagRoot.MultipleSelectionService != null)
            {
                tagRoot.MultipleSelectionService.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
                ((StructureElementAbstractViewModel)tagRoot).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnStructureViewModelPropertyChanged);
            }

            AutoGenerated.AutoText = null;

            ConfirmationRequest = null;
            InsertCellsActionRequest = null;
            SelectedUntaggedViewModels = null;
            tagRoot = null;
        }
        #endregion
    }

}
