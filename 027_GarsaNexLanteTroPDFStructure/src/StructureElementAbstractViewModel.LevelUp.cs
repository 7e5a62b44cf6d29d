/*
 * Partial view model for nodes of a structure tree. It covers ancestor checks, edit and cut flags,
 * collecting page elements, and the tree-path string. It also reacts to selection changes by
 * refreshing command availability and starting page highlighting on a background task. The static
 * level-up routine moves the current tag root's selected nodes out of their parents. It groups
 * them by parent and handles each parent inside one undo batch. A finished move ends with a
 * selection refresh through RaiseSelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Structure
{
  public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>, ISupportsUndo, ITreeModel
  {
    #region UITagPanel

    /// <summary>
    /// Returns true when view is a proper ancestor of this node, walking Parent links up to the
    /// root. The walk starts at Parent, so passing this node itself returns false unless it also
    /// appears higher up.
    /// </summary>
    protected bool CheckInsertParentInChildern(IStructureViewModel view)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CheckInsertParentInChildern", "Begin");

      var current = Parent;
      while (current != null)
      {
        if (current == view)
        {
          LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CheckInsertParentInChildern", "Finish");

          return true;
        }
        current = current.Parent;
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CheckInsertParentInChildern", "Finish");

      return false;
    }
    /// <summary>
    /// Setting true records this node in _txt, so that the next SelectedItems change can switch
    /// editing off. Setting false leaves _txt as it is.
    /// </summary>
    public bool IsEdite
    {
      get { return _isEdite; }
      set
      {
        if (value != IsEdite)
        {
          _isEdite = value;
          if (value)
          {
            _txt = this;
          }
          RaisePropertyChanged(() => IsEdite);
        }
      }
    }
    public bool IsCut
    {
      get { return _isCut; }
      set
      {
        if (value != IsCut)
        {
          _isCut = value;
          
          RaisePropertyChanged(() => IsCut);
        }
      }
    }

    /// <summary>
    /// Collects page elements recursively. A BasicElementViewModel whose model element is an
    /// IPageElement yields only that element. Every other node concatenates its children's results
    /// in child order, so a leaf that is not a page element adds nothing.
    /// </summary>
    public IList GetPageElements()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetPageElements", "Begin");

      var list = new List<IPageElement>();
      if (this is BasicElementViewModel && StructureElement.ModelElement is IPageElement)
      {
        list.Add(StructureElement.ModelElement as IPageElement);
      }
      else
      {
        foreach (var child in Children)
        {
          // Each child returns a non-generic IList, so its items are cast back before being
          // appended.
          list.AddRange(child.GetPageElements().Cast<IPageElement>());
        }
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetPageElements", "Finish");
      
      return list;
    }
    #endregion //UITagPanel

    #region IMultipleSelection<IStructureViewModel> Members
    /// <summary>
    /// Reacts only to SelectedItems changes. It ends any edit in progress, rebuilds cols from the
    /// new selection, and makes every listed command re-query CanExecute so that menu and button
    /// states follow the selection.
    /// </summary>
    public virtual void OnMultipleSelectionServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");

      if (e.PropertyName == "SelectedItems")
      {
        if (_txt != null && _txt.IsEdite)
        {
          _txt.IsEdite = false;
          _txt = null;
        }

        // cols is created on first use and then cleared and reused on later selections.
        if (cols == null)
        {
          cols = new Dictionary<IStructureViewModel, List<IStructureViewModel>>();
        }
        cols.Clear();
        TDsFromSelection(cols);

        CopyCommand.RaiseCanExecuteChanged();
        CreateTagCommand.RaiseCanExecuteChanged();
        DeleteCommand.RaiseCanExecuteChanged();
        MergeCommand.RaiseCanExecuteChanged();
        PasteAsSiblingCommand.RaiseCanExecuteChanged();
        PasteAsChildCommand.RaiseCanExecuteChanged();
        PasteCommand.RaiseCanExecuteChanged();
        ExpandCommand.RaiseCanExecuteChanged();
        CollapseCommand.RaiseCanExecuteChanged();
        LevelUpCommand.RaiseCanExecuteChanged();
        UpTagCommand.RaiseCanExecuteChanged();
        DownTagCommand.RaiseCanExecuteChanged();
        ChangeOrderCommand.RaiseCanExecuteChanged();
        SplitColumnCommand.RaiseCanExecuteChanged();
        SplitRowCommand.RaiseCanExecuteChanged();
        CleanTableCommand.RaiseCanExecuteChanged();
        TableCellViewModel.InsertCellCommand.RaiseCanExecuteChanged();
        TableCellViewModel.InsertCellBeforeCommand.RaiseCanExecuteChanged();
        TableCellViewModel.InsertCellAfterCommand.RaiseCanExecuteChanged();
        TableCellViewModel.ConvertTHRowCommand.RaiseCanExecuteChanged();
        TableCellViewModel.ConvertTHColumnCommand.RaiseCanExecuteChanged();
        TableCellViewModel.ConvertTDCommand.RaiseCanExecuteChanged();
        TableViewModel.CreateOneLevelLinkedHeaderCommand.RaiseCanExecuteChanged();
        TableViewModel.CreateRecursiveLinkedHeaderCommand.RaiseCanExecuteChanged();
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
    }
    #endregion //IMultipleSelection<IStructureViewModel> Members

    /// <summary>
    /// Comma-separated indices from the root down. The root is "0", and each level appends its
    /// index within the parent's Children. For example, the second child of the root's third child
    /// gives "0,2,1". The level-up grouping parses this string, so the format must stay stable.
    /// </summary>
    public string TreePath
    {
      get
      {
        string treePath = string.Empty;
        if (Parent != null)
        {
          treePath = string.Format("{0},{1}", Parent.TreePath, Parent.Children.IndexOf(this));
        }
        else
        {
          treePath = "0";
        }
        return treePath;
      }
    }

    #region ILogicalTextOwner Members
    [System.ComponentModel.Browsable(false)]
    public virtual string LogicalText
    {
      get { return null; }
    }
    public virtual bool HasLogicalText
    {
      get { return false; }
    }
    #endregion //ILogicalTextOwner Members

    #region IBringIntoView Members

    /// <summary>
    /// Asks the view to scroll to this node by raising PropertyChanged under the name
    /// BringIntoView. Nothing is raised while a batch is running.
    /// </summary>
    public void BringIntoView()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "BringIntoView", "Begin");

      if (!IsInBatch)
      {
        RaisePropertyChanged("BringIntoView");
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "BringIntoView", "Finish");
    }
    #endregion //IBringIntoView Members
    #region IMultipleSelection<IStructureViewModel> Members

    /// <summary>
    /// Does nothing unless a document and a selection service exist and no batch is running.
    /// Otherwise it resets the pending table reload and filter escape, drops the cached operations
    /// and the first selected item's menu so they are rebuilt, and notifies listeners. Finally it
    /// either starts highlighting of the selection or clears the existing highlight.
    /// </summary>
    public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "RaiseSelectionChanged", "Begin");

      var doc = DocumentFactory.GetDocument();

      if (doc != null && MultipleSelectionService != null && !IsInBatch)
      {
        if (IsNotificationDisable)
        {
          IsNotificationDisable = false;
        }
        // The table reload event fires at most once per pending flag, because the flag is reset
        // right after.
        if (_reloadTable)
        {
          DocumentFactory.TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(true);
        }
        _reloadTable = false;
        if (expandNodes)
        {
          MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
        }
      
        var filter = doc.SelectionFilterHelper;
        if (filter != null)
        {
          // Undoes the EscapeFiltering = true that _LevelUp sets while it reorganises the tree.
          filter.EscapeFiltering = false;
        }
        _operations = null;
        var item = MultipleSelectionService.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
        if (item != null)
        {
          item._menu = null;
        }
        MultipleSelectionService.RaiseSelectedItemsChanged();
        if (!MultipleSelectionService.SelectedItems.Any(v => v is TagsRootViewModel) &&
          MultipleSelectionService.EnableHighLightContent &&
          filter != null &&
          highlightPhysical)
        {
          // Highlighting runs on a background task that can be cancelled through the document's
          // token. The root tag never gets page highlighting. The selection is copied here, on the
          // UI thread, so that selection changes made later do not reach the task.
          var selected = MultipleSelectionService.SelectedItems.ToList();
          Task.Factory.StartNew(() =>
            {
              var lst = new List<IModelElement>();
              selected.ForEach(vm => lst.Add(vm.StructureElement.ModelElement));
              
              // The active selection handler is reused when one exists; otherwise one is created
              // through the selection service.
              var handler = ModelElementSelectionHandler.GetActiveInstance();
              if (handler == null)
              {
                handler = MultipleSelectionService.CreateSelectionHandler(this, handler);
              }
              var dic2 = handler.CreateSelectionModelElements(lst, filter);
              
              handler.HighlightSelection(dic2);
            }, doc.TokenSource.Token);
        }
        else if (!MultipleSelectionService.EnableHighLightContent && filter != null)
        {
          // With highlighting switched off, any earlier highlight is removed instead of being
          // redrawn.
          var handler = ModelElementSelectionHandler.GetActiveInstance();
          if (handler == null)
          {
            handler = MultipleSelectionService.CreateSelectionHandler(this, handler);
          }
          handler.ClearSelection();
        }
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "RaiseSelectionChanged", "Finish");
    }

    #region новое
    /// <summary>
    /// Static, so a single command instance serves every node. Selection changes re-query
    /// LevelUpCommand for all nodes at once.
    /// </summary>
    public static DelegateCommand LevelUpChildrenCommand { get; private set; }
    public static DelegateCommand LevelUpCommand { get; private set; }

    /// <summary>
    /// Replaces the selection with the children of the selected nodes and levels those children up.
    /// Selected nodes without children contribute nothing. A search event is then published for
    /// each originally selected node so that views refresh it.
    /// </summary>
    private static void LevelUpChildren()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LevelUpChildren", "Begin");

      var lst = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
      var lst2 = new List<IStructureViewModel>();
      foreach (var vm in lst)
      {
        if (vm.Children != null && vm.Children.Count > 0)
        {
          lst2.AddRange(vm.Children);
        }
      }
      TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
      TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.AddRange(lst2);
      _LevelUp();
      lst.ForEach(v => DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(v));


      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LevelUpChildren", "Finish");
    }

    /// <summary>
    /// Static and driven entirely by the current tag root's selection, not by any instance. It runs
    /// with the busy indicator set and filtering escaped. Exceptions are logged rather than
    /// rethrown, so a failure leaves the tree as far as the batch got.
    /// </summary>
    public static void _LevelUp()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_LevelUp", "Begin");

      try
      {
        UiServices.SetBusyState();
        var doc = DocumentFactory.GetDocument();
        var filter = doc != null ? doc.SelectionFilterHelper : null;
        if (filter != null)
        {
          filter.EscapeFiltering = true;
        }
        if (CanLevelUp())
        {
          // Copied to a list so the later selection clears do not alter the set being moved.
          var lst = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Cast<StructureElementAbstractViewModel>().ToList();
        
          if (lst.Count >= 1)
          {
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().Publish(null);
          
            // группируем все по кол-ве родителей
            var lstg = new Dictionary<StructureElementViewModel, List<StructureElementAbstractViewModel>>();
            // Only nodes whose parent is a StructureElementViewModel are grouped. Others are
            // skipped and stay in place.
            foreach (var vm in lst)
            {
              var parent = vm.Parent as StructureElementViewModel;
              if (parent != null)
              {
                if (!lstg.Keys.Contains(parent))
                {
                  lstg.Add(parent, new List<StructureElementAbstractViewModel>());
                }
                lstg[parent].Add(vm);
              }
            }
            // The whole move is one undo batch, so a single undo restores every parent touched
            // here.
            using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.LevelUp, false))
            {
              doc.ListWhileSelectedFromPhysical.Clear();
              foreach (var key in lstg)
              {

                // Compares counts only. A duplicate entry in the selection could make the counts
                // match without every child being selected.
                if (key.Key.Children.Count == key.Value.Count)
                {
                  // Выделили всех детей, можно удалять их.
                  var dlst = new List<IDragSource>();
                  dlst.AddRange(key.Value);
                  // All children are dropped with DropPosition.Deep and the emptied parent is
                  // detached. A search event for it follows.
                  key.Key.Drop(dlst, DropPosition.Deep, false);
                  key.Key.Detach();                  
                  DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(key.Key);

                }
                else
                {                  
                  int count = key.Key.Children.Count;
                  // Children are sorted by their current index so the runs below are found in tree
                  // order.
                  var lstk = key.Value.OrderBy(a => a.Parent.Children.IndexOf(a)).ToList();

                  var groups = new List<List<StructureElementAbstractViewModel>>();
                  int iOld = -1;
                  int first = -1;
                  int last = -1;
                  var sink = new List<StructureElementAbstractViewModel>();
                  // Splits the sorted children into runs of consecutive indices. For example,
                  // indices 0,1,3,4,7 under a parent with 8 children give runs [0,1], [3,4] and
                  // [7], with first = 0 and last = 7. A gap adds the run so far and starts a new
                  // one. A difference of 0 or less adds the child to no run.
                  foreach (var a in lstk)
                  {
                    int i;
                    // Cuts the parent's path and the following comma off the child's path, leaving
                    // its index. For example, "0,2,5" under "0,2" gives "5". Children whose
                    // remainder does not parse are ignored.
                    if(int.TryParse(a.TreePath.Substring(key.Key.TreePath.Length+1), out i))
                    {
                      if (iOld == -1)
                      {
                        sink.Add(a);
                        iOld = i;
                        first = i;
                        last = i;
                      }
                      else
                      {
                        int dif = (i - iOld);
                        if (dif == 1)
                        {
                          sink.Add(a);
                          iOld = i;
                          last = i;
                        }
                        else if (dif > 1)
                        {
                          groups.Add(sink);
                          sink = new List<StructureElementAbstractViewModel>();
                          sink.Add(a);
                          iOld = i;
                          last = i;
                        }
                      }
                    }
                  }

                  // The last open run is always added, so groups holds at least one list, possibly
                  // empty.
                  groups.Add(sink);

                  // A run starting at index 0 is dropped with DropPosition.Deep and removed from
                  // the remaining runs.
                  if (first == 0)
                  {
                    var gr = groups.FirstOrDefault();
                    if (gr != null)
                    {
                      var dlst = new List<IDragSource>();
                      dlst.AddRange(gr);
                      key.Key.Drop(dlst, DropPosition.Deep, false);
                      groups.Remove(gr);
                    }
                  }
                  // A run ending at the last child is dropped Below the parent. The Count check
                  // covers the case where the first run was also the only one.
                  if (last == count - 1 && groups.Count > 0)
                  {
                    var gr = groups.LastOrDefault();
                    if (gr != null)
                    {
                      var dlst = new List<IDragSource>();
                      dlst.AddRange(gr);
                      key.Key.Drop(dlst, DropPosition.Below, false);
                      groups.Remove(gr);
                    }
                  }

                  if (groups.Count > 0)
                  {
                    // Runs in the middle still have earlier siblings. Those siblings are first
                    // wrapped into a new tag, and the run is then dropped together with that tag.
                    foreach (var gr in groups)
                    {
                      if (gr.Count > 0)
                      {
                        var dlst = new List<IDragSource>();

                        var first1 = gr.FirstOrDefault();

                        // The index is read from the current children, after earlier runs may
                        // already have been moved, so it reflects the tree as it is now.
                        var firstElementIndex = first1.Parent.Children.IndexOf(first1);
                                                
                        // Takes every earlier sibling, not only those between runs. It is a lazy
                        // query and is re-evaluated on each use.
                        var allElements = key.Key.Children.Where(a => a.Parent.Children.IndexOf(a) < firstElementIndex);
                        if (allElements.Count() > 0)
                        {
                          // Selects the earlier siblings so that the published CreateTagAsParent
                          // operation wraps exactly them, using the original parent's type.
                          TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                          var first2 = allElements.FirstOrDefault();
                          foreach (var al in allElements)
                          {                            
                            al.IsSelected = true;
                          }
                       
                          // EnableIndividualParents is switched off only for this publish and then
                          // restored. This keeps the wrapping to the setting false, which the
                          // other branches do not change.
                          var gp = doc.EnableIndividualParents;
                          var op = new Operation(SataLiteResources.Operations.CreateTagAsParent);
                          op.CommandParameter = key.Key.Type;
                          doc.EnableIndividualParents = false;
                          DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Publish(op);
                          doc.EnableIndividualParents = gp;
                          // After the operation the first wrapped sibling's parent is the newly
                          // created tag.
                          var newElement = first2.Parent as StructureElementViewModel;
                          if (first1.Parent.Caption == newElement.Type)
                          {
                            // копируем атрибуты. на будущее если кто-то будет модифицировать         
                            ((RoleMappedElement)newElement.StructureElement).HasLanguage = ((RoleMappedElement)first1.Parent.StructureElement).HasLanguage;
                            ((RoleMappedElement)newElement.StructureElement).Language = ((RoleMappedElement)first1.Parent.StructureElement).Language;
                            ((RoleMappedElement)newElement.StructureElement).Country = ((RoleMappedElement)first1.Parent.StructureElement).Country;
                            // List numbering is copied only when the new tag is role-mapped to the
                            // list type. Both structure elements are then cast to ListElement.
                            if (newElement.RoleMappedToType == ElementType.L.ToString())
                            {
                              ((ListElement)newElement.StructureElement).ListNumbering = ((ListElement)first1.Parent.StructureElement).ListNumbering;
                            }                            
                          }                          
                          // The new tag goes first in the drop list, ahead of the run.
                          dlst.Add(newElement);
                          dlst.AddRange(gr);
                          // Clears the selection made for the wrapping. This can leave the
                          // selection empty when the batch ends.
                          TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        }
                        else
                        {
                          dlst.AddRange(gr);
                        }
                        key.Key.Drop(dlst, DropPosition.Deep, false);                        
                      }
                    }
                  }

                }
              }
            }

            // If a selection survives the batch, the moved nodes are re-selected as programmatic
            // rather than user selections. The selection change is then raised with node
            // expansion. Otherwise the tag root raises it.
            var last1 = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
            if (last1 != null)
            {
              last1.MultipleSelectionService.Clear();              
              lst.ForEach(e =>
              {
                e.IsUserSelected = false;
                e.IsSelected = true;
              });

              ((ITreeModel)last1).RaiseSelectionChanged(true, true, true);
            }
            else
            {
              TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true);
            }
          }
        }
        if (filter != null)
        {
          filter.EscapeFiltering = false;
        }
      }
      catch (Exception ex)
      {
        LogManager.WriteMessage(ex, true);
      }            

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_LevelUp", "Finish");
    }

    /// <summary>
    /// Instance entry point. It ignores this node and acts on the current tag root's selection
    /// through _LevelUp.
    /// </summary>
    public void LevelUp()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LevelUp", "Begin");

      _LevelUp();

      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LevelUp", "Finish");
    }

    #endregion //новое



    #endregion //IMultipleSelection<IStructureViewModel> Members
  }
}
