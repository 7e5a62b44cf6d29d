using CyviDor.Model;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.ProgressBar;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class MultipleSelection<T> : NotificationObject where T : IMultipleSelection<T>
    {
        List<T> _selectedItems;
        AlphanumComparatorFast _compare;
        HashSet<IPageElement> _selectedPageElements;
        /// <summary>
        /// Gets the current SelectionType from the user settings
        /// </summary>
        public SelectionType CurrentSelectionType
        {
            get
            {
                // This is read from the user settings on every get, so each IncludeValue call in
                // SelectAccordingtoCurrentSelectionType sees the setting as it is at that moment.
                SelectionType selectionType;
                string selectTypes = AppConfig.GetUserSettings("SelectionType");
                if (!string.IsNullOrWhiteSpace(selectTypes))
                {
                    if (!Enum.TryParse<SelectionType>(selectTypes, out selectionType))
                    {
                        // A value that does not parse leaves selectionType at the enum default,
                        // and AddValue then widens it. With no Tagged or Untagged bit set, the
                        // result is Exact | Tagged | Untagged, which is the same as the
                        // blank-setting default.
                        selectionType = selectionType.AddValue(SelectionType.Exact);
                    }
                }
                else { selectionType = SelectionType.Exact | SelectionType.Tagged | SelectionType.Untagged; }
                return selectionType;
            }
        }
        public bool EnableHighLightContent { get; set; }
        public MultipleSelection()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "MultipleSelection", "Begin");
            _selectedItems = new List<T>();
            _compare = new AlphanumComparatorFast();
            _selectedPageElements = new HashSet<IPageElement>();
            EnableHighLightContent = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "MultipleSelection", "Finish");
        }
        public List<T> SelectedItems
        {
            get { return _selectedItems; }
        }

        public void Clear()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "Clear", "Begin");
            IsParentChildSeletionMode = false;
            // ToList takes a copy, so setting selection flags cannot disturb the list while it is
            // being iterated.
            _selectedItems.ToList().ForEach(v => v.SetSelected = false);
            _selectedItems.Clear();
            RaisePropertyChanged(() => SelectedItems);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "Clear", "Finish");
        }

        public void RefreshSelectedItems()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "RefreshSelectedItems", "Begin");
            RaisePropertyChanged(() => SelectedItems);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "RefreshSelectedItems", "Finish");
        }
        public bool IsParentChildSeletionMode { get; set; }
        public void AddOrRemoveFromSelectedItems(T item, bool raiseChange=true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "AddOrRemoveFromSelectedItems", "Begin");
            // Changes are ignored while no document is loaded or the document is busy.
            if (DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
            { 
                if (!item.IsSelected)
                {
                    if (!_selectedItems.Contains(item))
                    {
                        // A child is not added while any ancestor is already selected, unless
                        // parent-child mode allows both to be selected.
                        if (!CheckParentInSelectedItems(item.Parent) || IsParentChildSeletionMode)
                        {
                            if (!IsParentChildSeletionMode)
                            {
                                // Selecting a node first drops any selected descendants, so the
                                // list never holds a node together with something below it,
                                // outside parent-child mode.
                                UnSelectedChildren(item);
                                item.SetSelected = true;
                            }
                            // In logical order the item is inserted before the first entry whose
                            // TreePath sorts after its own, using the alphanumeric comparer. This
                            // keeps the list in tree order, not click order. For example, with
                            // "1.10" present, "1.2" goes in front of it. If no entry sorts after
                            // it, the item is appended.
                            if(DocumentFactory.GetDocument() != null && DocumentFactory.GetDocument().SelectionOrder == SelectionOrderType.LogicalOrder)
                            {
                                int index = 0;
                                if (typeof(T).Equals(typeof(IStructureViewModel)))
                                    index = _selectedItems.FindIndex(e => _compare.Compare(((IStructureViewModel)e).TreePath, ((IStructureViewModel)item).TreePath) > 0);
                                else if (typeof(T).Equals(typeof(IUntaggedViewModel)))
                                    index = _selectedItems.FindIndex(e => _compare.Compare(((IUntaggedViewModel)e).TreePath, ((IUntaggedViewModel)item).TreePath) > 0);
                                if (index == -1)
                                    _selectedItems.Add(item);
                                else
                                    _selectedItems.Insert(index, item);
                            }
                            else
                                _selectedItems.Add(item);
                            if (raiseChange)
                                RaiseSelectedItemsChanged();
                        }
                    }
                }
                else
                {
                    // An item that is already selected is removed even when it is not in the list.
                    // Its user-selected mark is cleared too.
                    _selectedItems.Remove(item);
                    item.SetSelected = item.IsUserSelected = false;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "AddOrRemoveFromSelectedItems", "Finish");
        }

        public void RaiseSelectedItemsChanged()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "RaiseSelectedItemsChanged", "Begin");
            // Only the last item in the list carries IsUserSelected. In logical order that is the
            // last one by tree position, not necessarily the most recent click.
            _selectedItems.ForEach(v => v.IsUserSelected = false);
            var lastItem = _selectedItems.LastOrDefault();
            if (lastItem != null)
                lastItem.IsUserSelected = true;
            RaisePropertyChanged(() => SelectedItems);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "RaiseSelectedItemsChanged", "Finish");
        }

        public ModelElementSelectionHandler CreateSelectionHandler(T item, ModelElementSelectionHandler selectionHandler)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CreateSelectionHandler", "Begin");
            // The selection tool is registered only once. Later calls return the existing active
            // instance whatever the item is. The untagged check runs second, so its model wins if
            // an item satisfies both checks. The incoming selectionHandler argument is always
            // replaced.
            if (ModelElementSelectionHandler.GetActiveInstance() == null)
            {
                IModel model = null;
                if (item is IStructureViewModel && ((IStructureViewModel)item).StructureElement != null && ((IStructureViewModel)item).StructureElement.ModelElement != null)
                {
                    model = ((IStructureViewModel)item).StructureElement.ModelElement.GetModel();
                }
                if (item is IUntaggedViewModel && ((IUntaggedViewModel)item).PDFElement != null && ((IUntaggedViewModel)item).PDFElement.ModelElement != null)
                {
                    model = ((IUntaggedViewModel)item).PDFElement.ModelElement.GetModel();
                }
                if(model != null)
                {
                    ModelElementSelectionHandler.RegisterSelectionTool(model);
                    ModelElementSelectionHandler.SetInternalModel(model);
                }
            }
            selectionHandler = ModelElementSelectionHandler.GetActiveInstance();
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CreateSelectionHandler", "Finish");
            return selectionHandler;
        }
        public void ExpandedSelectedNodes(bool bringIntoView)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "ExpandedSelectedNodes", "Begin");
            // Every ancestor of every selected item is expanded, so each selection is visible in
            // the tree. Only the last item is scrolled into view.
            foreach (var item in SelectedItems.ToList())
            {
                List<T> list = new List<T>();
                T parent = item.Parent;
                while (parent != null)
                {
                    list.Add(parent);
                    parent = parent.Parent;
                }
                list.Reverse();
                list.ToList().ForEach(i => i.IsExpanded = true);
            }
            if (bringIntoView)
            {
                var item = SelectedItems.LastOrDefault();
                if (item != null) item.BringIntoView();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "ExpandedSelectedNodes", "Finish");
        }

        public bool CheckParentInSelectedItems(T item)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CheckParentInSelectedItems", "Begin");
            // This walks from item up through its ancestors. It returns true if item or any
            // ancestor is selected. A null item or an empty list returns false at once.
            while (item != null && SelectedItems.Count > 0)
            {
                if (SelectedItems.Contains(item))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CheckParentInSelectedItems", "Finish");
                    return true;
                }
                else
                {
                    item = item.Parent;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CheckParentInSelectedItems", "Finish");
            return false;
        }

        /// <summary>
        /// Recursion descends only into children that are not selected. A selected child is
        /// removed, and its subtree is assumed to hold nothing selected, because of the rule kept
        /// in AddOrRemoveFromSelectedItems.
        /// </summary>
        void UnSelectedChildren(T parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "UnSelectedChildren", "Begin");
            if (parent == null || parent.Children == null) {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "UnSelectedChildren", "Finish");
                return;
            }
            foreach (var item in parent.Children)
            {
                if (SelectedItems.Contains(item))
                {
                    item.IsSelected = false;
                    _selectedItems.Remove(item);
                }
                else
                {
                    UnSelectedChildren(item);
                }
                // This stops early once nothing is left to remove.
                if (SelectedItems.Count == 0)
                    break;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "UnSelectedChildren", "Finish");
        }
        /// <summary>
        /// Selects the items acccording to currently selected selectiontype
        /// </summary>
        /// <param name="viewModel">the viewmodel to be desided</param>
        public List<T> SelectAccordingtoCurrentSelectionType(T viewModel)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "SelectAccordingtoCurrentSelectionType", "Begin");
            var lstSelectedViewModels = new List<T>();
            // Exact mode keeps the node itself, filtered only by whether its tree (tagged or
            // untagged) is enabled. Types that are neither structure nor untagged models are kept
            // unconditionally.
            if (CurrentSelectionType.IncludeValue(SelectionType.Exact))
            {
                if (viewModel is IStructureViewModel)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Tagged))
                    {
                        lstSelectedViewModels.Add(viewModel);
                    }
                }
                else if (viewModel is IUntaggedViewModel)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Untagged))
                    {
                        lstSelectedViewModels.Add(viewModel);
                    }
                }
                else
                    lstSelectedViewModels.Add(viewModel);
            }

            else if (CurrentSelectionType.IncludeValue(SelectionType.Tagged) && viewModel is IStructureViewModel)
            {
                var structureViewModel = viewModel as IStructureViewModel;
                if (structureViewModel.StructureElement != null)
                {
                    // With Tags set, a role-mapped tag is returned as itself, and the structure
                    // root yields nothing. Without Tags, the search recurses into the children,
                    // unless Artifacts is set.
                    if (structureViewModel.StructureElement is RoleMappedElement || structureViewModel.StructureElement is StructureRoot)
                    {
                        if (CurrentSelectionType.IncludeValue(SelectionType.Tags))
                        {
                            if (structureViewModel.StructureElement is RoleMappedElement)
                            {
                                lstSelectedViewModels.Add(viewModel);
                            }
                        }
                        else
                        {
                            if (!CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                                viewModel.Children.ToList().ForEach(vm => lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType(vm)));
                        }
                    }
                    else if (structureViewModel.StructureElement is TextElement || structureViewModel.StructureElement is TextRunElement)
                    {
                        // Under Tags, text content resolves to its enclosing tag by re-running the
                        // filter on the parent.
                        if (CurrentSelectionType.IncludeValue(SelectionType.Tags))
                        {
                            if (structureViewModel.Parent != null && structureViewModel.Parent is T)
                            {
                                lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType((T)structureViewModel.Parent));
                            }
                        }
                        else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                        {
                            lstSelectedViewModels.Add(viewModel);
                        }
                    }
                    else if (structureViewModel.StructureElement is BasicElement)
                    {
                        BasicElement element = structureViewModel.StructureElement as BasicElement;
                        if(CurrentSelectionType.IncludeValue(SelectionType.Tags))
                        {
                            if (structureViewModel.Parent != null && structureViewModel.Parent is T)
                            {
                                lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType((T)structureViewModel.Parent));
                            }
                        }
                        else
                        {
                            if(structureViewModel.StructureElement is AnnotationElement && CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                            {
                                lstSelectedViewModels.Add(viewModel);
                            }
                            // Form XObjects, paths, shadings, XObjects and images all count as
                            // images here.
                            if ((element.Type == BasicElementType.FormXObject || element.Type == BasicElementType.Path || element.Type == BasicElementType.Shading || element.Type == BasicElementType.XObject || element.Type == BasicElementType.Image) && CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                            {
                                lstSelectedViewModels.Add(viewModel);
                            }
                        }
                    }
                }
            }
            else if (CurrentSelectionType.IncludeValue(SelectionType.Untagged) && viewModel is IUntaggedViewModel)
            {
                var untaggedViewModel = viewModel as IUntaggedViewModel;
                if (untaggedViewModel.PDFElement != null)
                {
                    // An artifact is returned whole under Artifacts. Under Text or Images, the
                    // search recurses to find matching content inside it.
                    if (untaggedViewModel.PDFElement is ArtifactElement)
                    {
                        if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                        {
                            lstSelectedViewModels.Add(viewModel);
                        }
                        else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly) || CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                        {
                            viewModel.Children.ToList().ForEach(vm => lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType(vm)));
                        }
                    }
                    else if (untaggedViewModel.PDFElement is PageElement || untaggedViewModel.Parent == null)
                    {
                        if (!CurrentSelectionType.IncludeValue(SelectionType.Tags))
                        {
                            viewModel.Children.ToList().ForEach(vm => lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType(vm)));
                        }
                    }
                    else if (untaggedViewModel.PDFElement is TextElement)
                    {
                        // Under Artifacts, content resolves upward to its artifact container
                        // through the parent. This check comes before TextOnly, so Artifacts wins
                        // when both are set.
                        if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                        {
                            if (untaggedViewModel.Parent != null && untaggedViewModel.Parent is T && !(untaggedViewModel.Parent is IUntaggedViewModel && ((IUntaggedViewModel)untaggedViewModel.Parent).PDFElement is PageElement))
                            {
                                lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType((T)untaggedViewModel.Parent));
                            }
                        }
                        else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                        {
                            lstSelectedViewModels.Add(viewModel);
                        }
                    }
                    else if (untaggedViewModel.PDFElement is AnnotationElement)
                    {
                        if (CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                        {
                            lstSelectedViewModels.Add(viewModel);
                        }
                    }
                    else if (untaggedViewModel.PDFElement is TextRunElement)
                    {
                        // For text runs the order is reversed from text elements: TextOnly is
                        // checked before Artifacts.
                        if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                        {
                            lstSelectedViewModels.Add(viewModel);
                        }
                        else if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                        {
                            if (untaggedViewModel.Parent != null && untaggedViewModel.Parent is T)
                            {
                                lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType((T)untaggedViewModel.Parent));
                            }
                        }
                    }
                    else if (untaggedViewModel.PDFElement is BasicElement)
                    {
                        if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                        {
                            if (untaggedViewModel.Parent != null && untaggedViewModel.Parent is T)
                            {
                                lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType((T)untaggedViewModel.Parent));
                            }
                        }
                        else if (CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                        {
                            var basicElement = untaggedViewModel.PDFElement as BasicElement;
                            if (basicElement.Type == BasicElementType.FormXObject || basicElement.Type == BasicElementType.Path || basicElement.Type == BasicElementType.Shading || basicElement.Type == BasicElementType.XObject || basicElement.Type == BasicElementType.Image)
                            {
                                lstSelectedViewModels.Add(viewModel);
                            }
                        }
                    }
                }
                else
                {
                    // A node without a PDF element is a grouping node, identified by its Type
                    // string. Both checks can match "Pages", so its children may be visited twice
                    // and yield duplicate entries.
                    if(CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                    {
                        if (untaggedViewModel.Type == "Annotations" || untaggedViewModel.Type == "Pages")
                        {
                            viewModel.Children.ToList().ForEach(vm => lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType(vm)));
                        }
                    }
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts) || CurrentSelectionType.IncludeValue(SelectionType.TextOnly) || CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                    {
                        if (untaggedViewModel.Type == "Artifacts" || untaggedViewModel.Type == "Pages")
                        {
                            viewModel.Children.ToList().ForEach(vm => lstSelectedViewModels.AddRange(SelectAccordingtoCurrentSelectionType(vm)));
                        }
                    }
           

                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "SelectAccordingtoCurrentSelectionType", "Finish");
            return lstSelectedViewModels;
        }

        /// <summary>
        /// After each view model, the per-page map is rebuilt from the whole accumulated
        /// _selectedPageElements set, not just from lst. Earlier selections are therefore included,
        /// and add=false removes elements from that set. Page lists stay free of duplicates.
        /// </summary>
        private Dictionary<int, List<IPageElement>> CreateSelectionModelElements(List<T> lst, bool add)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CreateSelectionModelElements", "Begin");
            Dictionary<int, List<IPageElement>> newSelection = new Dictionary<int, List<IPageElement>>();
            foreach (T vm in lst)
            {
                foreach (IPageElement element in vm.GetPageElements())
                {
                    if (add)
                    {
                        _selectedPageElements.Add(element);
                    }
                    else
                    {
                        _selectedPageElements.Remove(element);
                    }
                }

                foreach (var modelElement in _selectedPageElements)
                {
                    int pageNumber = modelElement.GetPageNumber();
                    if (newSelection.ContainsKey(pageNumber))
                    {
                        var list = newSelection[pageNumber];
                        if (!list.Contains(modelElement))
                        {
                            list.Add(modelElement);
                        }
                    }
                    else
                    {
                        var list = new List<IPageElement>();
                        list.Add(modelElement);
                        newSelection[pageNumber] = list;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "CreateSelectionModelElements", "Finish");
            return newSelection;
        }
        /// <summary>
        /// Reverse the selectedItems list
        /// </summary>
        public void ReverseSelection()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "ReverseSelection", "Begin");
            // This reverses the list in place and raises no change notification.
            _selectedItems.Reverse();
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultipleSelection", "ReverseSelection", "Finish");
        }
        ~MultipleSelection() { _selectedItems.Clear(); _selectedPageElements.Clear();  _selectedItems = null; _selectedPageElements = null; _compare = null; }
    }

