/*
 * Builds table-of-contents tagging in the PDF structure tree. It serves both a single new TOCI
 * entry added to a selected TOC and a full TOC hierarchy inferred from selected page content.
 * CreateTOCFormSelection groups the selected elements into lines, hands them to ListOfTOCi, and
 * gets back groups of entries keyed by indent position and parent entry. It then turns each group
 * into a TOC tag holding TOCI, Reference and optional Lbl tags, all inside one undo batch. The
 * static InsertTOCICommand and the shared TagsRootViewModel.CurrentTagRoot selection tie the menu
 * option, CanInsert and InsertTOCI together, and selection changes refresh the command's enabled
 * state.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure {
   /// <summary>
   /// View model for a TOC tag that adds a TOCI-insertion menu option and the static logic for
   /// building TOCs from selected content.
   /// </summary>
   public class TableOfContentViewModel : LeaderContainerViewModel
   {
      /// <summary>
      /// Runs once per type, so every TableOfContentViewModel instance shares the same
      /// InsertTOCICommand and its CanInsert check.
      /// </summary>
      static TableOfContentViewModel()
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "TableOfContentViewModel", "Begin");
         // The command reads the global current tag root rather than any instance, which is why
         // both delegates can be static.
         InsertTOCICommand = new DelegateCommand(InsertTOCI, CanInsert);
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "TableOfContentViewModel", "Finish");
      }

      public TableOfContentViewModel(IStructureElement modelElement, IStructureViewModel parent)
         : base(modelElement, parent)
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "TableOfContentViewModel", "Begin");
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "TableOfContentViewModel", "Finish");
      }

      /// <summary>
      /// Builds the menu list lazily on first access and returns the same list afterwards, so later
      /// changes to the base options are not picked up by this instance.
      /// </summary>
      public override List<Operation> MenuOptions
      {
         get
         {
            if (_operations == null)
            {
               // The list from the base class is modified in place, removing one entry and
               // appending another.
               _operations = base.MenuOptions;
               // Removes the TagSimilar entry if present; when it is absent nothing is removed and
               // the TOCI entry is still appended.
               Operation removeOptions = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
               if (removeOptions != null)
               {
                  _operations.Remove(removeOptions);
               }

               // The InsertTOCI entry is bound to Ctrl+O with access key 6 and runs the shared
               // static command.
               Operation insertTOCIO = new Operation(Operations.InsertTOCI);
               insertTOCIO.Command = InsertTOCICommand;
               insertTOCIO.AccessKey = "6";
               insertTOCIO.Shortcut = "(CTRL+O)";
               insertTOCIO.Key = Key.O;
               insertTOCIO.Modifiers = ModifierKeys.Control;
               insertTOCIO.ToolTip = RibbonButtons.InsertTOCIToolTip;
               insertTOCIO.Image = new BitmapImage(new Uri("Images/TOCI.png", UriKind.RelativeOrAbsolute));
               _operations.Add(insertTOCIO);
            }

            return _operations;
         }
      }

      /// <summary>
      /// Public and settable, so the static constructor's instance can be replaced from outside;
      /// OnMultipleSelectionServicePropertyChanged raises CanExecuteChanged on whatever instance is
      /// stored here.
      /// </summary>
      public static DelegateCommand InsertTOCICommand { get; set; }

      /// <summary>
      /// Adds one TOCI under the selected TOC when exactly one tag is selected; with zero or
      /// several selected tags it does nothing but log.
      /// </summary>
      private static void InsertTOCI()
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "InsertTOCI", "Begin");
         if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null 
            && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
         {
            // The undo batch is opened before the type check, so a selected item that is not a TOC
            // still opens and closes an empty batch.
            using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.InsertTOCI, false))
            {
               TableOfContentViewModel toc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableOfContentViewModel;
               if (toc != null)
               {
                  CreateTOCI(toc);
               }
            }

            // Selection-changed is raised after the batch is disposed, whether or not a TOCI was
            // created.
            TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged();
         }

         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "InsertTOCI", "Finish");
      }

      /// <summary>
      /// Creates a TOCI model element under the TOC's structure element, wraps it in a view model
      /// and adds it as the TOC's last child. Returns null when the created view model is not a
      /// TableOfContentItemViewModel, and nothing is dropped or selected in that case.
      /// </summary>
      internal static TableOfContentItemViewModel CreateTOCI(TableOfContentViewModel toc, bool isHighlighted = true)
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CreateTOCI", "Begin");
         TableOfContentItemViewModel vm = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TOCI), toc.StructureElement), toc) as TableOfContentItemViewModel;
         if (vm != null)
         {
            // DropModeSwitch with Add attaches the new view model to the TOC's children; without
            // it the element exists only as a model object.
            toc.DropModeSwitch(vm, DropPosition.Add);
            // When highlighting, the shared multiple selection is cleared first so the new TOCI
            // becomes the only selected item; passing false leaves the current selection
            // untouched.
            if (isHighlighted)
            {
               vm.MultipleSelectionService.Clear();
               vm.IsSelected = vm.IsUserSelected = isHighlighted;
            }
         }

         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CreateTOCI", "Finish");
         return vm;
      }

      /// <summary>
      /// Applies the same guard as InsertTOCI and additionally requires that the single selected
      /// item is a TableOfContentViewModel, so the command is enabled only when InsertTOCI would
      /// actually insert.
      /// </summary>
      private static bool CanInsert()
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CanInsert", "Begin");
         bool validate = false;
         if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null 
            && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
         {
            validate = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() is TableOfContentViewModel;
         }

         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CanInsert", "Finish");
         return validate;
      }

      /// <summary>
      /// Creates the TOC form selection.
      /// </summary>
      /// <param name="basics">The basic selected items.</param>
      /// <param name="lastSelectedTag">The last selected tag.</param>
      /// <param name="lstTags">The selected tags.</param>
      public static void CreateTOCFormSelection(List<BasicElement> basics, IStructureViewModel lastSelectedTag, List<IStructureViewModel> lstTags = null)
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CreateTOCFormSelection", "Begin");
         // Only runs in advanced document mode; otherwise it just logs an informational message
         // and creates nothing.
         if (DocumentFactory.IsAdvanced)
         {
            try
            {
               // Empty or null input and a missing tag root both skip all work, so no undo batch
               // is opened.
               if (TagsRootViewModel.CurrentTagRoot != null && basics != null && basics.Count > 0)
               {
                  // Groups the selected elements into lines, producing the dictionary that
                  // ListOfTOCi reads line by line.
                  var dic = StructureViewModel.ElementsHasSameLine(basics, true);
                  bool isLeft = DocumentFactory.GetDocument().isLefttoRight;
                  List<BasicElement> notAddToTOC;
                  // Returns TOC groups keyed by (indent position, parent entry) and fills
                  // notAddToTOC with lines that were set aside, which are matched to entries
                  // further down.
                  var lstTOCi = ListOfTOCi(dic, out notAddToTOC, isLeft);
                  // Holds the TOC made for a top-level group (parent entry null); it is selected
                  // after the batch closes.
                  ITreeModel ctoc = null;

                  using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.InsertTOC, false))
                  {
                     // For each supplied tag, a change from its current IsExpanded to false and
                     // from its current IsSelected to true is recorded in the open undo batch.
                     if (lstTags != null)
                     {
                        lstTags.ForEach(t =>
                        {
                           DefaultChangeFactory.Current.OnChanging(t, "IsExpanded", t.IsExpanded, false);
                           DefaultChangeFactory.Current.OnChanging(t, "IsSelected", t.IsSelected, true);
                        });
                     }

                     // The new TOC is placed relative to the current single selection, falling
                     // back to the caller's last selected tag when nothing is selected.
                     var lastTag = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                     if (lastTag == null && lastSelectedTag != null)
                        lastTag = lastSelectedTag;


                     if (lastTag != null && lstTOCi != null && lstTOCi.Count > 0)
                     {
                        List<IDragSource> dropList = new List<IDragSource>();

                        // Each group becomes one TOC tag whose TOCI children are the group's
                        // entries, in the group's list order.
                        foreach (var tocs in lstTOCi)
                        {
                           // A nested group (its key has a parent entry with references) is placed
                           // next to that parent's content instead of next to the selection.
                           if (tocs.Key != null && tocs.Key.Item2 != null && tocs.Key.Item2.Reference.Count > 0)
                           {
                              // Starts from the view model of the parent entry's last reference
                              // element and walks up its parents until it reaches a tag of type
                              // Reference. The walk also stops at a null StructureElement or
                              // ModelElement; a null lastTag skips the whole group.
                              lastTag = tocs.Key.Item2.Reference.LastOrDefault().ViewModel as IStructureViewModel;
                              while (lastTag != null && lastTag.StructureElement != null && lastTag.StructureElement.ModelElement != null &&
                                 lastTag.StructureElement.ModelElement.GetElementType() != ElementType.Reference)
                              {
                                 lastTag = lastTag.Parent;
                              }

                              if (lastTag == null)
                                 continue;
                           }
                           ITag tagModelTOC = RoleMappedElement.Create(ElementType.TOC);
                           // When lastTag has no parent, the new TOC's structure element is
                           // created under lastTag itself, but it is still dropped after lastTag.
                           IStructureViewModel lastTagParent = lastTag.Parent == null ? lastTag : lastTag.Parent;
                           TableOfContentViewModel toc = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(tagModelTOC, lastTagParent.StructureElement), lastTagParent) as TableOfContentViewModel;
                           dropList.Clear();
                           dropList.Add(toc);
                           // InsertAfter puts the TOC directly after lastTag as its sibling. For a
                           // nested group this lands the TOC right after the parent entry's
                           // Reference tag.
                           lastTag.Drop(dropList, DropPosition.InsertAfter);
                           foreach (var toci in tocs.Value)
                           {
                              // Add the remaining annotAnnotation element without text
                              if (notAddToTOC != null && notAddToTOC.Count > 0)
                              {
                                 // Uses the vertical middle of the entry to attach set-aside
                                 // elements that sit on the same visual line.
                                 var mid = (toci.Top + toci.Bottom) / 2;
                                 // Matches set-aside elements on the same page whose span contains
                                 // the midpoint, with Top above Bottom. For an entry with Top 700
                                 // and Bottom 680 the midpoint is 690, so an element spanning 695
                                 // to 685 matches.
                                 var lstReferenceNotAdd = notAddToTOC.Where(annot => annot.LocationInformation.Top > mid && mid > annot.LocationInformation.Bottom && toci.PageNumber == annot.PageNumber).ToList();
                                 if (lstReferenceNotAdd != null && lstReferenceNotAdd.Count > 0)
                                 {
                                    lstReferenceNotAdd.ForEach(bb =>
                                    {
                                       // Matched annotations go into the entry's annotation list
                                       // and any other element into its references. Each is
                                       // removed from notAddToTOC, so it is attached to at most
                                       // one entry.
                                       if (bb is AnnotationElement)
                                          toci.Annot.Add(bb);
                                       else
                                          toci.Reference.Add(bb);
                                       notAddToTOC.Remove(bb);
                                    });
                                 }
                              }

                              TableOfContentItemViewModel itemTOC = CreateTOCI(toc);
                              if (itemTOC != null)
                              {
                                 // Each TOCI gets a Reference tag, and the entry's content is
                                 // moved into that tag.
                                 ITag tagModelTOCi = RoleMappedElement.Create(ElementType.Reference);
                                 IStructureViewModel vmTOCI = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(tagModelTOCi, itemTOC.StructureElement), itemTOC);
                                 dropList.Clear();
                                 dropList.Add(vmTOCI);
                                 // The TOCI itself is created highlighted by CreateTOCI, so the
                                 // selection moves to each new TOCI in turn.
                                 itemTOC.Drop(dropList, DropPosition.Add, false);


                                 dropList.Clear();
                                 // Annotations found among the references are copied into the
                                 // annotation list and left out of dropList. They are not removed
                                 // from Reference.
                                 toci.Reference.ForEach(t =>
                                 {
                                    if (t is AnnotationElement)
                                    {
                                       toci.Annot.Add(t);
                                       return;
                                    }

                                    dropList.Add(t.ViewModel as IDragSource);
                                 });
                                 // Reversing and then inserting each at index 0 keeps the
                                 // annotations in their original order ahead of the text. Annot
                                 // [a1, a2] becomes [a2, a1], and the two inserts give [a1, a2,
                                 // r1, ...].
                                 toci.Annot.Reverse();
                                 toci.Annot.ForEach(a =>
                                    {
                                       dropList.Insert(0, a.ViewModel as IDragSource);
                                 });
                                 // With annotations, the content is wrapped in a Lbl
                                 if(toci.Annot.Count > 0)
                                 {
                                    // An Lbl tag is created under the Reference tag and all
                                    // gathered content is dropped into the Lbl instead of the
                                    // Reference.
                                    ITag tagModelLBL = RoleMappedElement.Create(ElementType.Lbl);
                                    IStructureViewModel vmLBL = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(tagModelLBL, vmTOCI.StructureElement), vmTOCI);
                                    vmTOCI.Drop(new List<IDragSource>() { vmLBL }, DropPosition.Add);
                                    vmLBL.Drop(dropList, DropPosition.Add);
                                 } else
                                 vmTOCI.Drop(dropList, DropPosition.Add);
                              }
                           }
                           // Only a top-level group (parent entry null) sets ctoc; when several
                           // exist, the last one processed wins.
                           if(tocs.Key != null && tocs.Key.Item2 == null )
                              ctoc = toc;
                        }

                     }
                  }

                  // Runs after the undo batch is disposed, so the clearing, selection and collapse
                  // below are not part of that batch.
                  if (ctoc != null)
                  {
                     PDFDocument document = DocumentFactory.GetDocument();
                     if (document != null && document.UntaggedRoot != null && document.UntaggedRoot.ViewModel != null)
                     {
                        // Clears the untagged root's view model.
                        document.UntaggedRoot.ViewModel.ClearAll();
                     }
                     IStructureViewModel uis = ctoc as IStructureViewModel;
                     // Makes the top-level TOC the only selected tag, then runs the shared
                     // collapse command and notifies listeners of the selection change.
                     uis.MultipleSelectionService.Clear();
                     uis.IsSelected = true;
                     StructureElementAbstractViewModel.CollapseCommand.Execute();
                     ctoc.RaiseSelectionChanged();
                  }
               }
            }
            catch (Exception ex)
            {
               // Any exception from grouping, tag creation or dropping ends the operation here and
               // is logged. The using block has already disposed the undo batch by then.
               LogManager.WriteMessage(ex, true);
            }
         }
         else
         {
            LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information);
         }
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "CreateTOCFormSelection", "Finish");
      }

      /// <summary>
      /// Called when the structures multiple selection service property changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
      public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
         // Only SelectedItems changes are handled; for any other property the base handler is not
         // called either.
         if (e.PropertyName == "SelectedItems")
         {
            // Makes the shared InsertTOCI command re-run CanInsert so the menu entry enables or
            // disables with the new selection.
            InsertTOCICommand.RaiseCanExecuteChanged();
            base.OnMultipleSelectionServicePropertyChanged(sender, e);
         }
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
      }

      #region TOCi methods
      /// <summary>
      /// Devide list of IStructureViewModel to separate columns
      /// </summary>
      /// <param name="dic">Original Dictionary</param>
      /// <param name="notAddToTOC">Elements not added to the TOC</param>
      /// <param name="isLeft">is left to right</param>
      /// <returns></returns>
      private static Dictionary<Tuple<int, PDFTOC>, List<PDFTOC>> ListOfTOCi(Dictionary<Tuple<int, int, int>, List<BasicElement>> dic, out List<BasicElement> notAddToTOC, bool isLeft)
      {
         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "ListOfTOCi", "Begin");
         // Keys pair an indent position with the parent entry, null for the top level. Each value
         // lists the entries at that level in the order their lines were read.
         Dictionary<Tuple<int, PDFTOC>, List<PDFTOC>> dicTOC = new Dictionary<Tuple<int, PDFTOC>, List<PDFTOC>>();
         Tuple<int, PDFTOC> tempTuple;
         PDFTOC currentTOC = null;
         notAddToTOC = new List<BasicElement>();
         // Lines are consumed in the order the dictionary yields them, and each decision depends
         // on currentTOC, the entry made from the previous accepted line.
         foreach (var item in dic.Values)
         {
            var lst = item.ToList();
            // For right-to-left documents the line is reversed before first and last are picked.
            if (!isLeft)
            {
               StructureElementViewModel.ReverseList(lst);
            }
            // first and last are the outermost text runs with visible text; annotations and blank
            // runs are ignored when measuring the line.
            var lstElement = lst.Where(bb => bb is TextRunElement && !string.IsNullOrWhiteSpace((bb as TextRunElement).Text));
            BasicElement first = lstElement.FirstOrDefault();
            BasicElement last = lstElement.LastOrDefault();

            BasicElement annot = lst.FirstOrDefault(l => l is AnnotationElement);

            // Matches text that starts with two or more dots, or two or more ellipsis characters,
            // each optionally followed by whitespace, such as ". . . 12".
            string pattern = @"^([.]\s*){2,}|^([…]\s*){2,}";
            // A line with no visible text is set aside. So is a line without an annotation whose
            // first run is a dot leader while no entry exists yet. Set-aside lines can later be
            // attached to an entry by position.
            if (first == null || (annot == null && first != null && Regex.IsMatch((first as TextRunElement).Text, pattern) && currentTOC == null))
            {
               notAddToTOC.AddRange(lst);
               continue;
            }

            // The indent is the left edge of the first text run for left-to-right text, or the
            // right edge for right-to-left text.
            int currentLeftRight;
            if (isLeft)
            {
               currentLeftRight = first.LocationInformation.Left;
            }
            else
            {
               currentLeftRight = first.LocationInformation.Right;
            }
            if (currentTOC != null)
            {

               // The previous entry's last reference is compared with this line's last run to spot
               // a wrapped continuation line.
               var lastOfPreRefer = currentTOC.Reference.LastOrDefault();
               // In left-to-right text a deeper level means a larger Left, and the threshold used
               // for a new level is more than 65536 units beyond the current entry's indent.
               if (isLeft)
               {
                  // case : Header is current
                  //                     \                   
                  //                      \. . . . . . . . . currentTOC
                  //                   /         \          
                  //         LastOfPreRefer     last of current list

                  if (lastOfPreRefer != null && last != null &&
                     lastOfPreRefer.LocationInformation.Right < last.LocationInformation.Right && currentTOC.LeftRight < currentLeftRight - 65536)
                  {
                     // Reached when the previous entry ends left of where this line ends and this
                     // line is indented more than 65536 past the entry; the line is appended to
                     // the same entry rather than starting a new one.
                     currentTOC.Reference.AddRange(lst);
                     continue;
                  }
                  // case new tab bigger than 0.998 inches~header
                  if (currentTOC.LeftRight < currentLeftRight - 65536)
                  {
                     // A larger indent starts a new level. The new group key pairs this line's
                     // indent with the current entry as parent, and an existing key with the same
                     // values is overwritten.
                     tempTuple = new Tuple<int, PDFTOC>(currentLeftRight, currentTOC);
                     currentTOC = new PDFTOC(lst) { Parent = currentTOC, LeftRight = currentLeftRight };
                     dicTOC[tempTuple] = new List<PDFTOC>() { currentTOC };
                     continue;
                  }
                  // case : none of Header is current Or currentleft == previousleft Or 0 <currentleft - preleft < 0.998 inches
                  // so need to check the current have same header with pre or not ?? 
                  // Before
                  //                    |-------> pre
                  //                    |
                  //                    |-------> currentTOC

                  //                       |-------> pre
                  //                       |-------> currentTOC

                  //                          |-------> pre
                  //                    |
                  //                    |-------> currentTOC

                  //                    |-------> pre
                  //                       |-------> currentTOC

                  if (currentTOC.LeftRight == currentLeftRight || Math.Abs(currentTOC.LeftRight - currentLeftRight) <= 65536
                     || (currentTOC.Parent != null && currentTOC.Parent.LeftRight < currentLeftRight))
                  {
                     // Reached when the indent is within 65536 of the current entry, or deeper
                     // than its parent's indent; the line is treated as a sibling of the current
                     // entry under the same parent. Example: after A at 100000 and B at 200000
                     // under A, C at 200000 looks up key (200000, A).
                     tempTuple = new Tuple<int, PDFTOC>(currentTOC.LeftRight, currentTOC.Parent);
                     if (dicTOC.Keys.Contains(tempTuple))
                     {
                        // case 1
                        //                   \. . . . . . . . . currenTOC
                        //              |
                        //              |
                        //              |----------------------header
                        currentTOC = new PDFTOC(lst) { Parent = currentTOC.Parent, LeftRight = tempTuple.Item1 };
                        dicTOC[tempTuple].Add(currentTOC);
                     }
                     else
                     {
                        //                    \. . . . . . . . .currentTOC
                        //        \
                        //            \
                        //               \------------------------new header
                        tempTuple = dicTOC.Keys.FirstOrDefault();
                        if (tempTuple != null)
                        {
                           currentTOC = new PDFTOC(lst) { Parent = tempTuple.Item2, LeftRight = currentLeftRight };
                           dicTOC[tempTuple].Add(currentTOC);
                        }
                     }
                  }
                  else
                  {
                     // An outdent past the parent searches the groups from last to first for one
                     // recorded at exactly this indent. Example: D at 100000 after C at 200000
                     // matches key (100000, null) and becomes a top-level sibling of A.
                     tempTuple = dicTOC.Keys.Reverse().Where(k => k.Item1 == currentLeftRight).FirstOrDefault();
                     // Without an exact indent match the line falls back to the first group in the
                     // dictionary.
                     if (tempTuple == null)
                     tempTuple = dicTOC.Keys.FirstOrDefault();
                     if (tempTuple != null)
                     {
                        currentTOC = new PDFTOC(lst) { Parent = tempTuple.Item2, LeftRight = currentLeftRight };
                        dicTOC[tempTuple].Add(currentTOC);
                     }
                  }
               }
               else
               {
                  //                    |     last                  pre Line
                  //                    |-------> LastOfPreRefer 
                  //                    |               
                  //   currentContent---|-------last---> current Line

                  if (lastOfPreRefer != null && last != null && lastOfPreRefer.LocationInformation.Left > last.LocationInformation.Left &&
                     currentTOC.LeftRight > currentLeftRight + 65536)
                  {
                     currentTOC.Reference.AddRange(lst);
                     continue;
                  }

                  // case new tab bigger than 0.998 inches~header
                  if (currentTOC.LeftRight > currentLeftRight + 65536)
                  {
                     // Mirrors the left-to-right case: more than 65536 deeper starts a new nested
                     // group with the current entry as parent.
                     tempTuple = new Tuple<int, PDFTOC>(currentLeftRight, currentTOC);
                     currentTOC = new PDFTOC(lst) { Parent = currentTOC, LeftRight = currentLeftRight };
                     dicTOC[tempTuple] = new List<PDFTOC>() { currentTOC };
                     continue;
                  }

                  // case : none of Header is current Or currentleft == previousleft Or 0 <currentleft - preleft < 0.998 inches
                  //swap screen left --> right
                  // so need to check the current have same header with pre or not ??

                  // |                     |
                  // |           |---------|-----> current TOC
                  // |           |
                  // |-----------|-----> pre TOC
                  // |
                  // |

                  if (currentTOC.LeftRight == currentLeftRight || Math.Abs(currentTOC.LeftRight - currentLeftRight) <= 65536
                     || (currentTOC.Parent != null && currentTOC.Parent.LeftRight > currentLeftRight))
                  {
                     // Within tolerance, or still deeper than the parent (a smaller position in
                     // right-to-left text), the line becomes a sibling under the current entry's
                     // parent.
                     tempTuple = new Tuple<int, PDFTOC>(currentTOC.LeftRight, currentTOC.Parent);
                     if (dicTOC.Keys.Contains(tempTuple))
                     {
                        // case 1
                        //                         |
                        //                         |
                        //  currenTOC---------/</header 
                        //             |
                        //             |
                        currentTOC = new PDFTOC(lst) { Parent = currentTOC.Parent, LeftRight = tempTuple.Item1 };
                        dicTOC[tempTuple].Add(currentTOC);
                     }
                     else
                     {
                        //                    \. . . . . . . . .pre<--header
                        //                             |
                        //                             |--------> current 
                        tempTuple = dicTOC.Keys.FirstOrDefault();
                        if (tempTuple != null)
                        {
                           currentTOC = new PDFTOC(lst) { Parent = tempTuple.Item2, LeftRight = currentLeftRight };
                           dicTOC[tempTuple].Add(currentTOC);
                        }
                     }
                  }
                  else
                  {
                     // Outdent past the parent: prefer the last group at exactly this position,
                     // otherwise the first group.
                     tempTuple = dicTOC.Keys.Reverse().Where(k => k.Item1 == currentLeftRight).FirstOrDefault();
                     if(tempTuple == null)
                     tempTuple = dicTOC.Keys.FirstOrDefault();
                     if (tempTuple != null)
                     {
                        currentTOC = new PDFTOC(lst) { Parent = tempTuple.Item2, LeftRight = currentLeftRight };
                        dicTOC[tempTuple].Add(currentTOC);
                     }
                  }
               }
            }
            else
            {
               // The first accepted line always opens the top-level group, keyed by its indent and
               // a null parent.
               currentTOC = new PDFTOC(lst) { LeftRight = currentLeftRight };
               tempTuple = new Tuple<int, PDFTOC>(currentLeftRight, null);
               dicTOC[tempTuple] = new List<PDFTOC>() { currentTOC };
            }
         }

         LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableOfContentViewModel", "ListOfTOCi", "Finish");
         return dicTOC;
      }
      #endregion
   }
}
