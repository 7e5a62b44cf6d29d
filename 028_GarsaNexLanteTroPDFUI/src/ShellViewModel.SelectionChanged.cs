/*
 * Turns selection changes from the structure tree, the untagged content list, bookmarks and role
 * maps into the shell's operations menu, panel header, visibility flag and the enabled state of
 * its commands. Each selection handler stores the list it receives in a field, and Generate and
 * CanGenerateCommand later read those fields. So generating only works once a handler has recorded
 * a selection. Generate builds a table, list or table of contents under a chosen parent tag. It
 * takes its elements either from a bounding-box physical selection or from the stored structure
 * and untagged selections. Every method writes a Begin and Finish entry to the action log.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using System;
using LoggerLibrary;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls.Ribbon;

namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    ///  This is main class in this UI DLL. It uses to handle Shell operation
    /// 
    /// </summary>
    public partial class ShellViewModel : NotificationObject, IEditorOperations, MonitoredUndo.ISupportsUndo
    {
        #region Selection changed

        /// <summary>
        /// Handles a structure-tree selection: it records the list for Generate, keeps a current
        /// and a previous snapshot of selected structure items, and builds the menu from the tag
        /// root's current selection operations.
        /// </summary>
        private void OnSelectionChanged(List<IStructureViewModel> lst)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Begin");
            _lstStructuerViewModels = lst;
            if (lst != null && lst.Count > 0)
            {
                // These two counts are set differences by item identity: new items not in the
                // current snapshot, and current items not in the previous snapshot.
                int countiiuntersected = lst.Except(_currentListStructuerViewModels).Count();
                int countcurrentlstexpectprevious = _currentListStructuerViewModels.Except(_previousListStructuerViewModels).Count();

                // The previous snapshot moves forward only when all three hold. Example: previous
                // {A,B}, current {A,B}, new {C} gives a second count of 0, so previous keeps {A,B}
                // and only current becomes {C}.
                if (_currentListStructuerViewModels.Count > 0 && countcurrentlstexpectprevious > 0 && countiiuntersected > 0)
                {
                    _previousListStructuerViewModels.Clear();
                    // Text elements without children are left out of the previous snapshot;
                    // containers and non-text elements are kept.
                    _previousListStructuerViewModels.AddRange(
                      _currentListStructuerViewModels.Where(x =>
                      x.StructureElement is TextElement == false
                      || x.Children.Count > 0)
                    );
                }
                _currentListStructuerViewModels.Clear();
                _currentListStructuerViewModels.AddRange(lst);
                // RecallCommand is re-evaluated because the snapshots it may depend on have just
                // changed.
                RecallCommand.RaiseCanExecuteChanged();

                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Works on a copy, so removing or adding entries here does not alter the tag
                    // root's own operation collection.
                    List<Operation> lstMenuOption = TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations.ToList();
                    if (lstMenuOption != null)
                    {
                        // The loop walks a second copy, because removing from the list being
                        // enumerated would throw. Children appended below are not in that copy, so
                        // nesting is flattened one level only.
                        lstMenuOption.ToList().ForEach(o =>
                        {
                            if (o.Text == Operations.HighlightContent)
                            {
                                lstMenuOption.Remove(o);
                            }
                            else if (o.Children != null && o.Children.Count > 0)
                            {
                                // A parent operation is replaced by its children, which go to the
                                // end of the menu, not into the parent's position.
                                lstMenuOption.Remove(o);
                                lstMenuOption.AddRange(o.Children);
                            }
                        });
                    }
                    // When there is no current tag root, MenuOptions keeps whatever the previous
                    // selection set.
                    MenuOptions = lstMenuOption;
                }
                OperationVisibility = true;
                Header = Operations.TagsOperation;
            }
            else
            {
                // An empty or null selection hides the operations panel but leaves MenuOptions and
                // Header unchanged.
                OperationVisibility = false;
            }

            // These refreshes run for empty and non-empty selections alike, so Convert, Insert and
            // Generate re-check their conditions after every structure selection change.
            ConvertComand.RaiseCanExecuteChanged();
            InsertComand.RaiseCanExecuteChanged();
            GenerateComand.RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Finish");
        }

        /// <summary>
        /// Handles an untagged-content selection. The menu comes only from the first selected item,
        /// and the highlight-content entry is removed; child operations are not flattened here.
        /// </summary>
        private void OnSelectionChanged(List<IUntaggedViewModel> lst)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Begin");
            _lstUntaggedViewModels = lst;
            if (lst != null && lst.Count > 0)
            {
                IUntaggedViewModel svm = lst.FirstOrDefault();
                List<Operation> lstMenuOption = svm.MenuOptions.ToList();
                lstMenuOption.ToList().ForEach(o =>
                {
                    if (o.Text == Operations.HighlightContent)
                        lstMenuOption.Remove(o);
                });
                MenuOptions = lstMenuOption;
                OperationVisibility = true;
                Header = Operations.UntaggedsOperation;
                // Only Generate and Insert are refreshed, and only when the selection is
                // non-empty; clearing the selection does not re-evaluate them.
                GenerateComand.RaiseCanExecuteChanged();
                InsertComand.RaiseCanExecuteChanged();

            }
            else
            {
                OperationVisibility = false;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Finish");
        }

        /// <summary>
        /// Handles a bookmark selection: the first item's menu is used, with parent operations
        /// replaced by their children (one level, appended at the end).
        /// </summary>
        private void OnSelectionChanged(List<IBookmarkViewModel> lst)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Begin");
            _lstBookmarkViewModels = lst;
            if (lst != null && lst.Count > 0)
            {
                IBookmarkViewModel svm = lst.FirstOrDefault();
                List<Operation> lstMenuOption = svm.MenuOptions.ToList();
                lstMenuOption.ToList().ForEach(o =>
                {
                    if (o.Children != null && o.Children.Count > 0)
                    {
                        lstMenuOption.Remove(o);
                        lstMenuOption.AddRange(o.Children);
                    }
                });
                MenuOptions = lstMenuOption;
                OperationVisibility = true;
                Header = Operations.BookMarksOperation;
            }
            else
            {
                OperationVisibility = false;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Finish");
        }

        /// <summary>
        /// Rebuilds the role-map toggle menu from the given role names. The list is passed to the
        /// ObservableCollection constructor, so it must not be null.
        /// </summary>
        private void OnSelectionChanged(List<string> lst)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Begin");
            this.RoleMappedList = new ObservableCollection<string>(lst);
            ObservableCollection<RibbonMenuItem> newLst = new ObservableCollection<RibbonMenuItem>();
            foreach (string role in RoleMappedList)
            {
                // Underscores become spaces for display; the matching below compares against this
                // display form, not the raw role name.
                var temp = role.Replace("_", " ");
                // An existing menu item with the same header is reused, so its checked state
                // survives the rebuild. Lookup is against the old collection only, so a name
                // repeated in lst gets a fresh item each time.
                RibbonMenuItem rt = ToggleRoleMappedList.Where(m => m.Header.Equals(temp)).FirstOrDefault();
                if (rt == null)
                {
                    rt = new RibbonMenuItem()
                    {
                        Header = temp,
                        MinWidth = 100,
                        IsCheckable = true,
                        Command = ToggleButtonChecked,
                    };
                    // The item passes itself as the command parameter, so ToggleButtonChecked
                    // receives the clicked menu item.
                    rt.CommandParameter = rt;
                }
                newLst.Add(rt);
            }
            // Replacing the whole collection drops items for roles no longer in the list.
            this.ToggleRoleMappedList = newLst;
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionChanged", "Finish");
        }


        #endregion



        #region Properties
        /// <summary>
        /// Compared by reference, so assigning any newly built list raises a change notification
        /// even if its contents are the same.
        /// </summary>
        public virtual List<Operation> MenuOptions
        {
            get { return _menuOptions; }
            private set
            {
                if (value != _menuOptions)
                {
                    _menuOptions = value;
                    RaisePropertyChanged(() => MenuOptions);
                }
            }
        }

        public bool OperationVisibility
        {
            get { return _operationVisibility; }
            set
            {
                if (value != OperationVisibility)
                {
                    _operationVisibility = value;
                    RaisePropertyChanged(() => OperationVisibility);
                }
            }
        }

        /// <summary>
        /// Shows which kind of selection the operations belong to (tags, untagged or bookmarks);
        /// notifies only when the text actually differs.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set
            {
                if (value != Header)
                {
                    _header = value;
                    RaisePropertyChanged(() => Header);
                }
            }

        }
        #endregion

        #region Select Tag from Physical

        /// <summary>
        /// The flag is not used; any pending selectedTag is inserted when the physical selection
        /// changes, and an empty tag does nothing.
        /// </summary>
        private void OnSelectionfromPhysicalChanged(bool flag)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionfromPhysicalChanged", "Begin");
            if (!string.IsNullOrEmpty(selectedTag))
                Insert(selectedTag);
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnSelectionfromPhysicalChanged", "Finish");
        }

        /// <summary>
        /// Only re-evaluates the pagination command, if it has been created.
        /// </summary>
        private void OnPaginationSectionChanged(bool flag)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnPaginationSectionChanged", "Begin");
            if (PaginationPanelCommand != null)
                this.PaginationPanelCommand.RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnPaginationSectionChanged", "Finish");
        }
        #endregion

        #region Generate

        public DelegateCommand<object> GenerateComand { get; private set; }

        /// <summary>
        /// The parameter's text picks what to build: "Table", "List" or "TOC". Any other text
        /// gathers elements but builds nothing, and focus still moves to the tag region. Nothing
        /// happens in sticky mode or while the document is busy. Outside advanced mode only an
        /// information message is written.
        /// </summary>
        private void Generate(Object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Generate", "Begin");
            if (DocumentFactory.IsAdvanced)
            {

                if (Document != null && !Document.IsBussy)
                {
                    string selectedType = obj.ToString();
                    if (!string.IsNullOrEmpty(selectedType) && Shell2.GetInstance != null && !Shell2.GetInstance.IsStickyChecked)
                    {
                        List<GarsaNex.LanteTro.PDF.Infrastructure.BasicElement> lstBasic = new List<GarsaNex.LanteTro.PDF.Infrastructure.BasicElement>();
                        List<PropertyTools.IDragSource> _lstDragSourcefromPhysical = null;
                        // Physical selection in bounding-box order takes priority over the stored
                        // tree selections. Otherwise, the stored structure and untagged selections
                        // are used.
                        if (Document.ListWhileSelectedFromPhysical != null && Document.ListWhileSelectedFromPhysical.Count > 0 && Document.SelectionOrder == SelectionOrderType.BounDingBoxOrder)
                        {
                            _lstDragSourcefromPhysical = new List<PropertyTools.IDragSource>();
                            ITextRun r = null;
                            foreach (IModelElement me in Document.ListWhileSelectedFromPhysical)
                            {
                                ITextRun tr = me as ITextRun;
                                if (tr != null)
                                    r = tr;
                                if (me.GetObject() is PropertyTools.IDragSource)
                                    _lstDragSourcefromPhysical.Add(me.GetObject() as PropertyTools.IDragSource);
                            }
                            // The physical selection is cleared after its drag sources are read,
                            // so the same selection is consumed by only one Generate call.
                            Document.ListWhileSelectedFromPhysical.Clear();

                            lstBasic = new List<GarsaNex.LanteTro.PDF.Infrastructure.BasicElement>();
                            // Structure items are expanded with -1 as the second argument; any
                            // other drag source is treated as untagged content.
                            _lstDragSourcefromPhysical.ForEach(v =>
                            {
                                if(v is IStructureViewModel)
                                {
                                    lstBasic.AddRange(StructureViewModel.GetBasicElementsOfStructureElement(v as IStructureViewModel, -1));
                                }
                                else
                                {
                                    lstBasic.AddRange(UntaggedViewModel.GetBasicElementsFromUntaggedViewModel(v as IUntaggedViewModel));
                                }

                            });
                        }

                        else
                        {
                            if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
                                _lstStructuerViewModels.ForEach(s => lstBasic.AddRange(StructureViewModel.GetBasicElementsOfStructureElement(s)));

                            // This check runs before untagged elements are added, so it reflects
                            // only the structure selection. With nothing from it, the last
                            // selected tag (or else the tag root) is selected.
                            if (lstBasic.Count == 0)
                            {
                                if (_lastSelectedTag != null)
                                {
                                    _lastSelectedTag.IsSelected = true;
                                }
                                else
                                {
                                    TagsRootViewModel.CurrentTagRoot.IsSelected = true;
                                }
                            }

                            if (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
                                _lstUntaggedViewModels.ForEach(u => lstBasic.AddRange(UntaggedViewModel.GetBasicElementsFromUntaggedViewModel(u)));
                          
                        }

                        bool isChild = false;
                        if (_lastSelectedTag != null)
                        {
                            // TreePath must be comma-separated integers, or int.Parse throws. Any
                            // index above zero counts as a child: "0,2,1" is a child, while "0" or
                            // "0,0" is not.
                            int[] lstIndex = _lastSelectedTag.TreePath.Split(',').Select(n => int.Parse(n)).ToArray();
                            foreach (int temp in lstIndex)
                            {
                                if (temp > 0)
                                {
                                    isChild = true;
                                    break;
                                }
                            }

                            // For a tag at the root level, the new element goes under the root's
                            // last child. When the root has no children, it goes under the root
                            // itself.
                            if (!isChild)
                            {
                                if (TagsRootViewModel.CurrentTagRoot.Children.LastOrDefault() != null)
                                    _lastSelectedTag = TagsRootViewModel.CurrentTagRoot.Children.LastOrDefault();
                                else if (TagsRootViewModel.CurrentTagRoot.Children.FirstOrDefault() != null)
                                    _lastSelectedTag = TagsRootViewModel.CurrentTagRoot.Children.FirstOrDefault();
                                else
                                    _lastSelectedTag = TagsRootViewModel.CurrentTagRoot;
                            }
                        }

                        // Each builder is skipped when no basic elements were gathered. The table
                        // builder also gets the document's left-to-right flag.
                        if (selectedType == "Table")
                        {
                            if (lstBasic.Count > 0)
                               TableViewModel.CreateTableFormSelection(lstBasic, DocumentFactory.GetDocument().isLefttoRight, _lastSelectedTag, _lstStructuerViewModels);
                        }
                        else if (selectedType == "List")
                        {
                            // A list is built only from text runs and images; everything else
                            // selected is dropped.
                            lstBasic = lstBasic.Where(b => b.Type == GarsaNex.LanteTro.PDF.Infrastructure.BasicElementType.Textrun || b.Type == GarsaNex.LanteTro.PDF.Infrastructure.BasicElementType.Image).ToList();
                            if (lstBasic.Count > 0)
                                ListViewModel.CreateListFormSelection(lstBasic, _lastSelectedTag, _lstStructuerViewModels);
                        }
                        else if (selectedType == "TOC")
                        {
                            if (lstBasic.Count > 0)
                                TableOfContentViewModel.CreateTOCFormSelection(lstBasic, _lastSelectedTag, _lstStructuerViewModels);
                        }

                        // Focus returns to the tag region after every run that passed the busy and
                        // sticky checks, even when nothing was built.
                        SetFocuse("TagRegion");
                    }
                }
            }
            else
            {
                LogManager.WriteMessage(Messages.ONLY_ADVANCED, System.Diagnostics.EventLogEntryType.Information, true);
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Generate", "Finish");
        }

        /// <summary>
        /// Decides whether Generate is available. It is false whenever there is no document or
        /// individual parents are enabled.
        /// </summary>
        public bool CanGenerateCommand(Object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateCommand", "Begin");
            bool isValid = false;
            if (Document != null && !Document.EnableIndividualParents)
            {
                // True when structure items are selected, or when the last tag is selected and the
                // document is idle. An untagged-only selection also qualifies if a last tag exists
                // (selected or not) and the document is idle. Example: untagged items, no
                // structure items and no last tag gives false.
                if ((_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0) || ((_lastSelectedTag != null && _lastSelectedTag.IsSelected) && Document != null && !Document.IsBussy) || (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0 && ((_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0) || (_lastSelectedTag != null && Document != null && !Document.IsBussy))))
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                isValid = false;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateCommand", "Finish");
            return isValid;
        }
        #endregion

        #region Operation
        public DelegateCommand<Object> OperationComand { get; private set; }
        #endregion

    }
}
