/*
 * Turns a selection of page content into list structure (L, LI, Lbl and LBody tags) and adds a
 * menu command that appends list items to a selected list. CreateListFormSelection groups the
 * selected elements by line. ListOfListItem then splits each line into a label and a body and
 * nests lines into lists by the horizontal position of their labels. The result is built into the
 * tag tree inside one undo batch, splitting text runs where a label shares a run with body text,
 * and each list's numbering style is inferred from its first recognizable label. Command handlers
 * are static and act on the current tag root's selection rather than on an instance.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using MonitoredUndo;
using PropertyTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using Validation;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// View model for a list tag; it trims the inherited context menu and adds the insert-list-item
    /// operation.
    /// </summary>
    public class ListViewModel : StructureElementViewModel
    {
        /// <summary>
        /// Maps each numbering style name to a regex that recognizes a label of that style at the
        /// start of text. Lazy defers building each compiled Regex until DetectListStyle first
        /// needs it, and the table is shared by all instances. DetectListStyle returns the first
        /// matching entry in enumeration order, so an earlier entry wins over later ones that would
        /// also match.
        /// </summary>
        private static readonly Dictionary<string, Lazy<Regex>> RegexPatterns = new Dictionary<string, Lazy<Regex>>
        {
            { "Disc", new Lazy<Regex>(() => new Regex(@"^[•●◦]\s*", RegexOptions.Compiled)) },
            { "Circle", new Lazy<Regex>(() => new Regex(@"^[○o◯⚪⚫⬤]\s*", RegexOptions.Compiled)) },
            { "Square", new Lazy<Regex>(() => new Regex(@"^[▪■🔲⬛\uF0A7]\s*", RegexOptions.Compiled)) },
            { "Decimal", new Lazy<Regex>(() => new Regex(@"^\d+[\.\)]?\s*", RegexOptions.Compiled)) },
            { "UpperRoman", new Lazy<Regex>(() => new Regex(@"^(?=[IVXLCDM]+\b)[IVXLCDM]+[\.\)]?\s*", RegexOptions.Compiled)) },
            { "LowerRoman", new Lazy<Regex>(() => new Regex(@"^(?=[ivxlcdm]+\b)[ivxlcdm]+[\.\)]?\s*", RegexOptions.Compiled)) },
            { "UpperAlpha", new Lazy<Regex>(() => new Regex(@"^[A][\.\)]?\s*", RegexOptions.Compiled)) },
            { "LowerAlpha", new Lazy<Regex>(() => new Regex(@"^[a][\.\)]?\s*", RegexOptions.Compiled)) }
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewModel"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="parent">The parent.</param>
        public ListViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "ListViewModel", "Begin");
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "ListViewModel", "Finish");
        }

        /// <summary>
        /// Runs once before the type is first used, so the shared command exists before any menu is
        /// built; its execute and can-execute handlers read the current tag root's selection, not
        /// an instance.
        /// </summary>
        static ListViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "ListViewModel", "Begin");
            InsertListItemCommand = new DelegateCommand(InsertListItem, CanInsert);
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "ListViewModel", "Finish");
        }

        /// <summary>
        /// Built on first access and cached in _operations; later calls return the same list, so
        /// the removals and the addition below happen only once.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    _operations = base.MenuOptions;

                    // Merge, the tag-similar operation and Copy are removed from the inherited
                    // options; each removal is skipped when that option is absent.
                    var op = _operations.Where(oo => oo.Text == "Merge").FirstOrDefault();
                    if (op != null)
                    {
                        _operations.Remove(op);
                    }

                    op = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
                    if (op != null)
                    {
                        _operations.Remove(op);
                    }

                    op = _operations.Where(oo => oo.Text == "Copy").FirstOrDefault();
                    if (op != null)
                    {
                        _operations.Remove(op);
                    }

                    var op2 = new Operation(Operations.InsertListItem);
                    op2.Command = InsertListItemCommand;
                    op2.AccessKey = "4";
                    op2.Shortcut = "(Ctrl+I)";
                    op2.Key = Key.I;
                    op2.Modifiers = ModifierKeys.Control;
                    op2.Image = new BitmapImage(new Uri("Images/LI.png", UriKind.RelativeOrAbsolute));
                    op2.ToolTip = RibbonButtons.InsertLIToolTip;
                    _operations.Add(op2);

                }

                return _operations;
            }
        }

        /// <summary>
        /// Gets or sets the insert list item command.
        /// </summary>
        /// <value>The insert list item command.</value>
        public static DelegateCommand InsertListItemCommand { get; set; }

        /// <summary>
        /// Inserts the list item.
        /// </summary>
        private static void InsertListItem()
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "InsertListItem", "Begin");
            try
            {
                // Does nothing unless the first selected item is a list. The item is created
                // inside an undo batch named after the operation, and the selection change is
                // raised only after the batch closes. Exceptions are logged rather than rethrown.
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    var ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                    if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                    {
                        var lst = ms.SelectedItems.FirstOrDefault() as ListViewModel;

                        if (lst != null)
                        {
                            using (new UndoBatch(lst, Operations.InsertListItem, false))
                            {
                                CreateListItem(lst);
                            }

                            lst.RaiseSelectionChanged(true, true, true);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex);
            }

            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "InsertListItem", "Finish");
        }

        /// <summary>
        /// Creates an LI structure element under the list's element, wraps it in a view model and
        /// appends it as the list's last child. With isHighlighted true the selection is cleared
        /// and the new item alone becomes selected; CreateListFormSelection passes false, so bulk
        /// creation leaves the selection alone. Returns null when the created view model is not a
        /// ListItemViewModel, and nothing is appended then.
        /// </summary>
        internal static ListItemViewModel CreateListItem(ListViewModel list, bool isHighlighted = true)
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CreateListItem", "Begin");
            var result = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.LI), list.StructureElement), list) as ListItemViewModel;

            if (result != null)
            {
                list.DropModeSwitch(result, DropPosition.Append);

                if (isHighlighted)
                {
                    result.MultipleSelectionService.Clear();
                    result.IsSelected = result.IsUserSelected = isHighlighted;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CreateListItem", "Finish");
            return result;
        }

        /// <summary>
        /// Enables the command only when exactly one item is selected and it is a list; with zero
        /// or several selected items it returns false.
        /// </summary>
        private static bool CanInsert()
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CanInsert", "Begin");
            var result = false;

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count == 1)
                {
                    result = ms.SelectedItems.FirstOrDefault() is ListViewModel;
                }

            }
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CanInsert", "Finish");
            return result;
        }

        /// <summary>
        /// Only SelectedItems changes re-query the insert command and reach the base handler; other
        /// property changes are ignored here.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            if (e.PropertyName == "SelectedItems")
            {
                InsertListItemCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        /// <summary>
        /// Builds lists from the selected basic elements, but only in advanced mode; otherwise an
        /// information message is logged. All tree edits happen in one undo batch on the current
        /// tag root. IsFigureAParentOfXobject is set for the duration and reset in finally, even
        /// after an exception, which is logged rather than rethrown. lastSelectedTag serves as the
        /// insertion point when nothing is selected.
        /// </summary>
        public static void CreateListFormSelection(List<BasicElement> basics, IStructureViewModel lastSelectedTag, List<IStructureViewModel> lstTags = null)
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CreateListFormSelection", "Begin");
            try
            {
                if (DocumentFactory.IsAdvanced)
                {
                    StructureElementAbstractViewModel.IsFigureAParentOfXobject = true;
                    if (TagsRootViewModel.CurrentTagRoot != null && basics != null && basics.Count > 0)
                    {
                        var sameLineBasics = StructureViewModel.ElementsHasSameLine(basics, false);
                        ITreeModel lastCreatedTag = null;
                        using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.CreateList, false))
                        {
                            // Records with the change factory that each given tag goes from its
                            // current IsExpanded to false and from its current IsSelected to true,
                            // so these changes belong to the batch.
                            if (lstTags != null)
                                lstTags.ForEach(t => { DefaultChangeFactory.Current.OnChanging(t, "IsExpanded", t.IsExpanded, false); DefaultChangeFactory.Current.OnChanging(t, "IsSelected", t.IsSelected, true); });
                            List<BasicElement> notAddToList;

                            var isLeftToRight = DocumentFactory.GetDocument().isLefttoRight;
                            // Keys are (label anchor, parent item) pairs. A null parent marks a
                            // top-level list; otherwise the key is a nested list placed after that
                            // parent item. notAddToList receives elements that could not be placed
                            // in any label or body.
                            var listKeyValue = ListOfListItem(sameLineBasics, out notAddToList, isLeftToRight);

                            var lastItem = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();

                            // New lists are dropped below the first selected item, falling back to
                            // lastSelectedTag.
                            if (lastItem == null && lastSelectedTag != null)
                                lastItem = lastSelectedTag;

                            if (lastItem != null && listKeyValue != null && listKeyValue.Count > 0)
                            {
                                var dropList = new List<IDragSource>();

                                foreach (var item in listKeyValue)
                                {
                                    // For a nested key, the insertion point becomes the parent of
                                    // the view model of the parent item's last body element, so
                                    // the nested list follows that container. The key is skipped
                                    // when there is no such parent. A top-level key keeps the
                                    // current insertion point.
                                    if (item.Key != null && item.Key.Item2 != null && item.Key.Item2.Body.Count > 0)
                                    {
                                        lastItem = item.Key.Item2.Body.LastOrDefault().ViewModel as IStructureViewModel;

                                        if (lastItem?.Parent == null)
                                            continue;

                                        lastItem = lastItem.Parent;
                                    }

                                    var vm = RoleMappedElement.Create(ElementType.L);
                                    // The new L element is created under the insertion point's
                                    // parent, or under the insertion point itself when it has no
                                    // parent, and is then dropped below the insertion point.
                                    var parent = lastItem.Parent == null ? lastItem : lastItem.Parent;
                                    var listelement = Infrastructure.StructureElement.CreateStructureElement(vm, parent.StructureElement) as ListElement;
                                    var list = TagsRootViewModel.CreateViewModel(listelement, parent) as ListViewModel;
                                    dropList.Clear();
                                    dropList.Add(list);
                                    (lastItem as IDropTarget).Drop(dropList, DropPosition.Below, false);


                                    foreach (var listItem in item.Value)
                                    {
                                        if (notAddToList != null && notAddToList.Count > 0)
                                        {
                                            // Moves leftover elements into this item's body when
                                            // their Bottom is at most the item's Top and their Top
                                            // is at least the item's Bottom. Each moved element is
                                            // removed from notAddToList, so it is attached to one
                                            // item only.
                                            var missBasics = notAddToList.Where(annot => listItem.Top >= annot.LocationInformation.Bottom && annot.LocationInformation.Top >= listItem.Bottom)
                                                .ToList();
                                            if (missBasics != null && missBasics.Count > 0)
                                            {
                                                listItem.Body.AddRange(missBasics);
                                                missBasics.ForEach(annot => notAddToList.Remove(annot));
                                            }
                                        }


                                        // Each item gets an LI with Lbl and LBody children. The
                                        // label's elements are dropped into Lbl, and the body
                                        // elements go through HandelCreationOfLinkOrForm into
                                        // LBody.
                                        var lstItem = CreateListItem(list, false);

                                        if (lstItem != null)
                                        {

                                            var viewmodelLbl = ListItemViewModel.CreateLbl(lstItem, false);

                                            if (viewmodelLbl != null)
                                            {
                                                dropList.Clear();
                                                listItem.Lbl.ForEach(b => dropList.Add(b.ViewModel as IDragSource));
                                                (viewmodelLbl as IDropTarget).Drop(dropList, DropPosition.Append, false);

                                                var viewmodelLbody = ListItemViewModel.CreateLBody(lstItem, false);
                                                if (viewmodelLbody != null)
                                                {
                                                    dropList.Clear();
                                                    StructureViewModel.HandelCreationOfLinkOrForm(viewmodelLbody, listItem.Body.ToList());

                                                    // When line analysis found no label, the body's text
                                                    // is joined, stripped of leading whitespace and
                                                    // tested against a marker pattern. On a match, the
                                                    // first text run is split at Index + Length and its
                                                    // first part is dropped into Lbl. For "1. Intro" the
                                                    // digit alternative matches "1. " with Index 0 and
                                                    // Length 3, so the split is at 3. The Length > 0
                                                    // test rejects an empty match.
                                                    if (listItem.Lbl.Count == 0)
                                                    {
                                                        var txts = new StringBuilder();
                                                        listItem.Body.ForEach(t => txts.Append((t as TextRunElement)?.Text));
                                                        var tt = txts.ToString().TrimStart();
                                                        var pattern = @"^\W?^([•|˚|˙|\uF0A7])|([o]+\s)|[(]+(([0-9]*)|([\p{N}]*)|([a-zA-Z]*)?)+[)]|([\d]+(\)|\.|$|\s|\-|\‐))+(\s|$|)*|((([ivxlcdm]|[IVXLCDM]|^[a-zA-Z]((\.)[a-z]*)*)+(\)|\.|$|\-|\‐))*)+(\s|$|)*|(^[^\(]\W(\t|\s)?)";


                                                        var match = Regex.Match(tt, pattern);
                                                        if (match.Success && match.Length > 0)
                                                        {
                                                            var txts2 = listItem.Body.Where(bb => bb is TextRunElement).ToList();
                                                            if (txts2 != null && txts2.Count > 0)
                                                            {
                                                                var txt2 = txts2.FirstOrDefault() as TextRunElement;
                                                                if (txt2 != null)
                                                                {
                                                                    var length = match.Index + match.Length;
                                                                    var viewmodel = ((BasicElement)txt2).ViewModel as TextRunViewModel;
                                                                    if (length > 0 && match.Success && txt2.Splittable && viewmodel != null)
                                                                    {
                                                                        var lbody = new List<BasicElement>();
                                                                        var lbll = new List<BasicElement>();
                                                                        SplitTextRun(lbll, lbody, length, txt2, viewmodel);
                                                                        dropList.Clear();
                                                                        lbll.ForEach(b => dropList.Add(b.ViewModel as IDragSource));
                                                                        (viewmodelLbl as IDropTarget).Drop(dropList, DropPosition.Append, false);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // While the list's numbering is still None or
                                                // Unknown, it is inferred from this item's Lbl text,
                                                // so the first item whose label matches a style
                                                // fixes it. The assignment runs in its own undo
                                                // batch with an empty description.
                                                if (listelement.ListNumbering == "None" || listelement.ListNumbering == "Unknown")
                                                {
                                                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, string.Empty, false))
                                                        listelement.ListNumbering = DetectListStyle(ValidationUtilities.GetTextInTag(viewmodelLbl.StructureElement.ModelElement as ITag));
                                                }
                                            }
                                        }
                                    }

                                    // Remembers the last list created for a top-level key; it is
                                    // selected after the batch ends.
                                    if (item.Key != null && item.Key.Item2 == null)
                                        lastCreatedTag = list;
                                }
                            }
                        }

                        // After the batch, the untagged root's selection is cleared, the
                        // remembered list becomes the only selection, the tree is collapsed and
                        // the selection change is raised. None of this happens if no top-level
                        // list was created.
                        if (lastCreatedTag != null)
                        {
                            IStructureViewModel ifView = lastCreatedTag as IStructureViewModel;
                            var doc = DocumentFactory.GetDocument();
                            if (doc != null && doc.UntaggedRoot != null && doc.UntaggedRoot.ViewModel != null)
                                doc.UntaggedRoot.ViewModel.ClearAll();

                            ifView.MultipleSelectionService.Clear();
                            ifView.IsSelected = true;
                            StructureElementAbstractViewModel.CollapseCommand.Execute();
                            lastCreatedTag.RaiseSelectionChanged(true, true, true);
                        }
                    }
                }
                else
                {
                    LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information, true, false);
                }

            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex);
            }
            finally
            {
                StructureElementAbstractViewModel.IsFigureAParentOfXobject = false;
            }
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "CreateListFormSelection", "Finish");
        }

        /// <summary>
        /// Splits a text run at remainIndex, sending the first part's basic elements to lbl and the
        /// last part's to body; when the split yields no parts, the whole run goes to lbl. A run
        /// without a view model first gets one appended under the current tag root so it can be
        /// split. The first entry of the document's undo stack is described as a split during the
        /// split and then as CreateList afterwards.
        /// </summary>
        private static void SplitTextRun(List<BasicElement> lbl, List<BasicElement> body, int remainIndex, TextRunElement txtrun, TextRunViewModel txtview)
        {
            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "SplitTextRun", "Begin");
            if (txtview == null)
            {
                txtview = TagsRootViewModel.CreateViewModel(txtrun, DocumentFactory.GetDocument().CurrentTagRootViewModel) as TextRunViewModel;
                (DocumentFactory.GetDocument().CurrentTagRootViewModel as IDropTarget).Drop(new List<IDragSource>() { txtview }, DropPosition.Append, false);
            }

            var rr = UndoService.Current[DocumentFactory.GetDocument()].UndoStack.FirstOrDefault();
            if (rr != null) rr.Description = Operations.SplitTextRun;

            var tx = txtview.SplitTextRun(remainIndex, true).ToList();

            if (tx != null && tx.Count > 0)
            {
                lbl.AddRange(StructureViewModel.GetBasicElementsOfStructureElement(tx.FirstOrDefault()));
                body.AddRange(StructureViewModel.GetBasicElementsOfStructureElement(tx.LastOrDefault()));
            }
            else if (tx != null && tx.Count == 0)
            {
                lbl.Add(txtrun);
            }

            if (rr != null) rr.Description = Operations.CreateList;

            ActionLogger.GetInstance.Log("Structure", "ListViewModel", "SplitTextRun", "Finish");
        }

        /// <summary>
        /// Returns "Unknown" for null or blank text and "None" when no pattern matches. Otherwise
        /// it returns the key of the first RegexPatterns entry that matches the trimmed text. For
        /// example "• Apples" gives Disc and "2) Pears" gives Decimal.
        /// </summary>
        private static string DetectListStyle(string bulletText)
        {
            if (string.IsNullOrWhiteSpace(bulletText)) return "Unknown";

            bulletText = bulletText.Trim();

            foreach (var entry in RegexPatterns)
            {
                if (entry.Value.Value.IsMatch(bulletText))
                {
                    return entry.Key;
                }
            }

            return "None";
        }


        /// <summary>
        /// Flags each line and groups flagged lines into keyed lists. A line counts as a list item
        /// when its label starts with digits followed by non-word characters. A label starting with
        /// letters or a non-word character counts when CheckWithPrevious marks it or it has a
        /// non-word, word, non-word shape. A line inherits the previous flag when gaps and left
        /// anchors differ by less than 65536. Lines with a blank label and no image go to
        /// notAddToList, and the second pass groups lines the same way ProcessListItems does.
        /// </summary>
        private static Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> ListOfListItemOld(Dictionary<Tuple<int, int, int>, List<BasicElement>> sameLine, out List<BasicElement> notAddToList, bool isLeft)
        {
            var lstItems = new List<ListItem>();
            var mainList = new Dictionary<Tuple<Anchor, PDFList>, List<PDFList>>();
            notAddToList = new List<BasicElement>();
            var lstH = Int32.MinValue;
            ListItem lstListItem = null;
            var Y = 0;
            foreach (var line in sameLine)
            {
                SortBasicsByPosition(line.Value, isLeft);

                var item = new ListItem(line.Value);

                if (!item.IsImage && string.IsNullOrWhiteSpace(item.LabelString))
                {
                    notAddToList.AddRange(line.Value);
                    continue;
                }

                // The first line uses its key's Item3; later lines use the distance between this
                // line's Item2 and the previous line's Item3.
                var downTop = lstItems.Count == 0 ? line.Key.Item3 : Math.Abs(line.Key.Item2 - Y);

                var flag = Regex.IsMatch(item.LabelString, @"^\W*\d+\W+");

                if (Regex.IsMatch(item.LabelString, @"^\W*[A-Za-z]+\W") || Regex.IsMatch(item.LabelString, @"^\W"))
                {
                    item.CheckWithPrevious(lstListItem);
                    flag = item.IsList || Regex.IsMatch(item.LabelString, @"^\W\w+\W");
                }

                if (lstListItem != null && Math.Abs(lstH - downTop) < 65536 && Math.Abs(lstListItem.Anchor.Left - item.Anchor.Left) < 65536)
                    flag = lstListItem.IsList;

                lstH = downTop;
                lstListItem = item;
                Y = line.Key.Item3;
                item.IsList = flag;
                lstItems.Add(item);
            }


            Tuple<Anchor, PDFList> currentKey = null;
            foreach (var item in lstItems)
            {
                List<BasicElement> lbls, lbodys;

                if (item.IsList && LblAndLbody(item, notAddToList, out lbls, out lbodys))
                {
                    ListLocation(isLeft, lbls, lbodys, mainList, ref currentKey);
                }
                else if (currentKey != null && mainList.ContainsKey(currentKey))
                {
                    var lstlist = mainList[currentKey].LastOrDefault();

                    if (item.IsImage)
                    {
                        if (lstlist?.Lbl.FirstOrDefault()?.ModelElement is IImage || lstlist?.Lbl.FirstOrDefault()?.ModelElement is IXObject)
                        {
                            lstlist?.Lbl.AddRange(item.Basics);
                            continue;
                        }
                    }

                    lstlist?.Body.AddRange(item.Basics);
                }
            }

            return mainList;
        }

        /// <summary>
        /// Works in two passes: ExtractListItems flags each line as a list item or not, then
        /// ProcessListItems groups flagged lines into lists keyed by label anchor. notAddToList is
        /// created here and filled by both passes.
        /// </summary>
        private static Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> ListOfListItem(Dictionary<Tuple<int, int, int>, List<BasicElement>> sameLine, out List<BasicElement> notAddToList, bool isLeft)
        {
            var mainList = new Dictionary<Tuple<Anchor, PDFList>, List<PDFList>>();
            notAddToList = new List<BasicElement>();

            var lstItems = ExtractListItems(sameLine, isLeft, notAddToList);
            ProcessListItems(notAddToList, lstItems, mainList, isLeft);

            return mainList;
        }

        /// <summary>
        /// Builds one ListItem per line after ordering its elements for reading direction. Lines
        /// with neither an image nor label text go to notAddToList and reset Y to 0, so the next
        /// gap is measured from 0. downTop is the first line's Item3, and after that the absolute
        /// difference between this line's Item2 and Y. For example, Y 100 and Item2 112 give 12.
        /// lstH carries the previous gap so DetermineFlag can compare spacing.
        /// </summary>
        private static List<ListItem> ExtractListItems(Dictionary<Tuple<int, int, int>, List<BasicElement>> sameLine, bool isLeft, List<BasicElement> notAddToList)
        {
            var lstItems = new List<ListItem>();
            int lstH = Int32.MinValue;
            ListItem lstListItem = null;
            int Y = 0;

            foreach (var line in sameLine)
            {
                SortBasicsByPosition(line.Value, isLeft);

                var item = new ListItem(line.Value);

                if (!item.IsImage && string.IsNullOrWhiteSpace(item.LabelString))
                {
                    Y = 0;
                    notAddToList.AddRange(line.Value);
                    continue;
                }

                var downTop = lstItems.Count == 0 ? line.Key.Item3 : Math.Abs(line.Key.Item2 - Y);
                var flag = DetermineFlag(item, lstListItem, lstH, downTop, isLeft);

                lstH = downTop;
                lstListItem = item;
                Y = line.Key.Item3;
                item.IsList = flag;
                lstItems.Add(item);
            }

            return lstItems;
        }


        /// <summary>
        /// An image line or the first line is always a list item. Otherwise a digit label like "3.
        /// " passes the first test. A label starting with letters or a non-word character is
        /// re-checked against the previous item when gaps differ by less than 65536, and is
        /// accepted if CheckWithPrevious set IsList or the label looks like "(a)". When both the
        /// gap difference and the left-anchor difference are under 65536, the previous item's flag
        /// overrides everything above. An unflagged line gets a last chance: CheckWithPrevious, or
        /// a label identical to the previous one.
        /// </summary>
        private static bool DetermineFlag(ListItem listItem, ListItem lastListItem, int lastH, int downTop, bool isLeft)
        {
            bool flag = listItem.IsImage || lastListItem == null;

            if (!flag)
            {
                flag = Regex.IsMatch(listItem.LabelString, @"^\W*\d+\W+");

                if (Regex.IsMatch(listItem.LabelString, @"^\W*[A-Za-z]+\W") || Regex.IsMatch(listItem.LabelString, @"^\W"))
                {
                    if (Math.Abs(lastH - downTop) < 65536)
                    {
                        listItem.CheckWithPrevious(lastListItem);
                    }

                    flag = listItem.IsList || Regex.IsMatch(listItem.LabelString, @"^\W\w+\W");
                }


                if (lastListItem != null && Math.Abs(lastH - downTop) < 65536 && Math.Abs(lastListItem.Anchor.Left - listItem.Anchor.Left) < 65536)
                {
                    flag = lastListItem.IsList;
                }

                if (!flag && lastListItem != null)
                {
                    listItem.CheckWithPrevious(lastListItem);
                    flag = listItem.IsList || lastListItem.LabelString == listItem.LabelString;
                }
            }

            return flag;
        }

        /// <summary>
        /// Walks items in order, keeping currentKey as the list the last placed item joined. An
        /// item flagged as a list item with a non-empty label and body is placed by ListLocation.
        /// Any other item is appended to the last entry under currentKey: images go to that entry's
        /// label when the label starts with an image or XObject, and everything else goes to its
        /// body. Items before the first key are not placed anywhere.
        /// </summary>
        private static void ProcessListItems(List<BasicElement> notAddToList, List<ListItem> listItems, Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> mainList, bool isLeft)
        {
            Tuple<Anchor, PDFList> currentKey = null;

            foreach (var item in listItems)
            {
                if (item.IsList && LblAndLbody(item, notAddToList, out var lbls, out var lbodys))
                {
                    ListLocation(isLeft, lbls, lbodys, mainList, ref currentKey);
                }
                else if (currentKey != null && mainList.ContainsKey(currentKey))
                {
                    var lstlist = mainList[currentKey].LastOrDefault();

                    if (item.IsImage && (lstlist?.Lbl.FirstOrDefault()?.ModelElement is IImage || lstlist?.Lbl.FirstOrDefault()?.ModelElement is IXObject) == true)
                    {
                        lstlist?.Lbl.AddRange(item.Basics);
                        continue;
                    }

                    lstlist?.Body.AddRange(item.Basics);
                }
            }
        }
        /// <summary>
        /// Orders the elements with PositionComparer, then reverses them when isLeft is false.
        /// </summary>
        private static void SortBasicsByPosition(List<BasicElement> basics, bool isLeft)
        {
            basics.Sort(new PositionComparer());
            if (!isLeft) StructureElementViewModel.ReverseList(basics);
        }

        /// <summary>
        /// Skips items with an empty label or body. The first placed item opens a top-level key
        /// with its own anchor. Later items either open a nested key or rejoin an earlier key
        /// through UpdateKeyAndCheckList, and the item is then added under the resulting key.
        /// </summary>
        private static void ListLocation(bool isLeft, List<BasicElement> lbls, List<BasicElement> lbodys, Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> mainList, ref Tuple<Anchor, PDFList> key)
        {
            if (lbls?.Count == 0 || lbodys?.Count == 0) return;

            var anchor = CalculateAnchor(isLeft, lbls, lbodys);
            if (key == null) key = new Tuple<Anchor, PDFList>(anchor, null) as Tuple<Anchor, PDFList>;
            else UpdateKeyAndCheckList(mainList, ref key, anchor, isLeft);

            if (key != null) AddToMainList(mainList, key, lbls, lbodys, anchor);
        }

        /// <summary>
        /// The anchor spans the label horizontally. In left-to-right order it runs from the first
        /// label element's Left to the last one's Right; in reversed right-to-left order it runs
        /// from the last element's Left to the first one's Right.
        /// </summary>
        private static Anchor CalculateAnchor(bool isLeft, List<BasicElement> lbls, List<BasicElement> lbodys)
        {
            var firstBasic = lbls.FirstOrDefault();
            var lastBasic = lbls.LastOrDefault();
            return new Anchor(isLeft ? firstBasic.LocationInformation.Left : lastBasic.LocationInformation.Left, isLeft ? lastBasic.LocationInformation.Right : firstBasic.LocationInformation.Right);
        }

        /// <summary>
        /// If the new label starts past the current key's midpoint in reading direction (Left
        /// beyond it for left-to-right, Right short of it otherwise), a nested key is opened whose
        /// parent is the last item under the current key. Otherwise the most recent key overlapping
        /// the label is reused, or the first key when none overlaps. The incoming key was always
        /// stored by AddToMainList on an earlier call, so mainList[key] finds it.
        /// </summary>
        private static void UpdateKeyAndCheckList(Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> mainList, ref Tuple<Anchor, PDFList> key, Anchor anchor, bool isLeft)
        {
            int left = anchor.Left, right = anchor.Right;

            if ((isLeft && key.Item1.Midpoint < left) || (!isLeft && key.Item1.Midpoint > right))
            {
                key = new Tuple<Anchor, PDFList>(anchor, mainList[key].LastOrDefault());
            }
            else
            {
                key = FindMatchingKey(mainList, left, right);
                if (key == null) key = mainList.Keys.FirstOrDefault();
            }
        }

        /// <summary>
        /// Searches keys in reverse enumeration order for an anchor overlapping the open interval
        /// from anchorLeft to anchorRight; touching edges do not count. With a key anchor of 50 to
        /// 60, a label from 55 to 62 overlaps, but one from 60 to 70 does not, because 60 &lt; 60
        /// fails.
        /// </summary>
        private static Tuple<Anchor, PDFList> FindMatchingKey(Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> mainList, float anchorLeft, float anchorRight)
        {
            return mainList.Keys.Reverse().Where(k => k.Item1.Left < anchorRight && anchorLeft < k.Item1.Right).FirstOrDefault();
        }

        /// <summary>
        /// Wraps the label, body and anchor in a PDFList whose Parent is the key's parent item,
        /// then appends it to the key's list, creating that list on first use.
        /// </summary>
        private static void AddToMainList(Dictionary<Tuple<Anchor, PDFList>, List<PDFList>> mainList, Tuple<Anchor, PDFList> key, List<BasicElement> lbls, List<BasicElement> lbodys, Anchor anchor)
        {
            var lst = new PDFList { Lbl = lbls, Body = lbodys, Anchor = anchor, Parent = key.Item2 };
            if (mainList.ContainsKey(key)) mainList[key].Add(lst);
            else mainList[key] = new List<PDFList> { lst };
        }

        /// <summary>
        /// Moves the label elements out of listItem.Basics into lbls and treats what remains as the
        /// body. If nothing remains, the label elements are put back into Basics and the body stays
        /// empty, so the result is false and ProcessListItems appends those elements to the
        /// previous item instead. Returns true only when both label and body are non-empty.
        /// </summary>
        private static bool LblAndLbody(ListItem listItem, List<BasicElement> notAddToList, out List<BasicElement> lbls, out List<BasicElement> lbodys)
        {
            lbls = new List<BasicElement>();
            lbodys = new List<BasicElement>();

            if (listItem.IsImage)
            {
                HandleImageCase(listItem, lbls, notAddToList);
            }
            else
            {
                HandleTextCase(listItem, lbls, lbodys, notAddToList);
            }

            if (listItem.Basics.Count > 0)
            {
                lbodys.AddRange(listItem.Basics);
            }
            else
            {
                listItem.Basics.AddRange(lbls);
            }

            return lbls.Count > 0 && lbodys.Count > 0;
        }


        /// <summary>
        /// Takes the leading images and XObjects as the label and removes them from Basics. Blank
        /// text runs among them move to notAddToList, and the walk stops at the first other
        /// element. It iterates a copy because Basics changes inside the loop.
        /// </summary>
        private static void HandleImageCase(ListItem listItem, List<BasicElement> lbls, List<BasicElement> notAddToList)
        {
            foreach (var b in listItem.Basics.ToList())
            {
                if (b.ModelElement is IImage || b.ModelElement is IXObject)
                {
                    lbls.Add(b);
                }
                else if (b is TextRunElement t && string.IsNullOrWhiteSpace(t.Text))
                {
                    listItem.Basics.Remove(t);
                    notAddToList.Add(t);
                    continue;
                }
                else break;
                listItem.Basics.Remove(b);
            }
        }

        /// <summary>
        /// Consumes LabelString across the line's text runs through HandleTextRun. Once the label
        /// text is used up, further blank runs join the label only while a label exists and no body
        /// part has been split off. The first non-blank run, or any run after a split, ends the
        /// walk and stays in Basics as body.
        /// </summary>
        private static void HandleTextCase(ListItem listItem, List<BasicElement> lbls, List<BasicElement> lbodys, List<BasicElement> notAddToList)
        {
            var lbl = listItem.LabelString;

            foreach (var b in listItem.TextRuns.ToList())
            {
                if (string.IsNullOrWhiteSpace(lbl))
                {
                    if (!string.IsNullOrWhiteSpace(b.Text) || lbls.Count <= 0 || lbodys.Count != 0) break;

                    listItem.Basics.Remove(b);
                    lbls.Add(b);
                    continue;
                }

                lbl = HandleTextRun(listItem, lbls, lbl, b, lbodys, notAddToList);
            }
        }

        /// <summary>
        /// Removes the run from Basics and matches it against the remaining label text. A run that
        /// is blank after trimming goes to notAddToList. A run whose trimmed length fits goes
        /// wholly to the label and shortens lblText by that length. A longer run is split at
        /// lblText.Length when splittable, or otherwise goes wholly to the label, and lblText
        /// becomes empty. For example, with LabelString "1." a run "1. Intro" has trimmed length 8
        /// &gt; 2, so it is split at index 2 into a label part and a body part.
        /// </summary>
        private static string HandleTextRun(ListItem listItem, List<BasicElement> lbls, string lblText, TextRunElement textRun, List<BasicElement> lbodys, List<BasicElement> notAddToList)
        {
            listItem.Basics.Remove(textRun);
            var txt = textRun.Text.Trim();

            if (txt.Length == 0)
            {
                notAddToList.Add(textRun);
            }
            else if (txt.Length <= lblText.Length)
            {
                lbls.Add(textRun);
                lblText = lblText.Substring(txt.Length);
            }
            else
            {
                if (textRun.Splittable)
                {
                    var viewmodel = textRun.ViewModel as TextRunViewModel;
                    SplitTextRun(lbls, lbodys, lblText.Length, textRun, viewmodel);
                }
                else
                {
                    lbls.Add(textRun);
                }
                lblText = string.Empty;
            }

            return lblText;
        }
    }
}
