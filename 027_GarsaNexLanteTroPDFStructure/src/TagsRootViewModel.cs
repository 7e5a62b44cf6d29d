/*
 * Backs the root node of the tag tree: it wraps the document's StructureRoot, builds child view
 * models by element type, and offers root-only menu commands. Building a root whose model is set
 * registers it as CurrentTagRoot and on the current document. It also replaces the static Flatten,
 * RemoveRoleMap, ArtifactAllImages and _CreateDocumentTag commands, so the most recently built
 * root owns them. Each editing command wraps its tree changes in an UndoBatch, logs and swallows
 * exceptions, and then raises selection or CanExecute notifications. A font-based scan collects
 * groups of consecutive text runs in given fonts, optionally only all-uppercase ones.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Microsoft.Practices.Prism.Commands;

using MonitoredUndo;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

using PropertyTools;

using CyviDor.Model;
#endregion

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class TagsRootViewModel : StructureElementAbstractViewModel, ITagRootViewModel, IDragSource, IDropTarget
    {
        #region Override

        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "ToString", "Begin");
            // Yields "Tags root collapse" only when the node is collapsed and has at least one
            // child; otherwise the suffix is empty and the result is "Tags root " with a trailing
            // space.
            string str= $"Tags root {(IsExpanded || Children == null || Children != null && Children.Count == 0 ? string.Empty : "collapse")}";
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "ToString", "Finish");
            return str;
        }

        #endregion

        #region Static members

        /// <summary>
        /// Static, so all root instances share one command; each constructor that sees a model
        /// element replaces it, binding it to that newest instance's methods.
        /// </summary>
        public static DelegateCommand FlattenCommand { get; private set; }
        public static DelegateCommand RemoveRoleMapCommand { get; private set; }

        /// <summary>
        /// This static command and the instance command below are both bound to CreateDocumentTag
        /// and CanCreateDocumentTag of the instance that created them; the instance one is used by
        /// the menu option and re-evaluated on selection changes.
        /// </summary>
        public static DelegateCommand _CreateDocumentTagCommand { get; private set; }
        public DelegateCommand CreateDocumentTagCommand { get; private set; }

        /// <summary>
        /// Assigned only by the StructureElement setter, which accepts StructureRoot values; null
        /// until that setter has run.
        /// </summary>
        private StructureRoot _modelElement;
        /// <summary>
        /// Wraps all top-level tags in a new Document tag as one undo step: creates a Document
        /// element under the root model, builds its view model with this root as parent, moves the
        /// current children into it, collapses it, and then selects it once the batch is closed.
        /// </summary>
        public void CreateDocumentTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CreateDocumentTag", "Begin");
            IStructureViewModel vm1 = null;
            try
            {
                using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CreateDocumentTag))
                {
                    //This must be done first because next CreateViewModel will mark the children the user is selected and highlighted.
                    IsSelected = false;

                    // The new element is built from a fresh Document role-mapped element and
                    // created as a child of the root's model element.
                    vm1 = CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Document),
                                          StructureElement), this);

                    // Children.ToList passes a snapshot of the current top-level view models, so
                    // the list handed to Drop stays fixed even if Children changes during the
                    // move.
                    vm1.Drop(Children.ToList<IDragSource>(), DropPosition.Into);

                    vm1.IsExpanded = false;

                    DropModeSwitch(vm1, DropPosition.Into);
                }

                if (vm1 != null)
                    vm1.RaiseSelectionChanged(false, true, true);

                // Re-evaluates the command: once the root has a single child mapped to Document,
                // CanCreateDocumentTag returns false and the command is disabled.
                CreateDocumentTagCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exc)
            {
                LogManager.WriteMessage(exc);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CreateDocumentTag", "Finish");
        }

        public static DelegateCommand ArtifactAllImagesCommand { get; private set; }
        /// <summary>
        /// Temporarily restricts the user selection types to Image and ImageMap, makes the root the
        /// only selected item and runs the inherited DeleteAndUntag in one undo batch, then puts
        /// back the saved selection setting.
        /// </summary>
        public void ArtifactAllImages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "ArtifactAllImages", "Begin");

            try
            {
                // Saved so the global selection filter can be restored after the operation.
                var selectionType = AppConfig.GetUserSettings("SelectionType");
                // Stores the two enum names joined by a comma, "Image,ImageMap", as the selection
                // filter in effect while DeleteAndUntag runs.
                AppConfig.SetUserSettings("SelectionType", String.Format("{0},{1}", SelectionType.Image, SelectionType.ImageMap));
                // Clearing the multiple selection first leaves the root as the only selected,
                // user-selected item when DeleteAndUntag runs.
                MultipleSelectionService.Clear();
                IsSelected = IsUserSelected = true;

                // One batch, so a single undo reverts the change to every image.
                using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ArtifactAllImages))
                {
                    DeleteAndUntag();
                }

                // Reached only when the steps above complete without an exception.
                AppConfig.SetUserSettings("SelectionType", selectionType);

                ArtifactAllImagesCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exc)
            {
                LogManager.WriteMessage(exc);
            }
            // Runs whether or not the operation threw, leaving the root selected.
            IsSelected = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "ArtifactAllImages", "Finish");
        }
        private bool CanArtifactAllImages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanArtifactAllImages", "Begin");
            // Enabled only when the root has at least one child; a null Children collection counts
            // as empty.
            bool b = Children != null && Children.Count > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanArtifactAllImages", "Finish");
            return b;
        }

        /// <summary>
        /// A Document tag can wrap the top-level tags when there are any and they are not already
        /// one tag that stands for Document.
        /// </summary>
        public bool CanCreateDocumentTag()
        {
            if (Children == null || Children.Count == 0)
                return false;
            // Example: two children give true; one child whose element is a RoleMappedElement
            // mapped to Document gives false; one child whose element is not a RoleMappedElement
            // gives true, because only is then null.
            var only = Children.Count == 1 ? Children[0].StructureElement as RoleMappedElement : null;
            return only == null || only.RoleMappedToType != ElementType.Document.ToString();
        }

        /// <summary>
        /// Points at the most recently constructed root whose model element was set; the static
        /// CanDeleteAndUntag reads its selection service through this.
        /// </summary>
        public static TagsRootViewModel CurrentTagRoot { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Base construction runs first, and _modelElement is non-null here only if it assigned
        /// StructureElement with a StructureRoot through the override below. Otherwise nothing is
        /// registered and no commands are assigned, so the instance CreateDocumentTagCommand stays
        /// null.
        /// </summary>
        public TagsRootViewModel(IStructureElement modelElement)
            : base(modelElement, null)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "TagsRootViewModel", "Begin");
            if (_modelElement != null)
            {
                _modelElement.ViewModel = this;

                TagsRootViewModel.CurrentTagRoot = this;

                // Also registers this root on the current document, when one exists.
                var doc = DocumentFactory.GetDocument();
                if (doc != null)
                    doc.CurrentTagRootViewModel = this;

                // The static commands are overwritten here, so after another root is built they
                // target the new instance.
                FlattenCommand = new DelegateCommand(FlattenTags, CanFlattenTags);
                RemoveRoleMapCommand = new DelegateCommand(RemoveRoleMaps, CanRemoveRoleMaps);
                CreateDocumentTagCommand = new DelegateCommand(CreateDocumentTag, CanCreateDocumentTag);
                _CreateDocumentTagCommand = new DelegateCommand(CreateDocumentTag, CanCreateDocumentTag);
                ArtifactAllImagesCommand = new DelegateCommand(ArtifactAllImages, CanArtifactAllImages);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "TagsRootViewModel", "Finish");
        }
        #endregion

        #region ITagRootViewModel Members

        /// <summary>
        /// The root never has a parent; assigning one throws InvalidOperationException.
        /// </summary>
        public override IStructureViewModel Parent
        {
            get { return null; }
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Returns the model root's own Children collection, or a fresh empty collection when no
        /// model is set; assignments are ignored.
        /// </summary>
        public ObservableCollection<IStructureElement> StructureElements
        {
            get
            {
                var observable = new ObservableCollection<IStructureElement>();
                if (StructureElement != null)
                    observable = StructureElement.Children;
                return observable;
            }
            set
            {;}
        }

        public override string Caption
        {
            // The caption is always the localized Tags label; the setter throws.
            get { return SataLiteResources.UI.Tags; } 
            set { throw new InvalidOperationException(); }
        }
        public override string ToolTip
        {
            get { return SataLiteResources.UI.Tags; }
        }
        public override ImageSource Image
        {
            get
            {
                // Images are cached by path in the _image dictionary, created on first access, so
                // the tag icon BitmapImage is built once and then reused.
                if (_image == null)
                    _image = new Dictionary<string, BitmapImage>();
                string imageName = "../images/Tag.png";
                if (!_image.Keys.Contains(imageName))
                    _image[imageName] = new BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute));
                return _image[imageName];
            }
        }

        public override IStructureElement StructureElement
        {
            get
            {
                return _modelElement;
            }

            set
            {
                // Only a different StructureRoot is accepted; any other element type, null, or the
                // current value again is ignored without notification.
                if (_modelElement != value && value is StructureRoot)
                {
                    StructureRoot doc = value as StructureRoot;
                    _modelElement = doc;

                    RaisePropertyChanged(() => StructureElement);
                }
            }
        }

        #endregion

        #region Override Members

        /// <summary>
        /// Computes the menu operations that apply to the whole multiple selection. When the
        /// selected items have different view model types, it keeps the first item's options whose
        /// Text appears in every selected item's MenuOptions. With one type it returns the last
        /// selected item's MenuOptions, and an empty selection yields an empty list.
        /// </summary>
        public List<Operation> CurrentSelectionOperations
        {
            get
            {
                var operations = new List<Operation>();
                List<IStructureViewModel> selectedObject = MultipleSelectionService.SelectedItems;
                if (selectedObject.Count > 0)
                {
                    List<Operation> operationTobeAdded;
                    var viewModel = selectedObject.FirstOrDefault();
                    if (selectedObject.Any(t => t.GetType() != viewModel.GetType()))
                    {
                        // This filters a copy of the first item's MenuOptions list. Iterating
                        // over a copy made with ToList is what allows Remove during the loop.
                        operationTobeAdded = viewModel.MenuOptions.ToList();
                        // Example: if the first item offers Cut, Copy and Paste and another offers
                        // Copy and Paste, Cut is removed and the result is Copy and Paste.
                        // Matching is by Text only, so the Operation objects kept are the first
                        // item's.
                        selectedObject.ForEach((v) =>
                        {
                            operationTobeAdded.ToList().ForEach((o) =>
                            {
                                if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() == 0)
                                    operationTobeAdded.Remove(o);
                            });
                        });
                    }
                    else
                    {
                        // When all types match, the options of the last selected item are used
                        // unchanged.
                        viewModel = selectedObject.LastOrDefault();
                        operationTobeAdded = viewModel.MenuOptions;
                    }

                    operations = operationTobeAdded;
                }

                return operations;
            }
        }

        /// <summary>
        /// Maps a model element to the view model class that displays it, with parent as its
        /// parent. Tests run from the most specific type down and the first match wins. An element
        /// that matches no branch, such as a StructureElement that is neither a RoleMappedElement
        /// nor a TextElement, yields null.
        /// </summary>
        internal static IStructureViewModel CreateViewModel(IStructureElement element, IStructureViewModel parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CreateViewModel", "Begin");
            IStructureViewModel viewModel = null;

            if (viewModel == null)
            {
                if (element is StructureElement)
                {
                    if (element is RoleMappedElement)
                    {
                        // TableHeaderElement is tested only within the TableCellElement branch, so
                        // header cells get the header view model and all other cells the plain
                        // cell view model.
                        if (element is TableCellElement)
                        {
                            if (element is TableHeaderElement)
                                viewModel = new TableHeaderCellViewModel(element, parent);
                            else
                                viewModel = new TableCellViewModel(element, parent);
                        }
                        else if (element is ListElement)
                            viewModel = new ListViewModel(element, parent);
                        else if (element is TableElement)
                            viewModel = new TableViewModel(element, parent);
                        else if (element is SizedElement)
                        {
                            // A sized element becomes a figure view model only when its underlying
                            // model element reports type Figure; a null model element falls back
                            // to the generic view model.
                            IModelElement me = (element as SizedElement).ModelElement;
                            if (me != null && me.GetElementType() == ElementType.Figure)
                                viewModel = new FigureViewModel(element, parent);
                            else
                                viewModel = new StructureElementViewModel(element, parent);
                        }
                        else
                        {
                            // The remaining role-mapped elements are chosen by the exact,
                            // case-sensitive string their role maps to; for example "TR" gives a
                            // table row, and any unlisted string such as "P" gives the generic
                            // view model.
                            switch ((element as RoleMappedElement).RoleMappedToType)
                            {
                                case "TOC":
                                    viewModel = new TableOfContentViewModel(element, parent);
                                    break;
                                case "Index":
                                    viewModel = new LeaderContainerViewModel(element, parent);
                                    break;
                                case "TOCI":
                                    viewModel = new TableOfContentItemViewModel(element, parent);
                                    break;
                                case "TR":
                                    viewModel = new TableRowViewModel(element, parent);
                                    break;
                                case "LI":
                                    viewModel = new ListItemViewModel(element, parent);
                                    break;
                                default:
                                    viewModel = new StructureElementViewModel(element, parent);
                                    break;
                            }
                        }
                    }
                    else if (element is TextElement)
                        viewModel = new TextViewModel(element, parent);
                }
                else if (element is BasicElement)
                {
                    if (element is TextRunElement)
                        viewModel = new TextRunViewModel(element, parent);
                    else
                        viewModel = new BasicElementViewModel(element, parent);
                }

                if (viewModel != null)
                    viewModel.StructureElement = element;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CreateViewModel", "Finish");
            return viewModel;
        }

        /// <summary>
        /// The root cannot be removed from the tree; detaching it only deselects and expands it.
        /// </summary>
        public override void Detach()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "Detach", "Begin");
            //Can't allow to detach itself in initialization
            IsSelected = false;
            IsExpanded = true;

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "Detach", "Finish");
        }
        /// <summary>
        /// Whatever position is requested, dropped nodes always go Into the root, which has no
        /// parent to place siblings under.
        /// </summary>
        public override void Drop(object node, DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "Drop", "Begin");
            base.Drop(node, DropPosition.Into, copy);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "Drop", "Finish");
        }

        /// <summary>
        /// Built once and cached in _operations. It starts from the base menu, adapts or removes
        /// entries that do not apply to the root, and then adds the four root commands. The command
        /// objects are captured when the list is first built.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    _operations = base.MenuOptions;
                    var pasteOption = _operations.Where(oo => oo.Text == Operations.Paste).FirstOrDefault();
                    if (pasteOption != null)
                    {
                        // On the root, Paste loses its sub-options and always pastes as a child.
                        pasteOption.Children.Clear();
                        pasteOption.Command = StructureElementAbstractViewModel.PasteAsChildCommand;
                    }
                    // Merge, cut, copy, tag reordering, the three level-up variants and
                    // tag-similar are removed; each lookup matches by Text and is skipped when the
                    // option is absent.
                    var mergeOption = _operations.Where(oo => oo.Text == Operations.MergeTag).FirstOrDefault();
                    if (mergeOption != null)
                        _operations.Remove(mergeOption);
                    var cutOption = _operations.Where(oo => oo.Text == Operations.Cut).FirstOrDefault();
                    if (cutOption != null)
                        _operations.Remove(cutOption);
                    var copyOption = _operations.Where(oo => oo.Text == Operations.Copy).FirstOrDefault();
                    if (copyOption != null)
                        _operations.Remove(copyOption);
                    var tagOrderingOption = _operations.Where(oo => oo.Text == Operations.ChangeTagOrder).FirstOrDefault();
                    if (tagOrderingOption != null)
                        _operations.Remove(tagOrderingOption);

                    var levelUpOption = _operations.Where(oo => oo.Text == Operations.LevelUpChildren).FirstOrDefault();
                    if (levelUpOption != null)
                        _operations.Remove(levelUpOption);
                    var levelUpChildrenOption = _operations.Where(oo => oo.Text == Operations.LevelUpChildrenOfTag).FirstOrDefault();
                    if (levelUpChildrenOption != null)
                        _operations.Remove(levelUpChildrenOption);
                    var levelUp = _operations.Where(oo => oo.Text == Operations.LevelUp).FirstOrDefault();
                    if (levelUp != null)
                        _operations.Remove(levelUp);
                    var similarTagsOption = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
                    if (similarTagsOption != null)
                        _operations.Remove(similarTagsOption);

                    // Create Document Tag goes first in the menu (Ctrl+Shift+F12, access key 1).
                    // The other root commands are appended after the base options in the order
                    // Flatten, Artifact images, Remove role maps, with keys F7, F8, F9 and access
                    // keys 2 to 4.
                    Operation documentTag = new Operation(Operations.CreateDocumentTag);
                    documentTag.Image = new BitmapImage(new Uri("Images/DocumentTag.png", UriKind.RelativeOrAbsolute));
                    documentTag.AccessKey = "1";
                    documentTag.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    documentTag.Key = System.Windows.Input.Key.F12;
                    documentTag.Shortcut = "(Ctrl+Shift+F12)";
                    // Uses this instance's command, while the three below take the static commands
                    // as they stand at build time.
                    documentTag.Command = this.CreateDocumentTagCommand;
                    documentTag.ToolTip = RibbonButtons.CreateDocumentTagToolTip;
                    _operations.Insert(0, documentTag);

                    Operation flattenTags = new Operation(Operations.FlattenTags);
                    flattenTags.Image = new BitmapImage(new Uri("Images/FlattenTags.png", UriKind.RelativeOrAbsolute));
                    flattenTags.AccessKey = "2";
                    flattenTags.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    flattenTags.Key = System.Windows.Input.Key.F7;
                    flattenTags.Shortcut = "(Ctrl+Shift+F7)";
                    flattenTags.Command = FlattenCommand;
                    flattenTags.ToolTip = RibbonButtons.FlattenTagsToolTip;
                    _operations.Add(flattenTags);

                    Operation artifactImages = new Operation(Operations.ArtifactAllImages);
                    artifactImages.Image = new BitmapImage(new Uri("Images/ArtifactlllImages.png", UriKind.RelativeOrAbsolute));
                    artifactImages.AccessKey = "3";
                    artifactImages.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    artifactImages.Key = System.Windows.Input.Key.F8;
                    artifactImages.Shortcut = "(Ctrl+Shift+F8)";
                    artifactImages.Command = TagsRootViewModel.ArtifactAllImagesCommand;
                    artifactImages.ToolTip = RibbonButtons.ArtifactAllImagesToolTip;
                    _operations.Add(artifactImages);

                    Operation removeRoleMaps = new Operation(Operations.RemoveRoleMaps);
                    removeRoleMaps.Image = new BitmapImage(new Uri("Images/RemoveRoleMap.png", UriKind.RelativeOrAbsolute));
                    removeRoleMaps.AccessKey = "4";
                    removeRoleMaps.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    removeRoleMaps.Key = System.Windows.Input.Key.F9;
                    removeRoleMaps.Shortcut = "(Ctrl+Shift+F9)";
                    removeRoleMaps.Command = TagsRootViewModel.RemoveRoleMapCommand;
                    removeRoleMaps.ToolTip = RibbonButtons.RemoveRolemapsToolTip;
                    _operations.Add(removeRoleMaps);
                }
                return _operations;
            }
        }

        /// <summary>
        /// Hides the base static method. It starts from the base result and turns it off when the
        /// only selected item in the current root's selection is a TagsRootViewModel without
        /// children.
        /// </summary>
        protected static new bool CanDeleteAndUntag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanDeleteAndUntag", "Begin");
            bool b = StructureElementAbstractViewModel.CanDeleteAndUntag();
            // Skipped when no root has been constructed yet or when the selection does not hold
            // exactly one item; the base result then stands.
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                var selected = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                if (selected != null && selected is TagsRootViewModel)
                {
                    if (selected.Children == null || selected.Children.Count == 0)
                    {
                        b = false;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanDeleteAndUntag", "Finish");
            return b;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Flattens the whole tree in one undo batch. Each top-level child is processed depth-first
        /// by the private overload, and any wrapper tags it had to create are published together in
        /// one BatchProcessOccurred event.
        /// </summary>
        public void FlattenTags()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FlattenTags", "Begin");
            try
            {
                using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.FlattenTags))
                {
                    var affectedElements = new List<IStructureViewModel>();

                    var doc = DocumentFactory.GetDocument();
                    // Returning inside the using still disposes the batch; the selection change
                    // below is then skipped.
                    if (doc == null)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FlattenTags", "Finish");
                        return;
                    }
                    UiServices.SetBusyState();

                    // A snapshot, because the private overload drops and detaches view models,
                    // which can change Children during the loop.
                    foreach (var element in Children.ToList())
                    {
                        if (element != null)
                            FlattenTags(element, affectedElements);
                    }

                    // The list holds only wrappers created for children that could not be placed
                    // directly, so the event is skipped when every child could be dropped as it
                    // was.
                    if (affectedElements.Count > 0)
                    {
                        if (DocumentFactory.TheEventAggregator != null)
                            DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(affectedElements);
                    }
                }
                // Runs after the undo batch is closed.
                RaiseSelectionChanged(false, true, true);
            }
            catch (Exception exc)
            {
                LogManager.WriteMessage(exc);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FlattenTags", "Finish");
        }
        private bool CanFlattenTags()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanFlattenTags", "Begin");
            bool b = Children != null && Children.Count > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanFlattenTags", "Finish");
            return b;
        }

        /// <summary>
        /// Handles children before their parent, so a grouping element's descendants are already
        /// flattened when it is reached. A grouping element with children hands each child over
        /// with DropPosition.Over. A child that cannot be dropped that way is first wrapped in a
        /// new tag under the grouping element's parent, and then the grouping element is detached.
        /// Other elements are only recursed into.
        /// </summary>
        private void FlattenTags(IStructureViewModel element, List<IStructureViewModel> affectedElements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FlattenTags", "Begin");
            using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.FlattenTags))
            {
                if (element.Children != null)
                {
                    // Iterates a copy because the recursive calls can change this element's
                    // Children.
                    foreach (var item in element.Children.ToList())
                    {
                        if (element != null)
                            FlattenTags(item, affectedElements);
                    }
                }
                if (element.StructureElement is GroupingElement)
                {
                    if (element.Children != null)
                    {
                        // Clears the document's ListWhileSelectedFromPhysical before each group's
                        // children are moved.
                        DocumentFactory.GetDocument().ListWhileSelectedFromPhysical.Clear();

                        var childObjects = element.Children.ToList<IDragSource>();
                        // Fast path: when every child accepts Over, all are dropped in one call;
                        // otherwise each child is checked on its own.
                        if (childObjects.TrueForAll(c => { return element.CanDrop(c, DropPosition.Over); }))
                        {
                            element.Drop(childObjects, DropPosition.Over);
                        }
                        else
                        {
                            // The per-child moves share one nested undo batch.
                            using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.FlattenTags))
                            {
                                foreach (var obj in childObjects.ToList())
                                {
                                    if(element.CanDrop(obj, DropPosition.Over))
                                    {
                                        element.Drop(new List<IDragSource>() { obj }, DropPosition.Over);
                                    }
                                    else
                                    {
                                        var vm = (obj as IStructureViewModel);
                                        
                                        // The wrapper type follows the child's element, and the
                                        // first test that matches wins: link annotation gives
                                        // Link, widget annotation gives Form, any other annotation
                                        // gives Annot, another basic element gives Figure, and
                                        // anything else gives Span.
                                        ElementType eType;
                                        if (vm.StructureElement is LinkAnnotationElement)
                                        {
                                            eType = ElementType.Link;
                                        }
                                        else if (vm.StructureElement is WidgetAnnotationElement)
                                        {
                                            eType = ElementType.Form;
                                        }
                                        else if (vm.StructureElement is AnnotationElement)
                                        {
                                            eType = ElementType.Annot;
                                        }
                                        else if (vm.StructureElement is BasicElement)
                                        {
                                            eType = ElementType.Figure;
                                        }
                                        else
                                        {
                                            eType = ElementType.Span;
                                        }
                                        // The wrapper is created under the grouping element's
                                        // parent. It is then dropped Over the grouping element and
                                        // receives the child Into itself; this pair of drops
                                        // relies on element.Parent being set.
                                        var createdElement = Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(eType), element.Parent.StructureElement);
                                        var createdViewModel = CreateViewModel(createdElement, element.Parent);

                                        element.Drop(new List<IDragSource>() { createdViewModel }, DropPosition.Over);
                                        createdViewModel.Drop(new List<IDragSource>() { obj }, DropPosition.Into);
                                        
                                        affectedElements.Add(createdViewModel);
                                    }
                                }
                            }  
                        }

                        // Runs only when the grouping element had a Children collection; a
                        // grouping element with null Children stays in place.
                        element.Detach();
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FlattenTags", "Finish");
        }

        /// <summary>
        /// Enabled only when a document is open and has at least one role map.
        /// </summary>
        public bool CanRemoveRoleMaps()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanRemoveRoleMaps", "Begin");
            var doc = DocumentFactory.GetDocument();
            bool b = doc != null && doc.RoleMaps != null && doc.RoleMaps.Count > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "CanRemoveRoleMaps", "Finish");
            return b;
        }
        /// <summary>
        /// Works only in advanced mode; otherwise an informational ONLY_ADVANCED message is written
        /// and nothing changes. In one undo batch it finds each structure view model whose Type is
        /// the From of a role map and rewrites that Type to a resolved name. It then deletes all
        /// role maps from the document.
        /// </summary>
        public void RemoveRoleMaps()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "RemoveRoleMaps", "Begin");
            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    using (new UndoBatch(this, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveRoleMaps))
                    {
                        var doc = DocumentFactory.GetDocument();
                        if (doc == null)
                        {
                            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "RemoveRoleMaps", "Finish");
                            return;
                        }
                        UiServices.SetBusyState();

                        // Only top-level StructureElementViewModel children start a search; other
                        // top-level children and their descendants are not visited.
                        var elements = Children.ToList();
                        var elementsFound = new List<StructureElementViewModel>();
                        foreach (var element in elements)
                        {
                            if (element is StructureElementViewModel)
                                RemoveRoleMaps((StructureElementViewModel)element, ref elementsFound);
                        }

                        // Example: a found tag of Type "Heading1" whose RoleMappedToType is "H1"
                        // gets Type "H1"; when RoleMappedToType is blank, GetStandardName of its
                        // current Type supplies the new name.
                        foreach (var roleMappedElement in elementsFound.ToList())
                        {
                            if (!String.IsNullOrWhiteSpace(roleMappedElement.RoleMappedToType))
                                roleMappedElement.Type = roleMappedElement.RoleMappedToType;
                            else
                                roleMappedElement.Type = Infrastructure.StructureElement.GetStandardName(roleMappedElement.Type);
                        }

                        // Iterates a copy because each map is removed from doc.RoleMaps inside the
                        // loop. The matching above reads doc.RoleMaps, so this deletion has to
                        // come after it.
                        foreach (var toRemove in doc.RoleMaps.ToList())
                        {
                            toRemove.Delete();
                            doc.RoleMaps.Remove(toRemove);
                        }

                        RaiseSelectionChanged(false, true, true);
                    }
                }
                catch (Exception exc)
                {
                    LogManager.WriteMessage(exc);
                }
            }
            else
            {
                LogManager.WriteMessage(SataLiteResources.Messages.ONLY_ADVANCED,
                                        EventLogEntryType.Information, true, false);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "RemoveRoleMaps", "Finish");
        }

        /// <summary>
        /// Pre-order walk that adds the element, and then its StructureElementViewModel
        /// descendants, when their Type equals some role map's From. Role maps are read afresh at
        /// each element. An exception in one subtree is logged there, and the caller's loop goes on
        /// with the next sibling.
        /// </summary>
        private void RemoveRoleMaps(StructureElementViewModel element, ref List<StructureElementViewModel> elements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "RemoveRoleMaps", "Begin");
            try
            {
                var roleMaps = DocumentFactory.GetDocument().RoleMaps.ToList();
                if (roleMaps != null && roleMaps.Any(r => r.From == element.Type))
                    elements.Add(element);

                if (element.Children != null)
                {
                    foreach (var child in element.Children.ToList())
                    {
                        if (child is StructureElementViewModel)
                            RemoveRoleMaps((StructureElementViewModel)child, ref elements);
                    }
                }
            }
            catch (Exception exc)
            {
                LogManager.WriteMessage(exc);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "RemoveRoleMaps", "Finish");
        }

        /// <summary>
        /// Acts only on SelectedItems changes: the Create Document Tag command is re-evaluated and
        /// then the base handler runs. Other property changes are ignored, and the base handler
        /// never sees them.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            if (e.PropertyName == "SelectedItems")
            {
                CreateDocumentTagCommand.RaiseCanExecuteChanged();

                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }
        #endregion

        #region Convert to Heading
        /// <summary>
        /// Returns groups of consecutive text runs set in any of the given font IDs, searched
        /// separately under each top-level child. With isUpper true it keeps only groups in which
        /// every run's Caption consists solely of spaces and uppercase letters. For example
        /// "CHAPTER ONE" passes, while "Chapter One" or "CHAPTER 1" drop the group, since a digit
        /// is not uppercase; an empty Caption passes.
        /// </summary>
        internal IList<IList<IStructureViewModel>> FindConsuctiveElemetnsWithFont(List<int> fontsId, bool isUpper = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FindConsuctiveElemetnsWithFont", "Begin");
            var lst = new List<IList<IStructureViewModel>>();
            bool started = false;
            foreach (var item in Children)
            {
                // Reset for each top-level child, so no group spans two top-level tags.
                started = false;
                FindConsuctiveElemetnsWithFont(item, fontsId, ref started, ref lst);
            }
            if (isUpper)
            {
                var lst1 = new List<IList<IStructureViewModel>>();

                foreach (var item in lst)
                {
                    // The parameter isUpper is reused here as the result for the current group.
                    isUpper = item.All(ite => item.All(it => it.Caption.All(c => c == ' ' || char.IsUpper(c))));
                    if (isUpper)
                    {
                        lst1.Add(item);
                    }
                }
                lst = lst1;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FindConsuctiveElemetnsWithFont", "Finish");
            return lst;
        }

        /// <summary>
        /// Depth-first scan that builds groups in lst, where started tells whether the last group
        /// is still open. A run in a listed font opens a new group or extends the open one, and a
        /// visible run in another font closes the group. A whitespace or line-break run in another
        /// font is appended without changing started, when the last group holds a run with the same
        /// parent and either this run or that group's last run has a non-blank Caption.
        /// </summary>
        private void FindConsuctiveElemetnsWithFont(IStructureViewModel item, List<int> fontsId, ref bool started, ref List<IList<IStructureViewModel>> lst)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FindConsuctiveElemetnsWithFont", "Begin");
            if (item is TextRunViewModel)
            {
                TextRunViewModel tvm = item as TextRunViewModel;
                if (tvm.StructureElement != null && tvm.StructureElement is TextRunElement)
                {
                    var element = tvm.StructureElement as TextRunElement;
                    if (fontsId.Contains(element.FontID))
                    {
                        // A run counts only if its parent, or else its grandparent, is a
                        // StructureElementViewModel; otherwise it neither joins a group nor
                        // changes started.
                        StructureElementViewModel elementToConvert = null;
                        if (tvm.Parent != null)
                        {
                            if (tvm.Parent is StructureElementViewModel)
                                elementToConvert = tvm.Parent as StructureElementViewModel;
                            else if (tvm.Parent.Parent != null && tvm.Parent.Parent is StructureElementViewModel)
                                elementToConvert = tvm.Parent.Parent as StructureElementViewModel;
                        }

                        if (elementToConvert != null)
                        {
                            if (!started)
                            {
                                // No open group, so this run starts a new one.
                                lst.Add(new List<IStructureViewModel>() { tvm });
                            }
                            else
                            {
                                if (lst.Count > 0)
                                    lst.LastOrDefault().Add(tvm);
                            }
                            started = true;
                        }
                    }
                    else if ((!string.IsNullOrWhiteSpace(element.Text) && element.Text != "\n" && element.Text != "\r"))
                    {
                        started = false;
                    }
                    else
                    {
                        // Example: runs "Intro" (font 5), " " (font 9) and "duction" (font 5)
                        // under one parent, with fontsId {5}. The first opens a group, and the
                        // space joins it if the first run's Caption is non-blank. Since started is
                        // still true, the third run extends the same group.
                        var lastElement = lst.LastOrDefault();
                        if (lastElement != null && lastElement.Any(v => v.Parent == tvm.Parent))
                        {
                            var tmp = lst.LastOrDefault().LastOrDefault();
                            if (!string.IsNullOrWhiteSpace(tvm.Caption) || !string.IsNullOrWhiteSpace(tmp.Caption))
                                lst.LastOrDefault().Add(tvm);
                        }
                    }
                }
            }
            else if (item.Children != null && item.Children.Count > 0)
            {
                // After a container's children are scanned the group is closed, so groups never
                // continue past the end of a container.
                foreach (var child in item.Children)
                {
                    FindConsuctiveElemetnsWithFont(child, fontsId, ref started, ref lst);
                }
                started = false;
            }
            else if (item is BasicElementViewModel)
            {
                // A childless basic element that is not a text run breaks the run of text.
                started = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TagsRootViewModel", "FindConsuctiveElemetnsWithFont", "Finish");
        }
        #endregion
    }
}
