/*
 * Keeps the document's list of named destinations in step with the underlying PDF model, and
 * drives the create, rename, delete and go-to commands over that list. A new entry first exists
 * only in the observable collection, as a placeholder marked new. Once it has a valid, unique
 * name, it is replaced by a committed element. Only committed elements are inserted into or
 * removed from the model; the collection-changed handler does this and also records each change
 * for undo, with the document as the undo root. Selection changes end edit mode on the entry being
 * left, publish the new selection to the property region and refresh which commands are enabled.
 * Deleting a destination that links or bookmarks still point to asks the user first, then deletes
 * those links and clears those bookmark targets.
 */
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using MsgBoxCheck;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// Exported through MEF with a non-shared policy, so each import gets its own instance, and
    /// each instance hooks its own handlers onto the document's shared destination collection.
    /// </summary>
    [Export(typeof(NamedDestinationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NamedDestinationViewModel : NotificationObject, INamedDestinationViewModel, ISupportsUndo, IFocused

    {
        #region Private Members

        /// <summary>
        /// Backing store for Element; only the protected setter writes it, and the finalizer clears
        /// it.
        /// </summary>
        private NamedDestinationElement _element;
        private bool _isFocused = false;
        /// <summary>
        /// The single selected entry; its setter ends edit mode on the previous entry and notifies
        /// the property region.
        /// </summary>
        private Infrastructure.NamedDestinationElement _selectedItem;
        /// <summary>
        /// The multi-selection handed in by the view and used by delete; it may be null, and the
        /// delete command checks for that before using it.
        /// </summary>
        private List<NamedDestinationElement> _selectedItems;

        /// <summary>
        /// Usage flags for a destination, built by CheckIfDestinationUsed and tested with HasFlag
        /// during delete. Each member is its own bit, so Link and Bookmark combine into 6, while
        /// None (1) is returned alone when nothing refers to the destination.
        /// </summary>
        [Flags]
        private enum DestinationUsed
        {
            None = 1,
            Link = 2,
            Bookmark = 4,
        }

        #endregion

        #region Constructor, Events and Initialization

        /// <summary>
        /// Runs when MEF creates the part. It fails at once when the shared event aggregator is
        /// missing, because the subscription below and every property-region publish go through it.
        /// </summary>
        [ImportingConstructor]
        public NamedDestinationViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.NamedDestinationViewModelConstructorMethodName, Resources.Constants.BeginLog);
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            PDFDocument pdfDocument = DocumentFactory.GetDocument();
            // Without an open document, GetNamedDestinations stays null and no handlers are
            // attached.
            if (pdfDocument != null)
            {
                GetNamedDestinations = pdfDocument.NamedDestination;
                // Each element's handler is removed before being added, so this instance is
                // attached to that element once even if it was already hooked; the loop walks a
                // copy made by ToList.
                foreach (Infrastructure.NamedDestinationElement namedDestinationElement in GetNamedDestinations.ToList())
                {
                    namedDestinationElement.PropertyChanged -= OnPropertyChanged;
                    namedDestinationElement.PropertyChanged += OnPropertyChanged;
                }
                GetNamedDestinations.CollectionChanged -= OnNamedDestinationsChanged;
                GetNamedDestinations.CollectionChanged += OnNamedDestinationsChanged;
            }
            // Subscribe to Name Destination region FocusOnControlEvent
            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);

            // A command's enabled state is re-evaluated only when RaiseCanExecuteChanged is
            // called, which the selection setters, the property handler, validation and delete
            // each do after changing state.
            CreateNamedDestinationCommand = new DelegateCommand(CreateNamedDestination, CanAddNamedDestination);
            DeleteNamedDestinationCommand = new DelegateCommand(DeleteNamedDestination, CanDeleteNamedDestination);
            RenameNamedDestinationCommand = new DelegateCommand(RenameNamedDestination, CanRenameNamedDestination);
            GotoNamedDestinationCommand = new DelegateCommand(GotoNamedDestination, CanGotoNamedDestination);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.NamedDestinationViewModelConstructorMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Reacts to changes on individual destination elements. When an ErrorMessage change
        /// carries the empty-name or uniqueness message and the selection is a new entry, the
        /// selection is put back in edit mode. The uniqueness case also marks the selection as the
        /// duplicate, which disables Create until the mark is cleared. The warning box appears only
        /// when the element reporting the error is the current selection. A Name change clears the
        /// duplicate mark and, if the selection is still a new placeholder, swaps it for a fresh
        /// element carrying the typed name.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnPropertyChangedMethodName, Resources.Constants.BeginLog);
            if (e.PropertyName == "ErrorMessage")
            {
                if (((Infrastructure.PDFElement)sender).ErrorMessage == SataLiteResources.Messages.EmptyDestinationError && SelectedItem != null && SelectedItem.IsNew)
                {
                    Infrastructure.NamedDestinationElement selectedItem = SelectedItem;
                    selectedItem.IsEditingMode = true;
                    SelectedItem = selectedItem;
                }
                else if (((Infrastructure.PDFElement)sender).ErrorMessage == SataLiteResources.Messages.NamedDestinationUnique && SelectedItem != null && SelectedItem.IsNew)
                {
                    Infrastructure.NamedDestinationElement selectedItem = SelectedItem;
                    selectedItem.IsEditingMode = true;
                    SelectedItem = selectedItem;
                    DuplicatedDestination = selectedItem;
                }

                if ((Infrastructure.PDFElement)sender == SelectedItem)
                {
                    MessageBox.Show(((Infrastructure.PDFElement)sender).ErrorMessage, SataLiteResources.Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                CreateNamedDestinationCommand.RaiseCanExecuteChanged();
            }

            if (e.PropertyName == "Name")
            {
                DuplicatedDestination = null;
                if (SelectedItem.IsNew)
                {
                    // Removing the placeholder and adding its replacement sit in one undo batch,
                    // so they undo as a single step.
                    using (var batch = new UndoBatch(this, "Add NamedDestination", false))
                    {
                        // The collection handler is detached while the placeholder is removed, so
                        // this removal neither touches the model nor is recorded for undo. The
                        // placeholder's own property handler is removed so the discarded element
                        // no longer calls back here.
                        GetNamedDestinations.CollectionChanged -= OnNamedDestinationsChanged;
                        if (GetNamedDestinations.Contains(SelectedItem))
                        {
                            SelectedItem.PropertyChanged -= OnPropertyChanged;
                            GetNamedDestinations.Remove(SelectedItem);
                        }
                        GetNamedDestinations.CollectionChanged += OnNamedDestinationsChanged;
                        // The replacement takes its name from the element that raised the event,
                        // starts on page 1 with a FitV fit, and is added with the collection
                        // handler attached. OnNamedDestinationsChanged then puts it into the model
                        // if it is not marked new. Example: a placeholder renamed "Intro" becomes
                        // a new element named "Intro" on page 1.
                        NamedDestinationElement selectedDestination = new NamedDestinationElement();
                        selectedDestination.Name = ((Infrastructure.NamedDestinationElement)sender).Name;
                        selectedDestination.Page = 1; /*When new destination is created, set default page number as 1 eventhough multiple destination exists in same page*/
                        selectedDestination.FitType = Validation.FitType.FitV.ToString();
                        selectedDestination.PropertyChanged += OnPropertyChanged;
                        GetNamedDestinations.Add(selectedDestination);
                        SelectedItem = selectedDestination;
                        // Publishes the property region's name on the string event once the
                        // replacement is selected.
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().Publish(Infrastructure.Constants.PropertyRegion.ToString());
                    }
                }
                CreateNamedDestinationCommand.RaiseCanExecuteChanged();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnPropertyChangedMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Handles the FocusOnControlInFindAndSearch event; only the name "DestinationsRegion"
        /// moves focus to the view's text control, and any other region name is ignored.
        /// </summary>
        public void FocusOnTextControl(string regionName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.FocusOnTextControlMethodName, Resources.Constants.BeginLog);
            //Focus on Name Destination TextBox when Name Destination region is pressed
            if (regionName == "DestinationsRegion")
            {
                NamedDestinationView.GetInstance.FocusOnControl();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.FocusOnTextControlMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Copies collection edits into the model and records them for undo. handleModelChanges
        /// starts true, and on Add it takes the value of !IsNew for each added item in turn, so
        /// after the loop it reflects the last item. Adding a new placeholder therefore changes
        /// nothing in the model and records nothing. On Remove it stays true, so committed elements
        /// are taken out of the model when they are present. Other actions skip the switch and are
        /// only recorded.
        /// </summary>
        private void OnNamedDestinationsChanged(Object obj, NotifyCollectionChangedEventArgs args)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnNamedDestinationsChangedMethodName, Resources.Constants.BeginLog);
            var handleModelChanges = true;
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Infrastructure.NamedDestinationElement namedDestinationElement in args.NewItems)
                    {
                        handleModelChanges = !namedDestinationElement.IsNew;
                        // The index check keeps a model element that is already a child from being
                        // added twice. It goes to the same place as in this collection, so undoing a
                        // delete puts it back where it was.
                        if (handleModelChanges && DocumentFactory.GetDocument().ModelDocument.GetNamedDestinations().GetChildElementIndex(namedDestinationElement.ModelElement) == -1)
                        {
                            DocumentFactory.GetDocument().ModelDocument.GetNamedDestinations().InsertChildElementAt(args.NewStartingIndex, namedDestinationElement.ModelElement);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (Infrastructure.NamedDestinationElement namedDestinationElement in args.OldItems)
                    {
                        // Removal is skipped when the model element is no longer a child, so
                        // removing an element twice does not reach RemoveChildElement again.
                        if (handleModelChanges && DocumentFactory.GetDocument().ModelDocument.GetNamedDestinations().GetChildElementIndex(namedDestinationElement.ModelElement) > -1)
                        {
                            DocumentFactory.GetDocument().ModelDocument.GetNamedDestinations().RemoveChildElement(namedDestinationElement.ModelElement);
                        }
                    }
                    break;
            }
            if (handleModelChanges)
            {
                // Records the change with the undo framework under this instance and the
                // "NamedDestinations" name; the undo root is found through GetUndoRoot.
                DefaultChangeFactory.Current.OnCollectionChanged(this /* do not change this contract */, "NamedDestinations", obj, args);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnNamedDestinationsChangedMethodName, Resources.Constants.EndLog);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set when the selected new entry has a name that is already in use, and cleared on the
        /// next name change or validation; while it is set, Create stays disabled.
        /// </summary>
        public NamedDestinationElement DuplicatedDestination { get; set; }

        /// <summary>
        /// The document's own collection, watched by OnNamedDestinationsChanged so that edits reach
        /// the model.
        /// </summary>
        public ObservableCollection<NamedDestinationElement> GetNamedDestinations { get; private set; }

        /// <summary>
        /// The order in the setter matters. OnPropertyChanged("SelectedItem") runs before the field
        /// is replaced, so it ends edit mode on the entry being left, not on the new one. Then the
        /// new value is published to the property region, and Delete, Rename and Go-to re-check
        /// whether they are enabled. Assigning the instance already held does nothing.
        /// </summary>
        public Infrastructure.NamedDestinationElement SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    OnPropertyChanged("SelectedItem");
                    _selectedItem = value;
                    UserSelected();
                    RaisePropertyChanged(() => SelectedItem);
                    DeleteNamedDestinationCommand.RaiseCanExecuteChanged();
                    RenameNamedDestinationCommand.RaiseCanExecuteChanged();
                    GotoNamedDestinationCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// This setter has no equality check, so every assignment runs the full sequence. Edit mode
        /// is ended on items of the previous list, SelectedItem is published again, and only Delete
        /// is re-checked.
        /// </summary>
        public List<Infrastructure.NamedDestinationElement> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                OnPropertyChanged("SelectedItems");
                _selectedItems = value;
                UserSelected();
                RaisePropertyChanged(() => SelectedItems);
                DeleteNamedDestinationCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Ends edit mode on entries that already have a name: the current SelectedItem for
        /// "SelectedItem", or each item in SelectedItems for "SelectedItems". An entry whose name
        /// is null or empty stays in edit mode, so selection alone never takes an unnamed entry out
        /// of editing.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnPropertyChangedMethodName, Resources.Constants.BeginLog);
            if (name == "SelectedItem" && SelectedItem != null && SelectedItem.IsEditingMode
                && !(SelectedItem.Name == string.Empty) && SelectedItem.Name != null)
            {
                SelectedItem.IsEditingMode = false;
            }

            if (name == "SelectedItems" && SelectedItems != null)
            {
                foreach (var item in SelectedItems)
                {
                    if (item.IsEditingMode && !(item.Name == string.Empty) && item.Name != null)
                    {
                        item.IsEditingMode = false;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.OnPropertyChangedMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Publishes a one-element list holding SelectedItem on the event that feeds the property
        /// region; when nothing is selected, the list holds a single null.
        /// </summary>
        public void UserSelected()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.UserSelectedMethodName, Resources.Constants.BeginLog);
            List<PDFElement> selections = new List<PDFElement> { SelectedItem };
            //Binds the selected PDFDocument's PDFElement to Property region
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish(selections);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.UserSelectedMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Checks the selected entry's name and commits the entry when the name is valid. An empty
        /// name selects the first unnamed entry in the collection, puts it in edit mode and shows a
        /// warning. A non-empty name is counted across the collection, including the selected entry
        /// itself. With "A" and "B" present and the new entry typed as "A", the count is 2, so the
        /// entry stays in edit mode, is marked as the duplicate and a warning shows. With "C"
        /// typed, the count is 1, and a selected placeholder is replaced by a committed element.
        /// </summary>
        public void ValidateNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.ValidateNamedDestinationMethodName, Resources.Constants.BeginLog);
            if (SelectedItem != null)
            {
                var name = SelectedItem.Name;
                // Cleared before the checks, so an earlier duplicate mark does not remain after
                // the name changes to one that is unique or empty.
                DuplicatedDestination = null;
                if (string.IsNullOrEmpty(name))
                {
                    NamedDestinationElement newName = GetNamedDestinations.Where(destination => string.IsNullOrEmpty(destination.Name)).FirstOrDefault();
                    if (newName != null)
                    {
                        newName.IsEditingMode = true;
                        SelectedItem = newName;
                        MessageBox.Show(SataLiteResources.Messages.EmptyDestinationError, SataLiteResources.Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                if (!string.IsNullOrEmpty(name))
                {
                    var nameCount = GetNamedDestinations.Where(destination => destination.Name == name).Count();
                    if (nameCount > 1)
                    {
                        Infrastructure.NamedDestinationElement selectedItem = SelectedItem;
                        selectedItem.IsEditingMode = true;
                        SelectedItem = selectedItem;
                        DuplicatedDestination = selectedItem;
                        MessageBox.Show(SataLiteResources.Messages.NamedDestinationUnique, SataLiteResources.Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (nameCount <= 1)
                    {
                        if (SelectedItem.IsNew)
                        {
                            using (var batch = new UndoBatch(this, "Add NamedDestination", false))
                            {
                                // The same swap as in the Name handler, except that the
                                // replacement is set to not new and out of edit mode before it is
                                // added. OnNamedDestinationsChanged therefore inserts it into the
                                // model and records the add inside this batch.
                                GetNamedDestinations.CollectionChanged -= OnNamedDestinationsChanged;
                                if (GetNamedDestinations.Contains(SelectedItem))
                                {
                                    SelectedItem.PropertyChanged -= OnPropertyChanged;
                                    GetNamedDestinations.Remove(SelectedItem);
                                }
                                GetNamedDestinations.CollectionChanged += OnNamedDestinationsChanged;
                                var dest = new NamedDestinationElement();
                                dest.Name = name;
                                dest.PropertyChanged += OnPropertyChanged;
                                dest.IsNew = false;
                                dest.Page = 1; /*When new destination is created, set default page number as 1 eventhough multiple destination exists in same page*/
                                dest.FitType = Validation.FitType.FitV.ToString();
                                dest.IsEditingMode = false;
                                GetNamedDestinations.Add(dest);

                                SelectedItem = dest;
                                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().Publish(Infrastructure.Constants.PropertyRegion.ToString());
                            }
                        }
                    }
                }
            }
            // Create depends on Emptydestination and DuplicatedDestination, and the steps above
            // can change both.
            CreateNamedDestinationCommand.RaiseCanExecuteChanged();
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.ValidateNamedDestinationMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Raises a notification only when the value actually changes.
        /// </summary>
        public bool IsFocused
        {
            get { return _isFocused; }
            set
            {
                if (value != _isFocused)
                {
                    _isFocused = value;
                    RaisePropertyChanged(() => IsFocused);
                }
            }
        }

        #endregion

        #region Commands
        #region Create Named Destination

        /// <summary>
        /// Read-only outside derived classes; apart from the finalizer clearing the field, nothing
        /// in this class writes it.
        /// </summary>
        public NamedDestinationElement Element
        {
            get { return _element; }
            protected set { _element = value; }
        }

        /// <summary>
        /// The first entry whose name is null or empty, found by a fresh linear scan each time it
        /// is read; a non-null result means some entry still lacks a name.
        /// </summary>
        public NamedDestinationElement Emptydestination
        {
            get
            {
                return GetNamedDestinations.Where(destination => string.IsNullOrEmpty(destination.Name)).FirstOrDefault();
            }
        }

        public DelegateCommand CreateNamedDestinationCommand { get; private set; }

        /// <summary>
        /// Create is allowed only when no entry lacks a name and no duplicate is marked, so an
        /// unfinished entry must be named, or its duplicate name changed, before another can be
        /// added.
        /// </summary>
        private bool CanAddNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanAddNamedDestinationMethodName, Resources.Constants.BeginLog);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanAddNamedDestinationMethodName, Resources.Constants.EndLog);
            return (Emptydestination == null && DuplicatedDestination == null);
        }

        /// <summary>
        /// Adds a placeholder marked new and in edit mode. Because it is new, the collection
        /// handler leaves the model untouched and records no undo step. The model only gets a
        /// destination when ValidateNamedDestination or the Name handler commits a replacement.
        /// Selecting the placeholder also publishes it to the property region.
        /// </summary>
        private void CreateNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CreateNamedDestinationMethodName, Resources.Constants.BeginLog);
            NamedDestinationElement selectedDestination = new NamedDestinationElement();
            selectedDestination.PropertyChanged += OnPropertyChanged;
            selectedDestination.IsNew = true;
            selectedDestination.IsEditingMode = true;
            GetNamedDestinations.Add(selectedDestination);
            SelectedItem = selectedDestination;
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().Publish(Infrastructure.Constants.PropertyRegion.ToString());
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CreateNamedDestinationMethodName, Resources.Constants.EndLog);
        }
        #endregion

        #region Delete Named Destination

        public DelegateCommand DeleteNamedDestinationCommand { get; private set; }

        /// <summary>
        /// Enabled whenever SelectedItem is set; the deletion itself walks SelectedItems.
        /// </summary>
        private bool CanDeleteNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanDeleteNamedDestinationMethodName, Resources.Constants.BeginLog);
            var canDelete = (SelectedItem != null);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanDeleteNamedDestinationMethodName, Resources.Constants.EndLog);
            return canDelete;
        }

        /// <summary>
        /// Deletes every selected entry inside one undo batch, so the whole deletion undoes as a
        /// single step. For each entry that is still referenced, the user is asked first, unless
        /// apply-for-all is already set. Answering No returns at once, and entries removed earlier
        /// in the loop stay removed. When the loop ends, the remembered neighbour is selected and
        /// Create is re-checked.
        /// </summary>
        private void DeleteNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.DeleteNamedDestinationMethodName, Resources.Constants.BeginLog);
            Infrastructure.NamedDestinationElement createNamedDestination = null;
            using (var batch = new UndoBatch(this, "Delete NamedDestination", false))
            {
                if (SelectedItems != null && SelectedItems.Count > 0)
                {
                    // The item just after the selected one latest in list order is remembered so it can be
                    // selected once deletion finishes. With five items and the last selection at
                    // index 2, the item at index 3 is kept. When the last selection is the final
                    // item, nothing is kept. If the element is not found, IndexOf returns -1 and
                    // the item at index 0 is kept.
                    Infrastructure.NamedDestinationElement tempLastElement = SelectedItems.OrderBy(item => GetNamedDestinations.IndexOf(item)).LastOrDefault();
                    var currentIndex = GetNamedDestinations.IndexOf(tempLastElement);
                    if (GetNamedDestinations.Count > currentIndex + 1)
                    {
                        createNamedDestination = GetNamedDestinations.ElementAt(currentIndex + 1);
                    }
                    foreach (var namedDestinationElement in SelectedItems)
                    {
                        NamedDestinationElement deletedNamedDestination = null;
                        if (namedDestinationElement != null)
                        {
                            deletedNamedDestination = namedDestinationElement;
                        }
                        if (deletedNamedDestination != null)
                        {
                            var destinationUsed = CheckIfDestinationUsed(deletedNamedDestination);
                            // Entries that nothing refers to skip the prompt and the cleanup and
                            // go straight to deletion.
                            if (destinationUsed != DestinationUsed.None)
                            {
                                if (!MsgCheckbox.ApplyForAll && MsgCheckbox.Show(string.Format(SataLiteResources.Messages.DeleteNamedDestination, namedDestinationElement.Name), SataLiteResources.Messages.ApplyForall, SataLiteResources.Messages.Warning, MessageBoxIcon.Warning, "Yes", "No") == DialogResult.No)
                                {
                                    LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.DeleteNamedDestinationMethodName, Resources.Constants.EndLog);
                                    return;
                                }

                                // Every link annotation in the model whose named-destination
                                // target has this name is deleted; matching is by name, not by
                                // element.
                                if (destinationUsed.HasFlag(DestinationUsed.Link))
                                {
                                    // Items are collected with an is-check first, so only
                                    // annotations reach the filter below.
                                    var list = new List<IAnnotation>();

                                    foreach (var item in InternalModelUtil.GetAnnotations(DocumentFactory.GetDocument().ModelDocument.GetModel()))
                                    {
                                        if (item is IAnnotation)
                                        {
                                            list.Add(item as IAnnotation);
                                        }
                                    }
                                    list.Where(n => n.GetSubtype() == InternalModelUtil.Link
                                    && n.GetExtendedAttributes() is ILinkAnnotationExtendedAttributes
                                    && ((ILinkAnnotationExtendedAttributes)n.GetExtendedAttributes()).GetTarget() is INamedDestination
                                    && ((INamedDestination)((ILinkAnnotationExtendedAttributes)n.GetExtendedAttributes()).GetTarget()).GetName() == deletedNamedDestination.Name).ToList().ForEach(n => n.Delete());
                                }

                                // Bookmarks that point at this name are kept. For those whose
                                // attached object is a bookmark view model, both the
                                // named-destination target and the target link are cleared.
                                if (destinationUsed.HasFlag(DestinationUsed.Bookmark))
                                {
                                    var list = new List<IBookmark>();
                                    foreach (var item in InternalModelUtil.GetBookmarks(DocumentFactory.GetDocument().ModelDocument.GetModel()))
                                    {
                                        if (item is IBookmark)
                                        {
                                            list.Add(item as IBookmark);
                                        }
                                    }
                                    list.Where(b => b.GetDestination() is INamedDestination
                                    && ((INamedDestination)b.GetDestination()).GetName() == deletedNamedDestination.Name)
                                    .ToList().ForEach(b =>
                                    {
                                        if (b.GetObject() is IBookmarkViewModel)
                                        {
                                            IBookmarkViewModel model = b.GetObject() as IBookmarkViewModel;
                                            model.Element.NamedDestinationTarget = null;
                                            model.Element.TargetLink = null;
                                        }
                                    });
                                }
                            }

                            // The element is deleted, unhooked from the property handler and then
                            // removed from the document's collection. When that is the collection
                            // this instance watches, the removal raises Remove in
                            // OnNamedDestinationsChanged, which takes the model child out inside
                            // this batch.
                            deletedNamedDestination.Delete();
                            deletedNamedDestination.PropertyChanged -= OnPropertyChanged;
                            DocumentFactory.GetDocument().NamedDestination.Remove(deletedNamedDestination);
                        }
                    }
                }
            }
            // Reset after the batch, so the next delete asks again for each referenced entry.
            MsgCheckbox.ApplyForAll = false;
            if (createNamedDestination != null)
            {
                SelectedItem = createNamedDestination;
            }
            CreateNamedDestinationCommand.RaiseCanExecuteChanged();
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.DeleteNamedDestinationMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Scans every annotation and every bookmark in the model for references to this name. A
        /// link counts when its subtype is Link and its target is a named destination with the same
        /// name. A bookmark counts when its destination is such a named destination. Example: used
        /// by one link and no bookmark gives Link (2); used by both gives Link | Bookmark (6); used
        /// by neither gives None (1).
        /// </summary>
        private DestinationUsed CheckIfDestinationUsed(Infrastructure.NamedDestinationElement deletedNamedDestination)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CheckIfDestinationUsedMethodName, Resources.Constants.BeginLog);
            var isUsedInLink = (InternalModelUtil.GetAnnotations(DocumentFactory.GetDocument().ModelDocument.GetModel()).Cast<IAnnotation>().Any(n => n.GetSubtype() == InternalModelUtil.Link
                                                                    && n.GetExtendedAttributes() is ILinkAnnotationExtendedAttributes
                                                                    && ((ILinkAnnotationExtendedAttributes)n.GetExtendedAttributes()).GetTarget() is INamedDestination
                                                                    && ((INamedDestination)((ILinkAnnotationExtendedAttributes)n.GetExtendedAttributes()).GetTarget()).GetName() == deletedNamedDestination.Name));

            var isUsedInBookmark = (InternalModelUtil.GetBookmarks(DocumentFactory.GetDocument().ModelDocument.GetModel()).Cast<IBookmark>().Any(b => b.GetDestination() is INamedDestination
                                                                    && ((INamedDestination)b.GetDestination()).GetName() == deletedNamedDestination.Name));
            // The nested conditional picks exactly one of the four cases, so None is never
            // combined with another flag.
            var destinationUsed = (int)(isUsedInLink && isUsedInBookmark ? DestinationUsed.Link | DestinationUsed.Bookmark :
                isUsedInLink ? DestinationUsed.Link :
                isUsedInBookmark ? DestinationUsed.Bookmark : DestinationUsed.None);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CheckIfDestinationUsedMethodName, Resources.Constants.EndLog);
            return (DestinationUsed)destinationUsed;
        }
        #endregion

        #region Rename Named Destination

        public DelegateCommand RenameNamedDestinationCommand { get; private set; }

        /// <summary>
        /// Only switches the selection into edit mode; the new name is checked when the element's
        /// Name changes or ValidateNamedDestination runs. CanRenameNamedDestination keeps the
        /// command disabled while SelectedItem is null.
        /// </summary>
        private void RenameNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.RenameNamedDestinationMethodName, Resources.Constants.BeginLog);
            SelectedItem.IsEditingMode = true;
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.RenameNamedDestinationMethodName, Resources.Constants.EndLog);
        }

        /// <summary>
        /// Ends edit mode on the selection once it has a non-empty name; a selection without a name
        /// stays in edit mode.
        /// </summary>
        public void RefreshSelectedItem()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.RefreshSelectedItemMethodName, Resources.Constants.BeginLog);
            if (SelectedItem != null && SelectedItem.IsEditingMode && !(SelectedItem.Name == string.Empty) && SelectedItem.Name != null)
            {
                SelectedItem.IsEditingMode = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.RefreshSelectedItemMethodName, Resources.Constants.EndLog);
        }

        private bool CanRenameNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanRenameNamedDestinationMethodName, Resources.Constants.BeginLog);
            var canRename = (SelectedItem != null);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanRenameNamedDestinationMethodName, Resources.Constants.EndLog);
            return (canRename);
        }

        #endregion

        #region Goto Named Destination

        public DelegateCommand GotoNamedDestinationCommand { get; private set; }

        /// <summary>
        /// Navigates, through a new ActionUtilities instance, to the selection's model element
        /// taken as an IDestination, then resets that instance's cache. If the model element is not
        /// an IDestination, the as-cast passes null.
        /// </summary>
        private void GotoNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.GotoNamedDestinationMethodName, Resources.Constants.BeginLog);
            if (SelectedItem != null)
            {
                Validation.ActionUtilities actionUtility = new Validation.ActionUtilities();
                actionUtility.NavigateToDestination(SelectedItem.ModelElement as IDestination);
                actionUtility.ResetCache();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.GotoNamedDestinationMethodName, Resources.Constants.EndLog);
        }

        private bool CanGotoNamedDestination()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanGotoNamedDestinationMethodName, Resources.Constants.BeginLog);
            var canGoto = (SelectedItem != null);
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.CanGotoNamedDestinationMethodName, Resources.Constants.EndLog);
            return canGoto;
        }

        #endregion
        #endregion

        #region ISupportsUndo

        /// <summary>
        /// Names the document as the undo root, so the batches and collection changes recorded here
        /// go into the document's undo history.
        /// </summary>
        public object GetUndoRoot()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.GetUndoRootMethodName, Resources.Constants.BeginLog);
            PDFDocument document = DocumentFactory.GetDocument();
            LoggerLibrary.ActionLogger.GetInstance.Log(Resources.Constants.NamedDestinationModuleName, Resources.Constants.NamedDestinationViewModelClassName, Resources.Constants.GetUndoRootMethodName, Resources.Constants.EndLog);
            return document;
        }

        #endregion

        #region Finalizer

        /// <summary>
        /// When the object is finalized, detaches this instance's collection handler from the
        /// document's collection and clears the references it holds.
        /// </summary>
        ~NamedDestinationViewModel()
        {
            if (GetNamedDestinations != null)
            {
                GetNamedDestinations.CollectionChanged -= OnNamedDestinationsChanged;
            }
            _selectedItem = null;
            _selectedItems = null;
            _element = null;
        }

        #endregion
    }
}
