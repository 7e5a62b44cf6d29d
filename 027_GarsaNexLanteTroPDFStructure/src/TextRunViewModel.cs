/*
 * Presents one text run of a PDF structure tree and implements the edits made on it: splitting a
 * run at a character position, wrapping same-font runs in Span tags whose actual text is
 * upper-cased, and handling items dropped onto the run. The Split and Caps commands are static and
 * act on the current selection of TagsRootViewModel.CurrentTagRoot rather than on an instance.
 * Splitting takes two steps: the Split command only switches the selected run into edit mode, and
 * the edited text later written to Caption decides the index passed to SplitTextRun. Tree changes
 * run inside UndoBatch scopes, and the operations log their exceptions instead of rethrowing them.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using MonitoredUndo;
using PropertyTools;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// View model for a TextRunElement node in the structure tree. It always reports logical text
    /// and adds Split and Caps entries to its context menu.
    /// </summary>
    public class TextRunViewModel : BasicElementViewModel
    {
        #region members
        /// <summary>
        /// The wrapped text run. It stays null when the constructor receives an element that is not
        /// a TextRunElement, because the StructureElement setter ignores such values.
        /// </summary>
        private TextRunElement _element;
        /// <summary>
        /// Backing store for SelectedText.
        /// </summary>
        private string index;
        #endregion
        #region Construction/Destruction
        /// <summary>
        /// Produces the caption followed by " textrun", or " textrun" alone when the caption is
        /// empty.
        /// </summary>
        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "ToString", "Begin");
            var result = string.Format("{0} textrun", string.IsNullOrEmpty(Caption) ? string.Empty : Caption);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "ToString", "Finish");
            return result;
        }

        /// <summary>
        /// Both commands are static, so one instance is shared by every text run and acts on
        /// whatever is selected at the time it runs.
        /// </summary>
        static TextRunViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "TextRunViewModel", "Begin");
            SplitCommand = new DelegateCommand(Split, CanSplit);
            CapsCommand = new DelegateCommand(Caps, CanCaps);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "TextRunViewModel", "Finish");
        }

        public TextRunViewModel(IStructureElement element, IStructureViewModel parent)
            : base(element, parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "TextRunViewModel", "Begin");
            // Goes through the overridden setter, so only a TextRunElement is stored.
            StructureElement = element as TextRunElement;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "TextRunViewModel", "Finish");
        }

        public static DelegateCommand SplitCommand { get; private set; }
        /// <summary>
        /// Does not split anything itself. It puts the single selected text run into edit mode, and
        /// the Caption setter performs the split when the edited text is committed.
        /// </summary>
        private static void Split()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Split", "Begin");
            IStructureViewModel selectedItem = null;

            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                // The cast yields null when the single selected item is a tag or other node, and
                // the command then does nothing.
                selectedItem = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.LastOrDefault() as TextRunViewModel;
                if (selectedItem != null)
                {
                    selectedItem.IsEdite = true;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Split", "Finish");
        }

        /// <summary>
        /// Enabled only when exactly one item is selected, that item is a text run, its caption has
        /// at least two characters, and its element is marked Splittable. A single-character run
        /// has no inner position to split at.
        /// </summary>
        private static bool CanSplit()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "CanSplit", "Begin");
            IStructureViewModel selectedItem = null;

            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                selectedItem = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.LastOrDefault() as TextRunViewModel;
            }
            var can = selectedItem != null && ((StructureElementAbstractViewModel)selectedItem).Caption.Length > 1 && ((TextRunElement)selectedItem.StructureElement).Splittable;

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "CanSplit", "Finish");
            return can;
        }

        public static DelegateCommand CapsCommand { get; private set; }
        /// <summary>
        /// Looks at the last selected item, of any type. Caps is allowed when that item has a
        /// grandparent that is a tag without logical text of its own. The grandparent is used
        /// because a run's parent is the text element whose own parent Caps wraps.
        /// </summary>
        public static bool CanCaps()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "CanCaps", "Begin");
            IStructureViewModel selectedItem = null;

            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null)
            {
                selectedItem = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
            }
            var can = selectedItem != null && selectedItem.Parent != null && selectedItem.Parent.Parent != null && selectedItem.Parent.Parent is ITagViewModel && !(selectedItem.Parent.Parent as ITagViewModel).HasLogicalText;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "CanCaps", "Finish");
            return can;
        }

        /// <summary>
        /// Finds every run in the tag root whose font matches the selected run's font and groups
        /// the runs by their parent element. Each parent whose own parent is a tag without logical
        /// text is moved into a new Span, and the Span's ActualText is set to the parent's text
        /// upper-cased. All of this happens in one undo batch.
        /// </summary>
        public static void Caps()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Caps", "Begin");
            try
            {
                List<IStructureViewModel> lst = new List<IStructureViewModel>();
                IStructureViewModel selectedItem = null;

                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null)
                {
                    selectedItem = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
                }
                // Requires a text run with a positive FontID, because the font lookup below is
                // keyed by that ID.
                if (selectedItem != null && selectedItem.StructureElement != null && selectedItem.StructureElement is TextRunElement && (selectedItem.StructureElement as TextRunElement).FontID > 0)
                {
                    TextRunElement textrunEl = selectedItem.StructureElement as TextRunElement;
                    List<IStructureViewModel> kids = new List<IStructureViewModel>();
                    List<FontElement> fonts = DocumentFactory.GetDocument().Fonts.ToList();
                    FontElement font = fonts.FirstOrDefault(f => f.ID == textrunEl.FontID);
                    // Collects the IDs of all fonts that FontHelper.FontEquals treats as equal to
                    // the run's font, so runs whose fonts are stored under different IDs but
                    // compare equal are also caught.
                    List<int> fontsIdList = fonts.Where(f => FontHelper.FontEquals(f, font)).Select(f => f.ID).ToList();
                    // The result is a sequence of groups of consecutive elements; the next line
                    // flattens it into lst.
                    var list = TagsRootViewModel.CurrentTagRoot.FindConsuctiveElemetnsWithFont(fontsIdList, false);
                    list.ToList().ForEach(item => lst.AddRange(item.ToList()));
                    // Groups by parent, so several runs under one text element lead to a single
                    // Span for that element.
                    var test = from v in lst
                               group v by v.Parent;
                    if (test != null)
                    {
                        // One undo batch covers the whole set of Span insertions, so a single undo
                        // reverts every wrap.
                        using (UndoBatch updateBatch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.Caps, false))
                        {
                            foreach (var item in test)
                            {
                                // item.Key is the text element that holds the runs; its parent
                                // must be a tag without logical text, the same test CanCaps
                                // applies.
                                ITagViewModel currentTag = item.Key.Parent as ITagViewModel;
                                if (currentTag != null && !currentTag.HasLogicalText)
                                {
                                    // Creates a Span whose structure element is made under the
                                    // tag's element and whose view model is parented to that tag.
                                    var structure = TagsRootViewModel.CreateViewModel(
                                    Infrastructure.StructureElement.CreateStructureElement(
                                        RoleMappedElement.Create(ElementType.Span),
                                            item.Key.Parent.StructureElement), item.Key.Parent)
                                            as StructureElementViewModel;

                                    // Order matters: the Span is first placed just before the text
                                    // element, and then the text element is moved into it. This
                                    // keeps the Span at the element's former position.
                                    item.Key.Drop(new List<IDragSource>() { structure }, DropPosition.Before, false);
                                    structure.Drop(new List<IDragSource>() { item.Key }, DropPosition.Into, false);
                                    structure.ActualText = ((TextElement)item.Key.StructureElement).Text.ToUpper();
                                    kids.Add(structure);
                                }
                            }
                        }
                        // Listeners are notified only when at least one Span was created, with all
                        // new Spans in one event.
                        if (kids.Count > 0)
                        {
                            DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(kids);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Caps", "Finish");
        }

        #endregion
        #region Properties/indexers
        /// <summary>
        /// The getter turns tabs, line feeds and carriage returns into spaces and returns empty for
        /// whitespace-only text. The setter splits the run only when edit mode is on, and it leaves
        /// edit mode in every case.
        /// </summary>
        public override string Caption
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_element.Text))
                {
                    return Regex.Replace(_element.Text, "\t|\n|\r", " ");
                }
                return string.Empty;
            }
            set
            {
                if (IsEdite)
                {
                    // Despite its name, oldValue holds the text the user committed, and newValue
                    // holds the run's current text.
                    string oldValue = value;
                    string newValue = Regex.Replace(_element.Text, "\t|\n|\r", " ");
                    if (oldValue != newValue)
                    {
                        // Splits at the first index where the committed text ends or differs. For
                        // example, a caption "Hello world" edited to "Hello" reaches i = 5, where
                        // i >= oldValue.Length, and splits into "Hello" and " world".
                        int i = 0;
                        for (; i < Caption.Length; i++)
                        {
                            if (i >= oldValue.Length || oldValue[i] != newValue[i])
                            {
                                SplitTextRun(i, true);
                                // Setting i to -1 before the break keeps the check below from
                                // splitting a second time.
                                i = -1;
                                break;
                            }
                        }
                        // Reached only when the loop found no difference, so i equals the caption
                        // length and the committed text starts with the whole caption and is
                        // longer. The split index then becomes the committed text's length without
                        // trailing whitespace.
                        if (i > 0 && i < oldValue.Length && newValue.EndsWith(" "))
                        {
                            i = oldValue.TrimEnd().Length;
                            SplitTextRun(i, true);
                        }
                    }
                }
                IsEdite = false;
                // Split's enabled state depends on the caption length, so it is re-evaluated after
                // every commit.
                SplitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Asks the element to split at indexToSplit and replaces this view model in its parent
        /// with view models for the first and last resulting elements, placed where this run was.
        /// It returns those two view models, or an empty list when Split returns null or an
        /// exception is logged.
        /// </summary>
        public List<IStructureViewModel> SplitTextRun(int indexToSplit, bool callBox)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "SplitTextRun", "Begin");
            List<IStructureViewModel> list = new List<IStructureViewModel>();
            using (var updateBatch = new UndoBatch(this, SataLiteResources.Operations.SplitTextRun, false))
            {
                try
                {
                    // indexToSplit counts characters in the run's text.
                    List<TextRunElement> textRuns = _element.Split(indexToSplit);
                    if (textRuns != null)
                    {
                        IStructureViewModel tr1 = TagsRootViewModel.CreateViewModel(textRuns.First(), Parent);
                        IStructureViewModel tr2 = TagsRootViewModel.CreateViewModel(textRuns.Last(), Parent);
                        // The selection from the physical view is cleared first. Otherwise this
                        // class's Drop override would drop the items in that list instead of the
                        // two new runs.
                        DocumentFactory.GetDocument().ListWhileSelectedFromPhysical.Clear();
                        // The new runs are inserted before this run, which is then detached, so
                        // siblings keep their order.
                        Drop(new List<IDragSource>() { tr1 as IDragSource, tr2 as IDragSource }, DropPosition.Before, false);
                        Detach();
                        list.Add(tr1);
                        list.Add(tr2);
                        //update model 
                        if (callBox)
                        {
                            var Model = ModelHandler.GetInstance(CyviDor.Model.Impl.ModelElementFactoryType.Impl);
                            PDFDocument doc = DocumentFactory.GetDocument();
                            if (Model != null && doc != null && doc.ChangesManager != null)
                            {
                                Model.UpdateSplitTextRunPartsBBoxes(StructureElement.ModelElement.GetModel(), doc.ChangesManager.GetSplitTextRunChanges());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "SplitTextRun", "Finish");
            return list;
        }

        public string SelectedText
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                RaisePropertyChanged(() => SelectedText);
            }
        }

        /// <summary>
        /// Shows the element's type name.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                return _element.Type.ToString();
            }
        }

        /// <summary>
        /// Bitmaps are cached by path in the shared _image dictionary, so the text-run icon is
        /// loaded only once.
        /// </summary>
        public override ImageSource Image
        {
            get
            {
                if (_image == null)
                {
                    _image = new Dictionary<string, BitmapImage>();
                }
                var path = "../Images/Textrun.png";
                if (!_image.Keys.Contains(path))
                {
                    _image[path] = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
                }
                return _image[path];
            }
        }

        /// <summary>
        /// Values that are not a TextRunElement, and the current value, are ignored, so no change
        /// notification fires for them.
        /// </summary>
        public override IStructureElement StructureElement
        {
            get
            {
                return _element;
            }
            set
            {
                if (_element != value && value is TextRunElement)
                {
                    _element = value as TextRunElement;
                    RaisePropertyChanged(() => StructureElement);
                }
            }
        }

        /// <summary>
        /// Returns null when no element is attached and empty when the element's text is null.
        /// </summary>
        public override string LogicalText
        {
            get
            {
                string text = null;
                if (_element != null)
                {
                    text = _element.Text ?? string.Empty;
                }
                return text;
            }
        }

        public override bool HasLogicalText
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Treats an Into drop as After, since a text run holds no children, so dropped items land
        /// beside the run. Text runs are placed directly, the runs of a text element are moved and
        /// their container detached, tags go to the parent, and untagged content is tagged.
        /// </summary>
        public override void Drop(object node, DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Drop", "Begin");
            try
            {
                mode = mode == DropPosition.Into ? DropPosition.After : mode;
                if (node is IList<IDragSource>)
                {
                    var newNodes = (node as IList<IDragSource>).ToList();
                    var doc = DocumentFactory.GetDocument();

                    // With MARKED_CONTENT excluded from the selection filter, a non-empty physical
                    // selection and stream order, the dropped items are replaced by the objects of
                    // that physical selection, in its order.
                    if(doc.SelectionFilterHelper != null &&
                        !SelectionTypeHelper.IncludeValue(doc.SelectionFilterHelper.CurrentSelectionType, SelectionType.MARKED_CONTENT)
                        && doc.ListWhileSelectedFromPhysical != null && doc.ListWhileSelectedFromPhysical.Count > 0 && doc.SelectionOrder == SelectionOrderType.STREAMOrder)
                    {
                        newNodes = new List<IDragSource>();
                        foreach (IModelElement modelEl in doc.ListWhileSelectedFromPhysical)
                        {
                            if (modelEl.GetObject() is IDragSource)
                                newNodes.Add(modelEl.GetObject() as IDragSource);
                        }
                        doc.ListWhileSelectedFromPhysical.Clear();
                    }

                    // Each node is inserted right after this run, so a reversed order restores the
                    // original one. For [A, B], inserting B gives "run, B" and then A gives "run,
                    // A, B".
                    if (mode == DropPosition.After)
                        newNodes.Reverse();

                    using (var updateBatch = new UndoBatch(this, SataLiteResources.Operations.DropTag, false))
                    {
                        // Only the first dropped tag splits the parent text at this run. Later
                        // tags are dropped After so they follow the earlier ones.
                        bool hasSplitted = false;
                        foreach (IDragSource source in newNodes)
                        {
                            if (source is TextViewModel) // This is a Textview structure element
                            {
                                IStructureViewModel textview = source as IStructureViewModel;
                                // The children are reversed for After for the same reason as the
                                // node list above.
                                if (mode == DropPosition.After)
                                    textview.Children.Reverse().ToList().ForEach(v => DropModeSwitch(v, mode));
                                else
                                    textview.Children.ToList().ForEach(v => DropModeSwitch(v, mode));
                                textview.Detach();
                            }
                            else
                            {
                                if (source is TextRunViewModel)
                                { // this is a textrun
                                    DropModeSwitch(source as IStructureViewModel, mode);
                                }
                                else if (source is IStructureViewModel) // this is a tag
                                {

                                    if (!hasSplitted)
                                    {
                                        hasSplitted = true;
                                        SplitText(mode);
                                    }
                                    else
                                        mode = DropPosition.After;

                                    ((StructureElementAbstractViewModel)Parent).DropModeSwitch(source as IStructureViewModel, mode);

                                }
                                else // This is an untagged content
                                {
                                    IUntaggedViewModel untagged = source as IUntaggedViewModel;
                                    TagUntaggedElement(untagged, mode);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            finally
            {
                AutoGenerated.AutoText = null;
                AutoGenerated.IsText = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "Drop", "Finish");
        }

        /// <summary>
        /// Built once and cached in _operations. It takes the base menu, points Create Tag straight
        /// at CreateTagCommand with no submenu, removes Tag Similar, and adds Split (Ctrl+Shift+X)
        /// and Caps.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    _operations = base.MenuOptions;

                    var temp = _operations.Where(oo => oo.Text == SataLiteResources.Operations.CreateTag).FirstOrDefault();
                    if (temp != null)
                    {
                        temp.Children.Clear();
                        temp.Command = CreateTagCommand;
                        temp.Image = new BitmapImage(new Uri("Images/tags.png", UriKind.RelativeOrAbsolute));
                    }
                    temp = _operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
                    if (temp != null)
                    {
                        _operations.Remove(temp);
                    }

                    Operation splitText = new Operation(SataLiteResources.Operations.SplitText);
                    splitText.Image = new BitmapImage(new Uri("Images/SPLITTEXT.png", UriKind.RelativeOrAbsolute));
                    splitText.AccessKey = "1";
                    splitText.Command = SplitCommand;
                    splitText.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    splitText.Key = Key.X;
                    splitText.Shortcut = "(Ctrl+Shift+X)";
                    splitText.ToolTip = RibbonButtons.SplitToolTip;
                    _operations.Add(splitText);
                    Operation caps = new Operation(SataLiteResources.Operations.Caps);
                    caps.Image = new BitmapImage(new Uri("Images/markcaps.png", UriKind.RelativeOrAbsolute));
                    caps.AccessKey = "2";
                    caps.Command = CapsCommand;
                    caps.ToolTip = RibbonButtons.CapsToolTip;
                    _operations.Add(caps);
                }
                return _operations;
            }
        }
        /// <summary>
        /// Gathers the sibling items from this run (Before) or from the next sibling (After) to the
        /// end of the parent's children and passes them to the parent's Drop with After. For
        /// children [a, run, b, c] with After, i becomes 2 and the list is [b, c].
        /// </summary>
        private void SplitText(DropPosition mode = DropPosition.After)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "SplitText", "Begin");
            try
            {

                // A run no longer among its parent's children yields -1 and nothing is moved.
                int i = Parent.Children.IndexOf(this);
                if (i > -1)
                {
                    List<IStructureViewModel> lst = new List<IStructureViewModel>();
                    i = mode == DropPosition.After ? i + 1 : i;
                    for (int j = i; j < Parent.Children.Count; j++)
                    {
                        lst.Add(Parent.Children[j]);
                    }

                    (Parent as IDropTarget).Drop(lst.Cast<IDragSource>().ToList(), DropPosition.After, false);
                    AutoGenerated.AutoText = null;
                    AutoGenerated.IsText = false;
                }

            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "SplitText", "Finish");
        }

        /// <summary>
        /// Reacts only to SelectedItems changes, and only while _menu is null. It refreshes Split's
        /// enabled state before the base handler runs.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            if (e.PropertyName == "SelectedItems" && null == _menu)
            {
                SplitCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        /// <summary>
        /// Any change in selection ends edit mode, so a pending Split is abandoned when the user
        /// selects elsewhere.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }

            set
            {
                base.IsSelected = value;
                if (IsEdite)
                    IsEdite = false;
            }
        }

        /// <summary>
        /// True when the run's text is not null, empty or whitespace only.
        /// </summary>
        public bool IsFontContent()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "IsFontContent", "Begin");
            bool content = false;
            if (_element != null)
            {
                content = !String.IsNullOrWhiteSpace(_element.Text) && _element.Text != "\n" && _element.Text != "\r";
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TextRunViewModel", "IsFontContent", "Finish");
            return content;
        }
        #endregion
    }
}
