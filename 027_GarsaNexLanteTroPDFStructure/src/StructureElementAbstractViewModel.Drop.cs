using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using Microsoft.Practices.Prism.ViewModel;
using PropertyTools;
using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, IDragSource, IDropTarget,
        IMultipleSelection<IStructureViewModel>, ISupportsUndo
    {
        #region Methods


        /// <summary>
        /// The tree's callers name the four places a dropped node can go in several ways; they are
        /// brought to the four names Drop and DropModeSwitch handle: Body (last child), BeforeParent
        /// (first child), BeforeElement (previous sibling) and AfterParent (next sibling). Over means
        /// into the target for DropModeSwitch and in place of (before) the target for Drop.
        /// </summary>
        internal static DropPosition CanonicalDropPosition(DropPosition mode, bool overIsInto)
        {
            // Positions that are already canonical (Body, BeforeParent, AfterParent,
            // BeforeElement) and any value not listed here fall through to default and are
            // returned unchanged.
            switch (mode)
            {
                case DropPosition.Inside: case DropPosition.Into: case DropPosition.Add: case DropPosition.Append: case DropPosition.Child:
                    return DropPosition.Body;
                case DropPosition.Over:
                    return overIsInto ? DropPosition.Body : DropPosition.BeforeElement;
                // BelowIsChild becomes BeforeParent, which DropModeSwitch turns into an insert at
                // index 0 of the target's own children.
                case DropPosition.BelowIsChild:
                    return DropPosition.BeforeParent;
                case DropPosition.After: case DropPosition.InsertAfter: case DropPosition.Below:
                    return DropPosition.AfterParent;
                case DropPosition.Before: case DropPosition.InsertBefore: case DropPosition.Deep:
                    return DropPosition.BeforeElement;
                default:
                    return mode;
            }
        }

        /// <summary>
        /// Only a node that is an IList&lt;IDragSource&gt; is acted on; any other object just logs
        /// and runs the finally block.
        /// </summary>
        public virtual void Drop(object node, DropPosition mode, bool copy) {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Drop", "Begin");
            // Over is resolved with overIsInto false, so here it means "before the target".
            // DropModeSwitch canonicalizes again, but by then the value is already BeforeElement
            // and stays that way.
            mode = CanonicalDropPosition(mode, false);
            try
            {
                if (node is IList<IDragSource>)
                {
                    // The list is copied, so reordering it below leaves the caller's list
                    // untouched.
                    List<IDragSource> nodes = (node as IList<IDragSource>).ToList();

                    var doc = DocumentFactory.GetDocument();
                    // The dragged list is replaced by the physical-page selection only when every
                    // condition holds: a filter helper exists, its selection type excludes
                    // Paragraph, the physical list is non-empty and the selection order is
                    // Document.
                    if (doc.SelectionFilterHelper != null && !doc.SelectionFilterHelper.CurrentSelectionType.IncludeValue(SelectionType.Paragraph) && doc.ListWhileSelectedFromPhysical != null && doc.ListWhileSelectedFromPhysical.Count > 0 && doc.SelectionOrder == SelectionOrderType.Document)
                    {
                        nodes = new List<IDragSource>();
                        foreach (IModelElement modelElements in doc.ListWhileSelectedFromPhysical)
                        {
                            // Physical elements whose object is not an IDragSource are skipped, so
                            // the rebuilt list can be shorter than the physical selection.
                            if (modelElements.GetObject() is IDragSource)
                                nodes.Add(modelElements.GetObject() as IDragSource);
                        }
                        // The physical list is emptied here, so a later drop does not reuse the
                        // same selection.
                        doc.ListWhileSelectedFromPhysical.Clear();
                    }

                    // AfterParent inserts each node right after this node, so each later node
                    // lands in front of the earlier ones. For A,B,C unreversed the result is
                    // X,C,B,A. Dropping the reversed list C,B,A gives X,A,B,C, which is the
                    // dragged order.
                    if (mode == DropPosition.AfterParent)
                    {
                        Dictionary<int, IDragSource> reverseTags = new Dictionary<int, IDragSource>();
                        List<IDragSource> DraogSrc = new List<IDragSource>();
                        foreach (IDragSource elem in nodes)
                        {
                            ElementType type;
                            if (elem is IStructureViewModel)
                                type = (elem as IStructureViewModel).StructureElement.ModelElement.GetElementType();
                            else
                                type = (elem as IUntaggedViewModel).PDFElement.ModelElement.GetElementType();

                            // Page elements are kept out of the reversal. They are put back at
                            // their original index in the list, so their position in the sequence
                            // does not change.
                            if (type == ElementType.Page)
                            {
                                // The key is the page's index in the unreversed list, and that
                                // index is where it is re-inserted below.
                                reverseTags[nodes.IndexOf(elem)] = elem;
                            }
                            else
                                DraogSrc.Add(elem);

                        }

                        // Example: A,P,B with P a page gives A,B here, then B,A, then P inserted
                        // at index 1 gives B,P,A.
                        DraogSrc.Reverse();
                        foreach (KeyValuePair<int, IDragSource> kv in reverseTags)
                        {
                            DraogSrc.Insert(kv.Key, kv.Value);
                        }
                        nodes = DraogSrc;
                    }

                    // Every move and copy in the loop is grouped into a single "Drop Tag" undo
                    // step.
                    using (new UndoBatch(this, "Drop Tag", false))
                    {
                        foreach (IDragSource nodeObj in nodes)
                        {
                            if (nodeObj is IStructureViewModel)
                            {
                                IStructureViewModel n = nodeObj as IStructureViewModel;
                                // With copy set, a new view model tree is built and dropped, and
                                // the original node stays where it was.
                                if (copy)
                                    n = CopyStructureViewModel(n);

                                // The effective new parent is this node for a Body drop. For the
                                // sibling positions it is Parent, because the node becomes this
                                // node's sibling.
                                if (IsFigureAParentOfXobject)
                                {
                                    var droppedInto = mode == DropPosition.Body ? this : Parent;
                                    var xobjType = droppedInto as IStructureViewModel;
                                    if ((n.StructureElement.ModelElement is IXObject) && xobjType != null && xobjType.StructureElement.ModelElement.GetElementType() != ElementType.Figure)
                                    {
                                        // The element is not being dropped into a figure tag, wrap it in a figure and drop that
                                        var pargraph = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Figure), xobjType.StructureElement), xobjType);
                                        (pargraph as StructureElementAbstractViewModel).DropModeSwitch(n, DropPosition.Body);
                                        // The dragged node is already in the new Figure's body, so
                                        // the Figure is what gets placed at the drop position.
                                        n = pargraph;
                                    }
                                }
                                DropModeSwitch(n, mode);
                            }
                            else
                            {
                                // A node that is not a structure view model is cast with as;
                                // anything else becomes null, and TagUntaggedElement does nothing
                                // for null.
                                IUntaggedViewModel unTag = nodeObj as IUntaggedViewModel;
                                TagUntaggedElement(unTag, mode);
                            }
                        }
                    }

                    // This runs only for AfterParent, the same case whose node order was reversed
                    // before the batch.
                    if (mode == DropPosition.AfterParent)
                        MultipleSelectionService.ReverseSelection();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. Nodes placed before the failure stay
                // placed, and the undo batch has already been disposed by the using block.
                LogManager.WriteMessage(e, true);
            }
            finally {
                // The shared span state is reset after every drop, failed or not.
                AutoGenerated.AutoText = null;
                AutoGenerated.IsText = false;
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Drop", "Finish");
        }

        /// <summary>
        /// copy, not cut.
        /// </summary>
        internal IStructureViewModel CopyStructureViewModel(IStructureViewModel vm, bool includeChildren = true)
        {
            // Builds a fresh element of the same type and copies values by reflection, then wraps
            // it in a new view model under the original's parent.
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CopyStructureViewModel", "Begin");
            var mElement = vm.StructureElement.ModelElement;
            var newElement = RoleMappedElement.Create(mElement.GetElementType());

            // Candidate setters are public one-argument methods whose names start with "Set",
            // except those starting with "SetID".
            var setters = newElement.GetType().GetMethods().Where(mi => mi.Name.StartsWith("Set") && !mi.Name.StartsWith("SetID") && mi.IsPublic && mi.GetParameters().Count() == 1).ToArray();
            // Candidate getters are any public methods returning string or bool.
            var getters = mElement.GetType().GetMethods().Where(mi => (mi.ReturnType == typeof(string) || mi.ReturnType == typeof(bool)) && mi.IsPublic).ToArray();
            foreach (var setter in setters)
            {
                // Every "Set" in the name is removed, and the first getter whose name ends with
                // the rest is used. For example, SetTitle gives "Title" and could match GetTitle.
                var name = setter.Name.Replace("Set", string.Empty);
                // SetPdfID passes the SetID filter because it starts with "SetP", so it is
                // excluded here by name.
                if (name.Equals("PdfID", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                var mi = getters.FirstOrDefault(MI => MI.Name.EndsWith(name));
                if (mi != null)
                {
                    object getter = mi.Invoke(mElement, null);
                    setter.Invoke(newElement, new object[] { getter });
                }
            }
            // The copy is attached under vm.Parent, so vm must have a parent.
            var viewModel = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(newElement, vm.Parent.StructureElement), vm.Parent);

            if (includeChildren)
            {
                foreach (var child in vm.Children)
                {
                    // Children are copied with the default includeChildren, so the whole subtree
                    // is copied.
                    var childCopy = CopyStructureViewModel(child);
                    // Each child copy was built under its original parent. It is detached and
                    // re-parented to the new copy in both the view model and its structure element
                    // before being added.
                    childCopy.Detach();
                    childCopy.Parent = viewModel;
                    childCopy.StructureElement.Parent = (PDFElement)viewModel.StructureElement;
                    viewModel.Children.Add(childCopy);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CopyStructureViewModel", "Finish");
            return viewModel;
        }

        public void TagUntaggedElement(IUntaggedViewModel untagged, DropPosition mode)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TagUntaggedElement", "Begin");
            try
            {
                if (untagged != null)
                {
                    // A composite untagged node is flattened, and each basic element inside it
                    // becomes its own tag.
                    foreach (IUntaggedViewModel untag in GetBasicElementsOfUntaggedElement(untagged))
                    {
                        // Basic elements whose PDFElement is not an IStructureElement are skipped.
                        IStructureElement structureElement = untag.PDFElement as IStructureElement;

                        if (structureElement != null)
                        {
                            var droppedInto = mode == DropPosition.Body ? this : Parent;

                            var newSelectedChild = TagsRootViewModel.CreateViewModel(structureElement, droppedInto);

                            // A true result places the tag directly. False puts it into the
                            // existing AutoText span. Null first places the span itself at the
                            // drop position and then puts the tag inside it.
                            var result = IsDropInTextContainer(untag.PDFElement, droppedInto );
                            if (result == false || result == null)
                            {
                                if (result == null)
                                    DropModeSwitch(AutoGenerated.AutoText, mode);

                                //create a span element and attach the selected child tag to it
                                AutoGenerated.AutoText.DropModeSwitch(newSelectedChild, DropPosition.Body);
                                // The span is collapsed after each tag is added to it.
                                AutoGenerated.AutoText.IsExpanded = false;
                            }
                            else
                            {
                                // Unlike the path in Drop, here the Figure is placed first and the
                                // tag is then dropped into its body.
                                if (IsFigureAParentOfXobject && (untag.PDFElement.ModelElement is IXObject) && droppedInto.StructureElement.ModelElement.GetElementType() != ElementType.Figure)
                                {
                                    // The element is not being dropped into a figure tag, wrap it in a figure and drop into that
                                    var pargraph = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Figure), droppedInto.StructureElement), droppedInto);
                                    DropModeSwitch(pargraph, mode);
                                    (pargraph as StructureElementAbstractViewModel).DropModeSwitch(newSelectedChild, DropPosition.Body);
                                }
                                else
                                   DropModeSwitch(newSelectedChild, mode);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure stops the loop, and tags already created stay in the tree.
                LogManager.WriteMessage(e, true);
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TagUntaggedElement", "Finish");
        }

        /// <summary>
        /// Detaches every visited node, including composites, and returns the BasicElement leaves
        /// in depth-first order. A leaf that is not a BasicElement adds nothing, so an empty list
        /// is possible.
        /// </summary>
        public List<IUntaggedViewModel> GetBasicElementsOfUntaggedElement(IUntaggedViewModel untagged)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetBasicElementsOfUntaggedElement", "Begin");
            var basicElements = new List<IUntaggedViewModel>();
            untagged.DetachAndClear();
            //if the element is a composite element, recursivly take down each of the children until you reach the basic elements
            if (untagged.Children != null && untagged.Children.Count > 0)
            {
                // The children are snapshotted because each recursive call detaches the child it
                // visits.
                foreach (var child in untagged.Children.ToList())
                    basicElements.AddRange(GetBasicElementsOfUntaggedElement(child));
            }
            //if the element is a basic element, then add it to the returned list of BasicElements
            else if (untagged.PDFElement != null && untagged.PDFElement is BasicElement)
                basicElements.Add(untagged);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetBasicElementsOfUntaggedElement", "Finish");
            return basicElements;
        }

        /// <summary>
        /// Over is canonicalized with overIsInto true, so here it means "into this node".
        /// </summary>
        public void DropModeSwitch(IStructureViewModel child, DropPosition mode)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DropModeSwitch", "Begin");
            mode = CanonicalDropPosition(mode, true);
            // Dropping a node onto itself does nothing.
            if (child != this)
            {
                PDFElement elm = child.StructureElement as PDFElement;    
                var droppedInto = mode == DropPosition.Body ? this : Parent;
                bool? result = IsDropInTextContainer(elm, droppedInto);
                if (result == false || result == null)
                {
                    if (result == null)
                        DropModeSwitch(AutoGenerated.AutoText, mode);

                    //create a span element and attach the selected child tag to it
                    AutoGenerated.AutoText.DropModeSwitch(child, DropPosition.Body);
                    ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DropModeSwitch", "Finish");
                    return;
                }

                //A structure view model dropped onto me (CAN be in the middle of a children list)
                child.Detach();
                switch (mode)
                {
                    case DropPosition.Body:
                        child.Parent = this;
                        child.StructureElement.Parent = (PDFElement)this.StructureElement;
                        Children.Add(child);
                        IsExpanded = true;
                        break;
                    case DropPosition.BeforeParent:    //INSERT
                        child.Parent = this;
                        child.StructureElement.Parent = (PDFElement)this.StructureElement;
                        Children.Insert(0, child);
                        IsExpanded = true;
                        break;
                    case DropPosition.AfterParent:    //APPEND
                        child.Parent = this.Parent;
                        child.StructureElement.Parent = (PDFElement)this.Parent.StructureElement;
                        // The child goes right after this node. If this node is not found, IndexOf
                        // returns -1 and the insert is at 0.
                        this.Parent.Children.Insert(this.Parent.Children.IndexOf(this) + 1, child);
                        break;
                    case DropPosition.BeforeElement:
                        child.Parent = this.Parent;
                        child.StructureElement.Parent = (PDFElement)this.Parent.StructureElement;
                        int childIndex = this.Parent.Children.IndexOf(this);
                        // A missing index (-1) is clamped to 0, so the child goes to the front.
                        this.Parent.Children.Insert(childIndex < 0 ? 0 : childIndex, child);
                        break;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DropModeSwitch", "Finish");
        }

        #endregion

        #region MultipleSelection

        /// <summary>
        /// Only this class can replace the service. IsSelected and SetSelected use it as the shared
        /// record of selected tree items.
        /// </summary>
        public virtual MultipleSelection<IStructureViewModel> MultipleSelectionService { get; private set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The change event is raised only when the value actually changes.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }
            }
        }
        /// <summary>
        /// Its a Property for Select Element in TreeView. 
        /// </summary>
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The setter never writes _isSelected itself. The value argument is only compared,
                // and the change happens through the calls into the selection service.
                if (value != IsSelected) {                    
                    FilterHelper filterHelper = DocumentFactory.GetDocument()?.SelectionFilterHelper;
                    // The user-selection flag is read before the service calls so that the event
                    // at the end uses the value from entry.
                    bool selectedByuser = IsUserSelected;
                    // A selection that came from the physical view, or any deselect, toggles this
                    // node alone. Selecting from the tree instead goes through the filter helper.
                    if (SelectedFromPhysical || IsSelected)
                    {
                        MultipleSelectionService.AddOrRemoveFromSelectedItems(this, IsUserSelected);
                        if (filterHelper != null)
                        {
                            if (filterHelper.CurrentSelectionType.IncludeValue(SelectionType.Content) || filterHelper.CurrentSelectionType.IncludeValue(SelectionType.List))
                            {
                                if (this is TextRunViewModel)
                                {
                                    // When every sibling text run is selected, the parent
                                    // paragraph is selected in their place. It takes the list
                                    // position of the first selected item that has that parent.
                                    if (((this as TextRunViewModel).Parent.Children.All(c => c.IsSelected)))
                                    {
                                        var parentSelected = MultipleSelectionService.SelectedItems.Where(e => e.Parent == (this as TextRunViewModel).Parent).FirstOrDefault();
                                        var index = MultipleSelectionService.SelectedItems.IndexOf(parentSelected);
                                        (this as TextRunViewModel).Parent.IsUserSelected = false;
                                        (this as TextRunViewModel).Parent.IsSelected = true;
                                        // IndexOf gives -1 when no such item is found, and then
                                        // the parent is left where the selection added it.
                                        if (index > -1 && index < MultipleSelectionService.SelectedItems.Count)
                                        {
                                            MultipleSelectionService.SelectedItems.Remove((this as TextRunViewModel).Parent);
                                            MultipleSelectionService.SelectedItems.Insert(index, (this as TextRunViewModel).Parent);
                                        }
                                    }
                                }
                            }
                        }
                        // The flag is cleared, so the next change to this node is treated as a
                        // tree selection.
                        SelectedFromPhysical = false;
                    }
                    else if (filterHelper != null)
                    {
                        UiServices.SetBusyState();
                        // EscapeFiltering is saved and switched off after the filtered lookup. It
                        // is restored once every matching view model has been toggled.
                        bool filter = filterHelper.EscapeFiltering;
                        List<IModelElement> listModelElm = filterHelper.SelectAccordingtoCurrentSelectionType(this.StructureElement.ModelElement);
                        filterHelper.EscapeFiltering = false;
                        if (listModelElm != null && listModelElm.Count > 0)
                        {
                            listModelElm.ForEach(l =>
                            {
                                IStructureViewModel text = UiServices.GetElementStructureViewModel(l);
                                if (text != null)
                                {
                                    // An element is toggled only when it is not yet in the
                                    // selection or its selection state differs from the requested
                                    // value.
                                    if (!MultipleSelectionService.SelectedItems.Contains(text) || text.IsSelected != value)
                                    {
                                        MultipleSelectionService.AddOrRemoveFromSelectedItems(text);
                                    }
                                }
                            });
                        }

                        filterHelper.EscapeFiltering = filter;
                    }

                    // The selection-changed event is raised only when the change started from a
                    // user selection.
                    if (selectedByuser)
                    {                        
                        RaiseSelectionChanged(!IsSelected, true);                        
                    }
                }
            }
        }

        public bool SelectedFromPhysical { get; set; }

        /// <summary>
        /// Write-only: it sets the backing field directly and skips all of the IsSelected logic.
        /// </summary>
        public bool SetSelected
        {
            set
            {
                if (value != IsSelected)
                {
                    _isSelected = value;
                    // The handler is removed before it is added, so repeated selects leave at most
                    // one subscription.
                    if (value == true)
                    {
                        (MultipleSelectionService as INotifyPropertyChanged).PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
                        (MultipleSelectionService as INotifyPropertyChanged).PropertyChanged += OnMultipleSelectionServicePropertyChanged;
                    }
                    else
                        (MultipleSelectionService as INotifyPropertyChanged).PropertyChanged -= OnMultipleSelectionServicePropertyChanged;

                    // A programmatic select outside an undo batch, made while the "Tag" window is
                    // active, raises SelectedThenFocus instead of the plain IsSelected
                    // notification.
                    if (value == true && !IsInBatch && !IsUserSelected && DocumentFactory.ActiveWindow == "Tag")
                        RaisePropertyChanged("SelectedThenFocus");
                    else
                        RaisePropertyChanged(() => IsSelected);
                }
            }
        }
        #endregion
    }
}
