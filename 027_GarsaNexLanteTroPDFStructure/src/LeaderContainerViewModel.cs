/*
 * View model for a leader-container structure element that removes leader runs (repeated dots,
 * hyphens, underscores, ellipses or backspaces, with their spacing) from the tag tree. Its menu
 * adds an operation bound to one shared static command, and that command works on the current tag
 * root's selection rather than on any one instance. For each selected container, it matches
 * leaders in the container's logical text and finds the text runs that overlap each match. It
 * splits the first and last runs at the leader edges when needed, then selects the collected runs
 * and untags them inside one undo batch. Link and span alt text is set before any split, so it is
 * built from the unsplit text.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
  using CyviDor.Model;
  using Infrastructure;
  using Infrastructure.Interfaces;
  using Infrastructure.Models;
  using Microsoft.Practices.Prism.Commands;
  using MonitoredUndo;
  using PDF.Infrastructure;
  using PDF.Infrastructure.Interfaces;
  using PDF.SataLiteResources;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Windows.Input;
  using System.Windows.Media.Imaging;

  /// <summary>
  /// ViewerModel for the LeaderContainer Element
  /// </summary>
  public class LeaderContainerViewModel : StructureElementViewModel
  {
    #region Public Static Variables
    /// <summary>
    /// Holds the static instance of the SplitTextRunLeadersCommand.
    /// </summary>
    public static DelegateCommand SplitTextRunLeadersCommand;
    #endregion

    #region Static Constructor
    /// <summary>
    /// Static Constructor.
    /// </summary>
    static LeaderContainerViewModel()
    {
      // The static command is created once per type, so every instance's menu entry invokes the
      // same handler.
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "LeaderContainerViewModel", "Begin");
      // initialize the static command
      SplitTextRunLeadersCommand = new DelegateCommand(SplitTextRunLeaders);
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "LeaderContainerViewModel", "Finish");
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Default Constructor which delegates to the Base Class Constructor
    /// </summary>
    /// <param name="modelElement"></param>
    public LeaderContainerViewModel(IStructureElement modelElement, IStructureViewModel parent)
        : base(modelElement, parent)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "LeaderContainerViewModel", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "LeaderContainerViewModel", "Finish");
    }
    #endregion

    #region Public Properties
    #region MenuOptions
    /// <summary>
    /// _operations is filled on the first read and returned as is afterwards, so the TagSimilar
    /// removal and the leader entry are applied once while _operations stays set.
    /// </summary>
    public override List<Operation> MenuOptions
    {
      get
      {
        if (_operations == null)
        {
          _operations = base.MenuOptions;

          // Remove the default TagSimilar Option
          var track = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
          // Only the first entry whose text equals TagSimilar is removed.
          if (track != null)
          {
            _operations.Remove(track);
          }

          // Create a new menu option for splitting the text run leaders
          Operation splitTextRunLeaders = new Operation(Operations.SplitTextRunLeaders);
          splitTextRunLeaders.Command = SplitTextRunLeadersCommand;
          splitTextRunLeaders.AccessKey = "L";
          // Modifiers and Key define the actual gesture, while Shortcut is only its display text,
          // so a change to one needs the matching change to the other.
          splitTextRunLeaders.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
          splitTextRunLeaders.Key = Key.F6;
          splitTextRunLeaders.Shortcut = "(Ctrl+Shift+F6)";
          splitTextRunLeaders.ToolTip = SataLiteResources.RibbonButtons.SplitTextRunLeadersToolTip;
          splitTextRunLeaders.Image = new BitmapImage(new Uri("Images/ArtifactTOCleaders.png", UriKind.RelativeOrAbsolute)); ;

          _operations.Add(splitTextRunLeaders);
        }
        return _operations;
      }
    }
    #endregion
    #endregion

    /// <summary>
    /// Static and parameterless, it reads everything from DocumentFactory and
    /// TagsRootViewModel.CurrentTagRoot, so it acts on all selected leader containers at once,
    /// whichever instance showed the menu.
    /// </summary>
    private static void SplitTextRunLeaders()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "SplitTextRunLeaders", "Begin");
      // Declared outside the try so the tree refresh after the undo batch can check it.
      List<IStructureViewModel> leaderContainerParagraphs = null;

      try
      {
        PDFDocument document = DocumentFactory.GetDocument();

        if (document != null)
        {
          bool escapeFiltering = false;
          FilterHelper helper = document.SelectionFilterHelper;
          if (helper != null)
          {
            // Filtering is escaped while the current selection type includes Figure or Artifacts;
            // the flag is reset to false further down, once the containers have been processed.
            escapeFiltering = SelectionTypeHelper.IncludeValue(helper.CurrentSelectionType, SelectionType.Figure) ||
                SelectionTypeHelper.IncludeValue(helper.CurrentSelectionType, SelectionType.Artifacts);
            helper.EscapeFiltering = escapeFiltering;
          }

          // Nothing happens without a current tag root that has a non-empty selection.
          if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null &&
              TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
          {
            // All splits and the untagging are grouped into one undoable step.
            using (UndoBatch batch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.SplitTextRunLeaders, false))
            {
              // The first entry of the document's undo stack; its Description is switched to
              // SplitTextRun before each split and set back to SplitTextRunLeaders before
              // untagging.
              var changeSet = MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].UndoStack.FirstOrDefault();

              leaderContainerParagraphs = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems
                .Where(v => v is LeaderContainerViewModel).ToList();

              // regex on two or more leader characters, each with optional surrounding whitespace:
              // horizontal ellipsis (U+2026), back space (u+0008), hyphen, underscore, full stop (the final three are ASCII so not denoted with unicode)
              Regex regex = new Regex(@"(\s*[…]\s*|\s*[.]\s*|\s*[-]\s*|\s*[_]\s*|\s*[\b]\s*){2,}");

              if (leaderContainerParagraphs != null && leaderContainerParagraphs.Count > 0)
              {
                HashSet<StructureElementAbstractViewModel> textRunsToTag = new HashSet<StructureElementAbstractViewModel>();

                foreach (IStructureViewModel viewModel in leaderContainerParagraphs)
                {
                  // Pairs the container's concatenated LogicalText with RangeElements, each
                  // carrying its TextStartIndex offset into that text; the indices are fixed here
                  // and are not recomputed after splits.
                  FindAndReplaceRange elements = new FindAndReplaceRange(FindAndReplaceManager.GetNestedLogicalTextElements(
                      (StructureElementViewModel)viewModel, true));

                  if (regex.IsMatch(elements.LogicalText))
                  {
                    // Assign Alt text to the Links (before splitting the leaders)
                    AssignAltToLink(regex, elements);

                    // Each match is handled on its own; the HashSet keeps a run that overlaps more
                    // than one match from being tagged twice.
                    foreach (Match leaderMatch in regex.Matches(elements.LogicalText))
                    {
                      // There might be a few paragraph leaders that contain spaces.  We will iterate over all
                      // the matching elements and find if any of the matching elements ends with or equal to an empty space
                      // We will then split those textRuns before tagging them.
                      List<FindAndReplaceElement> textRunList = elements.RangeElements
                          .Where(a => a.TextStartIndex > (leaderMatch.Index - a.LogicalText.Length) &&
                              a.TextStartIndex < (leaderMatch.Index + leaderMatch.Length)).ToList();

                      // Candidates are elements overlapping the match: start > matchIndex - length
                      // and start < matchIndex + matchLength. With a match at 10 of length 6, a
                      // run at 7 of length 5 qualifies (7 > 5, 7 < 16), but a run at 4 of length 5
                      // does not (4 > 5 fails).
                      FindAndReplaceElement leadingElement = textRunList.FirstOrDefault();

                      // Counts the match characters already covered by the leading and middle
                      // runs, so the trailing run's share can be computed at the end.
                      int charCount = 0;

                      // Skip elements that are not text runs and text runs that hold no leader characters
                      do
                      {
                        if (leadingElement != null && leadingElement.LogicalViewModel is TextRunViewModel)
                        {
                          charCount = leadingElement.LogicalText.Length;

                          // A run counts as leading if it holds a regex match itself or trims to a
                          // single dot, hyphen or underscore; otherwise it is dropped and the next
                          // candidate is tried.
                          if (regex.IsMatch(leadingElement.LogicalText) ||
                              (leadingElement.LogicalText != null &&
                              (leadingElement.LogicalText.Trim().Equals(".") || leadingElement.LogicalText.Trim().Equals("-") ||
                              leadingElement.LogicalText.Trim().Equals("_"))))
                          {
                            break;
                          }
                        }

                        textRunList.Remove(leadingElement);
                        leadingElement = textRunList.FirstOrDefault();
                      }
                      while (leadingElement != null);

                      // If every candidate was dropped, the list is now empty, so nothing is
                      // tagged for this match.
                      if (leadingElement != null)
                      {
                        // Split the leaders. If it is empty, just add it to be tagged
                        if (leadingElement.LogicalViewModel is TextRunViewModel)
                        {
                          // The whole run is leader when the match starts at the run's start and
                          // is at least as long as the run, for example a run "....." at 20
                          // against a match at 20 of length 7.
                          if (leaderMatch.Index == leadingElement.TextStartIndex && leaderMatch.Length >= leadingElement.LogicalText.Length)
                          {
                            textRunsToTag.Add(leadingElement.LogicalViewModel);
                          }
                          else
                          {
                            // Split the cloudy text run into two:  one for the artifact and one for the nonstructural
                            if ((leadingElement.LogicalViewModel.StructureElement.ModelElement as ITextRun).IsSplittable())
                            {
                              TextRunViewModel textRunVM = leadingElement.LogicalViewModel as TextRunViewModel;

                              // The match start's offset inside the run: positive when the run
                              // begins with other text, zero when they line up, negative when the
                              // match began in an earlier element.
                              int spacesInPreviousTextRun = leaderMatch.Index - leadingElement.TextStartIndex;

                              changeSet.Description = Operations.SplitTextRun;

                              // Split point: the match length when the offsets align, the offset
                              // when text comes first, or the match length plus the negative
                              // offset, the match characters left for this run, e.g. 6 + (-2) = 4.
                              List<IStructureViewModel> leaderParts = textRunVM.SplitTextRun(spacesInPreviousTextRun == 0 ? leaderMatch.Length :
                                  spacesInPreviousTextRun > 0 ? spacesInPreviousTextRun : (leaderMatch.Length + spacesInPreviousTextRun), false); // Splits the last Textrun (whitespaces) into pieces and Makes the model changes
                              if (leaderParts != null && leaderParts.Count > 0)
                              {
                                if (spacesInPreviousTextRun > 0)
                                {
                                  // With text before the leader, the last part is the one starting
                                  // at the leader. For "Intro....12" at 0 with a match at 5 of
                                  // length 4, the first split gives "Intro" and "....12", and
                                  // since 4 < 6 it is split again at 4, keeping "....".
                                  textRunVM = leaderParts.LastOrDefault() as TextRunViewModel;

                                  if (leaderMatch.Length < textRunVM.Caption.Length)
                                  {
                                    changeSet.Description = Operations.SplitTextRun;

                                    textRunVM = textRunVM.SplitTextRun(leaderMatch.Length, false).FirstOrDefault() as TextRunViewModel; // Splits the last Textrun (whitespaces) into Artifact and non-structural
                                  }
                                }
                                else
                                {
                                  // When the run starts at or after the match start, the first
                                  // part is the leader piece.
                                  textRunVM = leaderParts.FirstOrDefault() as TextRunViewModel;
                                }
                              }

                              textRunsToTag.Add(textRunVM);
                            }

                            // Keeps the run characters from the match start onward; for the
                            // "Intro....12" example, 11 - 5 = 6.
                            charCount = charCount - (leaderMatch.Index - leadingElement.TextStartIndex);
                          }
                        }

                        // Removed so it is not tagged again among the middle runs below.
                        textRunList.Remove(leadingElement);
                      }

                      // The last overlapping element may reach past the match, so it is held out
                      // and split separately; on an empty list it is null and the Remove call
                      // changes nothing.
                      FindAndReplaceElement trailingElement = textRunList.LastOrDefault();
                      textRunList.Remove(trailingElement);

                      // Add the remaining viewmodels
                      foreach (FindAndReplaceElement textRunToTag in textRunList)
                      {
                        // Middle elements lie entirely inside the match, so they are tagged whole
                        // and their full length is counted.
                        textRunsToTag.Add(textRunToTag.LogicalViewModel);
                        charCount = charCount + textRunToTag.LogicalText.Length;
                      }

                      if (trailingElement != null && trailingElement.LogicalViewModel is TextRunViewModel)
                      {
                        // With a match of length 10, a leading share of 3 and middle runs of 4,
                        // remainingPart is 3. A trailing "...Page" of length 7 is then split at 3,
                        // and its first piece is tagged.
                        int remainingPart = leaderMatch.Length - charCount;
                        if (trailingElement.LogicalText.Length == remainingPart)
                        {
                          textRunsToTag.Add(trailingElement.LogicalViewModel);
                        }
                        else if ((trailingElement.LogicalViewModel.StructureElement.ModelElement as ITextRun).IsSplittable())
                        {
                          TextRunViewModel trailingViewModel = trailingElement.LogicalViewModel as TextRunViewModel;
                          changeSet.Description = Operations.SplitTextRun;
                          trailingViewModel = trailingViewModel.SplitTextRun(remainingPart, false).FirstOrDefault() as TextRunViewModel; // Splits the last Textrun (whitespaces) into pieces
                          textRunsToTag.Add(trailingViewModel);
                        }
                      }
                    }
                  }
                }

                // clear the multiselectionservice before adding in the elements
                TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();

                // select the leader text runs
                foreach (StructureElementAbstractViewModel viewModel in textRunsToTag)
                {
                  // The collected runs become the selection that the untag step acts on, which is
                  // why the selection was cleared first.
                  viewModel.IsSelected = true;
                }

                // Restores the batch description that was overwritten by the per-split
                // SplitTextRun labels.
                changeSet.Description = Operations.SplitTextRunLeaders;

                // Untag the selected leader text runs
                StructureElementAbstractViewModel.DeleteAndUntag();

                // clear the multiselectionservice
                TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();

                if (helper != null)
                {
                  helper.EscapeFiltering = false;
                }

                // reselect the leader container paragraphs
                leaderContainerParagraphs.ForEach(v =>
                                {
                                  v.IsUserSelected = false;
                                  // The original containers are shown as selected again after
                                  // their leader runs are gone, with IsUserSelected cleared before
                                  // IsSelected is set.
                                  v.IsSelected = true;
                                });
              }

              // update the bounding boxes of the split text run parts
              IModelHandler modelHandler = ModelHandler.GetInstance(CyviDor.Model.Impl.ModelElementFactoryType.BLL);
              if (modelHandler != null)
              {
                if (document != null && document.ChangesManager != null)
                {
                  // Runs inside the undo batch even when no containers were found, updating the
                  // model's boxes from the split changes that ChangesManager has recorded.
                  modelHandler.UpdateSplitTextRunPartsBBoxes(document.ModelDocument.GetModel(), document.ChangesManager.GetSplitTextRunChanges());
                };
              }
            }
            // refresh the Tag TreeView to reflect the changes
            if (leaderContainerParagraphs != null && leaderContainerParagraphs.Count > 0)
            {
              ((ITreeModel)leaderContainerParagraphs.FirstOrDefault()).RaiseSelectionChanged(true, true, true);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and not rethrown, so the command returns normally; the using block
        // still disposes the undo batch.
        LogManager.WriteMessage(ex, true);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "SplitTextRunLeaders", "Finish");
    }

    /// <summary>
    /// Groups the range elements by the parent of each element's parent. For groups whose key is a
    /// Span or a Link, it joins their texts, with leaders replaced by spaces, and stores the result
    /// as that element's AltText.
    /// </summary>
    private static void AssignAltToLink(Regex regex, FindAndReplaceRange SearchRange)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "AssignAltToLink", "Begin");
      var subRange = from link in SearchRange.RangeElements
                     group link by link.LogicalViewModel.Parent.Parent into linkGroup
                     select linkGroup;
      StringBuilder sb = new StringBuilder();
      foreach (var linkGrpElement in subRange)
      {
        ElementType elementType = linkGrpElement.Key.StructureElement.ModelElement.GetElementType();
        if (elementType == ElementType.Span || elementType == ElementType.Link)
        {
          sb.Clear();
          foreach (var link in linkGrpElement)
          {
            // Each piece is cleaned separately, then the joined string is cleaned again, which
            // catches leaders split across runs. "Ch." and ".5" each hold one dot and do not match
            // alone, but joined as "Ch..5" they become "Ch 5".
            sb.Append(regex.Replace(link.LogicalText, " "));
          }
          (linkGrpElement.Key as StructureElementViewModel).AltText = regex.Replace(sb.ToString(), " ");
        }
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "LeaderContainerViewModel", "AssignAltToLink", "Finish");
    }
  }
}