#if INFRASTRUCTURE_009_SELECTIONTYPEHELPER // built once, from 019 SelectionTypeHelper.cs
    public static class SelectionTypeHelper
    {
        /// <summary>
        /// Removes selectionType value from selectionTypes with respect to the hierarchy and other types in the selectiontypes
        /// </summary>
        /// <returns>returns the SelectionTypes after removing the selectionType</returns>
        public static SelectionType RemoveValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "RemoveValue", "Begin");
            SelectionType resultType = selectionTypes;
            // A flag is cleared only while one of its partner flags stays set, so removal never
            // leaves its group empty. For example, removing Tagged from Tagged alone returns the
            // input unchanged.
            switch (selectionType)
            {
                case SelectionType.TextOnly:
                    if (IncludeValue(selectionTypes, SelectionType.AnnotationOnly) || IncludeValue(selectionTypes, SelectionType.ImagesOnly))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.ImagesOnly:
                    if (IncludeValue(selectionTypes, SelectionType.AnnotationOnly) || IncludeValue(selectionTypes, SelectionType.TextOnly))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.AnnotationOnly:
                    if (IncludeValue(selectionTypes, SelectionType.TextOnly) || IncludeValue(selectionTypes, SelectionType.ImagesOnly) || IncludeValue(selectionTypes, SelectionType.Artifacts))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Tags:
                    if (IncludeValue(selectionTypes, SelectionType.Artifacts))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Artifacts:
                    if (IncludeValue(selectionTypes, SelectionType.Tags) || IncludeValue(selectionTypes, SelectionType.AnnotationOnly))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Tagged:
                    if (IncludeValue(selectionTypes, SelectionType.Untagged))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Untagged:
                    if (IncludeValue(selectionTypes, SelectionType.Tagged))
                    {
                        resultType = selectionTypes & ~selectionType;
                    }
                    break;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "RemoveValue", "Finish");
            return resultType;
        }

        /// <summary>
        /// Adds the selectiontype with respect to the hierarchy and other types in the selection types
        /// </summary>
        /// <returns> returns the combined SelectionType</returns>
        public static SelectionType AddValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "AddValue", "Begin");
            var uniqueTypes = SelectionType.None;
            // The Tagged and Untagged bits from either argument are remembered before the switch,
            // because most cases overwrite selectionTypes and would otherwise drop them.
            if(IncludeValue(selectionTypes,SelectionType.Tagged) || IncludeValue(selectionType, SelectionType.Tagged))
            {
                uniqueTypes = SelectionType.Tagged;
            }
            if(IncludeValue(selectionTypes,SelectionType.Untagged) || IncludeValue(selectionType, SelectionType.Untagged))
            {
                uniqueTypes |= SelectionType.Untagged;
            }
            switch (selectionType)
            {
                case SelectionType.Exact:
                    if(uniqueTypes == SelectionType.None)
                        selectionTypes = selectionType | SelectionType.Tagged | SelectionType.Untagged;
                    else
                        selectionTypes = selectionType;
                    break;

                case SelectionType.TextOnly:
                case SelectionType.ImagesOnly:
                    // Text and Images combine with each other and with Annotations. Any other
                    // narrower type is replaced.
                    if (IncludeValue(selectionTypes, SelectionType.TextOnly) || IncludeValue(selectionTypes, SelectionType.ImagesOnly) || IncludeValue(selectionTypes, SelectionType.AnnotationOnly))
                        selectionTypes |= selectionType;
                    else
                        selectionTypes = selectionType;
                    break;
                case SelectionType.AnnotationOnly:
                    // Annotations join Text or Images only when Artifacts is absent. They join
                    // Artifacts only when Tags, Text and Images are all absent. Otherwise
                    // Annotations alone replace the filter.
                    if((IncludeValue(selectionTypes, SelectionType.TextOnly) || IncludeValue(selectionTypes, SelectionType.ImagesOnly)) && !IncludeValue(selectionTypes,SelectionType.Artifacts))
                    {
                        selectionTypes |= selectionType;
                    }
                    else if (IncludeValue(selectionTypes, SelectionType.Artifacts) && !IncludeValue(selectionTypes, SelectionType.Tags) && !IncludeValue(selectionTypes, SelectionType.TextOnly) && !IncludeValue(selectionTypes, SelectionType.ImagesOnly))
                        selectionTypes |= selectionType;
                    else
                        selectionTypes = selectionType;
                    break;
                case SelectionType.Tags:
                    // Tags join an existing Artifacts filter only when Annotations is absent.
                    if ((IncludeValue(selectionTypes, SelectionType.Artifacts) && !IncludeValue(selectionTypes, SelectionType.AnnotationOnly)) || IncludeValue(selectionTypes, SelectionType.Tags))
                        selectionTypes |= selectionType;
                    else
                        selectionTypes = selectionType;
                    break;
                case SelectionType.Artifacts:
                    // Artifacts join Tags, or join Annotations when Text and Images are absent.
                    // Otherwise Artifacts replace the filter.
                    if (IncludeValue(selectionTypes, SelectionType.Artifacts) || IncludeValue(selectionTypes, SelectionType.Tags) || (IncludeValue(selectionTypes, SelectionType.AnnotationOnly) && !IncludeValue(selectionTypes, SelectionType.TextOnly) && !IncludeValue(selectionTypes, SelectionType.ImagesOnly)))
                        selectionTypes |= selectionType;
                    else
                        selectionTypes = selectionType;
                    break;
                case SelectionType.Tagged:
                case SelectionType.Untagged:
                    {
                        selectionTypes |= selectionType;
                        break;
                    }
                default:
                        // Any other value replaces the whole filter, and only the remembered tree
                        // bits survive.
                        selectionTypes = selectionType;
                    break;
            }
            // This puts back the remembered tree bits after the switch. If neither was set, both
            // are added, so the result always names at least one tree.
            if(uniqueTypes != SelectionType.None )
            {
                if(IncludeValue(uniqueTypes, SelectionType.Tagged))
                {
                    selectionTypes |= SelectionType.Tagged;
                }
                if(IncludeValue(uniqueTypes, SelectionType.Untagged))
                {
                    selectionTypes |= SelectionType.Untagged;
                }
            }
            else
            {
                selectionTypes |= SelectionType.Tagged | SelectionType.Untagged;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "AddValue", "Finish");
            return selectionTypes;
        }
        /// <summary>
        /// Returns true if the SelectionType includes the given type.
        /// </summary>
        public static bool IncludeValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "IncludeValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "IncludeValue", "Finish");
            // Every bit of selectionType must be present. Passing SelectionType.None always
            // returns true, and passing a combined value needs all of its flags.
            return (selectionTypes & selectionType) == selectionType;
        }
    }
#endif

}
