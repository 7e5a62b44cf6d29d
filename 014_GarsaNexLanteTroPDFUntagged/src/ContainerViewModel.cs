/*
 * Base node of the untagged tree, which also answers the tree control's ITreeModel queries. Every
 * node in one tree shares the selection service created by the parentless root, so selection is
 * tree-wide. Setting IsSelected either toggles the node in that shared list, possibly promoting
 * the parent once all text-run siblings are selected, or widens the selection through the
 * document's filter helper. RaiseSelectionChanged then notifies listeners and highlights the
 * selected elements on a background task. Icons are cached in a static dictionary shared by all
 * nodes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using CyviDor.Model;

using Microsoft.Practices.Prism.ViewModel;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    //Didn't have any view model for untagged control, so created one
    public class ContainerViewModel : NotificationObject, IUntaggedViewModel, ITreeModel
    {
        /// <summary>
        /// Keyed by relative image path and created lazily by Image, so each bitmap is loaded once
        /// for all nodes.
        /// </summary>
        internal static Dictionary<string, BitmapImage> _image;
        private ObservableCollection<IUntaggedViewModel> _children;
        private IUntaggedViewModel _parent;
        private PDFElement _pdfElement;
        private bool _isExpanded;
        private bool _isSelected;
        /// <summary>
        /// File name under the Images folder, set by subclass constructors; an empty or whitespace
        /// name makes Image return null.
        /// </summary>
        internal string _imageName;

        public override string ToString()
        {
            // Adds 'collapse' only for a collapsed node with at least one child; an expanded,
            // empty or childless node gets an empty second part.
            return string.Format("{0} {1}", string.IsNullOrEmpty(Type) ? string.Empty : Type,
            IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
        }

        /// <summary>
        /// A child reuses its parent's selection service and page number so the whole tree shares
        /// one selection; only a null parent makes a new service.
        /// </summary>
        protected ContainerViewModel(IUntaggedViewModel parent)
        {
            Parent = parent;
            if (Parent != null)
            {
                MultipleSelectionService = Parent.MultipleSelectionService;
                PageNumber = Parent.PageNumber;
            }
            else
            {
                MultipleSelectionService = new MultipleSelection<IUntaggedViewModel>();
            }

            _children = new ObservableCollection<IUntaggedViewModel>();
        }

        public ContainerViewModel(IUntaggedViewModel parent, string type, string imageName)
            : this(parent)
        {
            Type = type;
            _imageName = imageName;
        }

        #region ITreeModel Members

        /// <summary>
        /// A null argument is resolved to this node's parent, or to this node if it has none. Any
        /// other argument that is not an IUntaggedViewModel becomes null through the cast and
        /// throws on reading Children.
        /// </summary>
        public System.Collections.IEnumerable GetChildren(object parent)
        {
            if (parent == null)
            {
                if (Parent != null)
                {
                    parent = Parent;
                }
                else
                {
                    parent = this;
                }
            }

            return (parent as IUntaggedViewModel).Children;
        }

        /// <summary>
        /// A node with a null or empty child list reports no children.
        /// </summary>
        public bool HasChildren(object parent)
        {
            IUntaggedViewModel node = parent as IUntaggedViewModel;

            return node.Children != null && node.Children.Count > 0;
        }

        public System.Collections.IList GetSelectedNodes()
        {
            return MultipleSelectionService.SelectedItems;
        }

        /// <summary>
        /// Only clears the shared selection when asked; this class keeps no batch state.
        /// </summary>
        public void EndBatchAndClearSelectedNodes(bool clearSelection)
        {
            if (clearSelection)
                MultipleSelectionService.Clear();
        }

        #endregion ITreeModel Members

        public void PropertyChange(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public ObservableCollection<IUntaggedViewModel> Children
        {
            get
            {
                return _children;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                }

                // Raised even when the value is unchanged, so bound views refresh on every set.
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        //Very important code if we select a sibling node.
        //If that happens this node no longer is bold.
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            // This setter never writes _isSelected itself; the stored flag changes only through
            // SetSelected, so a set here acts as a request routed through the selection service
            // and the filter helper.
            set
            {
                if (value != IsSelected)
                {
                    FilterHelper filterHelper = DocumentFactory.GetDocument() != null
                        ? DocumentFactory.GetDocument().SelectionFilterHelper : null;
                    // A selection coming from the physical view, or a change on a node already
                    // selected, is toggled directly in the shared list.
                    if (SelectedFromPhysical || IsSelected)
                    {
                        MultipleSelectionService.AddOrRemoveFromSelectedItems(this, IsUserSelected);

                        // Only for text runs while stels or physical selection is active: once
                        // every sibling is selected, the parent takes their place as a selected
                        // item.
                        if (filterHelper != null
                            && (filterHelper.CurrentSelectionType.IncludeValue(SelectionType.StelsSelection)
                            || filterHelper.CurrentSelectionType.IncludeValue(SelectionType.PhysicalSelection))
                            && PDFElement != null
                            && PDFElement is TextRunElement)
                        {
                            if (Parent.Children.All(c => c.IsSelected))
                            {
                                // The parent is reinserted at the index of the first selected item
                                // under it. For example, if that child sat at index 2, the parent
                                // goes to index 2, keeping its place in the selection order.
                                IUntaggedViewModel item = MultipleSelectionService.SelectedItems
                                    .Where(e => e.Parent == Parent).FirstOrDefault();

                                int index = MultipleSelectionService.SelectedItems.IndexOf(item);

                                // For a ContainerViewModel parent, clearing IsUserSelected first
                                // keeps its own setter from raising the selection change.
                                Parent.IsUserSelected = false;
                                Parent.IsSelected = true;
                                if (index > -1 && index < MultipleSelectionService.SelectedItems.Count)
                                {
                                    MultipleSelectionService.SelectedItems.Remove(Parent);
                                    MultipleSelectionService.SelectedItems.Insert(index, Parent);
                                }
                            }
                        }

                        // Reset so the next set from the tree goes through the filtering branch.
                        SelectedFromPhysical = false;

                        return;
                    }
                    else
                    {
                        // Without an open document nothing happens. Otherwise the filter helper
                        // widens the selection by the current selection type. Each matching view
                        // model is toggled when it is missing from the list or its state differs
                        // from the requested value.
                        if (filterHelper != null)
                        {
                            UiServices.SetBusyState();
                            //Added because stel actually expand the perspective
                            //if this were set to false.
                            //This would happen in selection for chinese document
                            //when you reduce level selection when you select a grand
                            //child node.
                            filterHelper.EscapeFiltering = true;
                            List<IModelElement> modelElements = filterHelper.SelectAccordingtoCurrentSelectionType(
                                PDFElement.ModelElement, false, true);

                            if (modelElements != null && modelElements.Count > 0)
                            {
                                modelElements.ForEach(l =>
                                {
                                    IUntaggedViewModel vm = UiServices.GetElementUntaggedViewModel(l);

                                    if (vm != null)
                                    {
                                        if (!MultipleSelectionService.SelectedItems.Contains(vm) || vm.IsSelected != value)
                                        {
                                            MultipleSelectionService.AddOrRemoveFromSelectedItems(vm, false);
                                        }
                                    }
                                });
                            }

                            //  Binding the IsSelected would set these value to empty.
                            //  when you click on a node that is expanded but has all
                            //  its descendants select.
                            if (IsUserSelected && IsSelected)
                            {
                                RaiseSelectionChanged(expandNodes: false, highlightPhysical: true);
                            }
                        }
                    }
                }
            }
        }

        public bool SelectedFromPhysical { get; set; }

        public MultipleSelection<IUntaggedViewModel> MultipleSelectionService { get; private set; }

        /// <summary>
        /// Write-only path that stores the flag and notifies IsSelected bindings while skipping all
        /// the selection logic of the IsSelected setter.
        /// </summary>
        public bool SetSelected
        {
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public bool IsUserSelected { get; set; }

        /// <summary>
        /// Comma-separated index path from the root, which is '0'. The third child of the root's
        /// second child gives '0,1,2'. A node not yet added to its parent's Children gets -1 as its
        /// own index.
        /// </summary>
        public string TreePath
        {
            get
            {
                string path = string.Empty;

                if (Parent != null)
                {
                    path = string.Format("{0},{1}", Parent.TreePath, Parent.Children.IndexOf(this));
                }
                else
                    path = "0";

                return path;
            }
        }

        /// <summary>
        /// Uses a property-changed event with this name as a signal to the view.
        /// </summary>
        public void BringIntoView()
        {
            RaisePropertyChanged("BringIntoView");
        }

        public void ClearAll()
        {
            MultipleSelectionService.Clear();
            RaisePropertyChanged("ClearAll");
        }

        /// <summary>
        /// Does nothing without an open document. It optionally expands the selected nodes, always
        /// raises the selection-changed event, and starts highlighting unless the pages root is
        /// among the selected items.
        /// </summary>
        public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true)
        {
            PDFDocument doc = DocumentFactory.GetDocument();
            if (doc != null && MultipleSelectionService != null)
            {
                if (expandNodes)
                {
                    MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
                }

                MultipleSelectionService.RaiseSelectedItemsChanged();

                if (!MultipleSelectionService.SelectedItems.Any(v => v is PagesViewModel))
                {
                    // Highlighting runs off the UI thread and can be cancelled through the
                    // document's token. The selection is copied here, on the UI thread, so that
                    // selection changes made later do not reach the task.
                    var selected = MultipleSelectionService.SelectedItems.ToList();
                    // The task maps each selected node to its model element and reuses the active
                    // selection handler or creates one. It then groups the elements by page
                    // through the filter helper and highlights them.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            List<IModelElement> lst = new List<IModelElement>();
                            selected.ForEach(vm => lst.Add(vm.PDFElement.ModelElement));

                            ModelElementSelectionHandler selectionHandler = ModelElementSelectionHandler.GetActiveInstance();

                            if (selectionHandler == null)
                            {
                                selectionHandler = MultipleSelectionService.CreateSelectionHandler(this, selectionHandler);
                            }

                            Dictionary<int, List<IPageElement>> dic =
                                selectionHandler.CreateSelectionModelElements(lst, doc.SelectionFilterHelper);

                            selectionHandler.HighlightSelection(dic, false);
                        }, doc.TokenSource.Token);
                }
            }
        }

        public IUntaggedViewModel Parent
        {
            get
            {
                return _parent;
            }

            set
            {
                if (value != _parent)
                {
                    _parent = value;
                    RaisePropertyChanged(() => Parent);
                }
            }
        }

        public PDFElement PDFElement
        {
            get
            {
                return _pdfElement;
            }

            protected set
            {
                _pdfElement = value;
            }
        }

        //
        //Added the formatted type string for treeview binding
        //
        public virtual string Type { get; protected set; }

        public ImageSource Image
        {
            get
            {
                // Builds '../Images/' plus the icon name and loads the bitmap on first use; later
                // reads with the same name return the cached instance.
                if (!string.IsNullOrWhiteSpace(_imageName))
                {
                    if (_image == null)
                    {
                        _image = new Dictionary<string, BitmapImage>();
                    }

                    string location = "../Images/" + _imageName;

                    if (!_image.Keys.Contains(location))
                    {
                        _image[location] = new BitmapImage(new System.Uri(location, System.UriKind.RelativeOrAbsolute));
                    }

                    return _image[location];
                }
                else
                {
                    return null;
                }
            }
        }

        //
        //Added the page number for node assignment
        //
        public int PageNumber { get; internal set; }

        //
        //Added so tagged view can select all child nodes on parent node selectionx
        //
        public IList GetPageElements()
        {
            // A basic-element node whose model element is a page element returns just that
            // element. Any other node gathers what each child's GetPageElements returns, so a page
            // node collects the elements of its leaves.
            List<IPageElement> Elements = new List<IPageElement>();

            //Getting IPageElement for Text Objects
            if (this is BasicElementViewModel && PDFElement.ModelElement is IPageElement)
            {
                Elements.Add(PDFElement.ModelElement as IPageElement);
            }
            else
            {
                //Getting IPageElements for all children
                foreach (IUntaggedViewModel Child in Children)
                {
                    Elements.AddRange(Child.GetPageElements().Cast<IPageElement>());
                }
            }

            return Elements;
        }
    }
}
