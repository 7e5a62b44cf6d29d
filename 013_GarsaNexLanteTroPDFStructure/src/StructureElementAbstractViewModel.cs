using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyviDor;
using CyviDor.Model;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.UI;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GarsaNex.LanteTro.PDF.Structure
{
	/// <summary>
	/// An abstract view model to hold structure elements (ie RoleMappedElements and BasicElements).
	/// </summary>
	public abstract class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, ITreeModel
	{
		//used to tell if the user has selected an element; and thus, the table edit buttons need to be enabled/disabled
		private static bool _reloadTable;

		#region field constants

		protected IStructureViewModel _parent;
		protected ObservableCollection<IStructureViewModel> _children;
		protected bool _isSelected;
		protected bool _isExpanded;
		/// <summary>
		/// Static icon cache keyed by relative image path, shared by every view model type and
		/// created lazily on first Image access.
		/// </summary>
		internal static Dictionary<string, BitmapImage> _image;
		private bool _isCut;
		/// <summary>
		/// Static, so switching notifications off through any node switches them off for the whole
		/// tree.
		/// </summary>
		private static bool _isNotificationDisable;

		#endregion

		#region Properties
        public abstract string Caption { get; set; }

        public abstract string ToolTip { get; }

        public abstract ImageSource Image { get; }

        public abstract IStructureElement StructureElement { get; set; }

		public void ClearAll()
		{
			MultipleSelectionService.Clear();
			base.RaisePropertyChanged("ClearAll");
		}

		public override string ToString()
		{
			// Example: a collapsed node with children and caption "P" gives "P Tag collapse"; an
			// expanded node or a leaf gives "P Tag ".
			return string.Format("{0} Tag {1}", string.IsNullOrEmpty(Caption) ? string.Empty : Caption, IsExpanded || Children == null || Children.Count == 0 ? string.Empty : "collapse");
		}

		/// <summary>
		/// Wraps the single app-wide instance of the event aggregator. IT gets passed from TagsRoot.
		/// </summary>
		public IEventAggregator GlobalEventAggregator { get; set; }

		#endregion End IStructureViewModel Properties

		/// <summary>
		/// Use to create a structure element.
		/// </summary>
		/// <param name="modelElement">The model element being view model encpsulated.</param>
		/// <param name="parent">The structure's parent.</param>
		/// <param name="eventAggregator">Event aggregator from MEF.</param>
		public StructureElementAbstractViewModel(IStructureElement modelElement, IStructureViewModel parent, IEventAggregator eventAggregator = null)
		{
			//to add elements (basic/table elements) directly to the root, the event aggregator needs to be passed after creating the base element.
			// Will this break the logical structue tree elements that are created to map unlinked tags?  those aren't added to the structure tree.
			if (parent != null && parent is StructureElementAbstractViewModel)
			{
				// A child inherits the aggregator from its parent, so only a root needs one passed
				// in.
				this.GlobalEventAggregator = (parent as StructureElementAbstractViewModel).GlobalEventAggregator;
			}
			else
			{
				this.GlobalEventAggregator = eventAggregator;
			}

			// The derived StructureElement setter runs before the derived constructor body does,
			// so it must rely only on its own field.
			this.StructureElement = modelElement;

			if (parent != null)
			{
				this._parent = parent;
				// Every node shares its parent's selection service, so the whole tree has a single
				// selection; a new one is made only for a root with an element.
				this.MultipleSelectionService = _parent.MultipleSelectionService;
			}
			else if (this.StructureElement != null)
			{
				this.MultipleSelectionService = new MultipleSelection<IStructureViewModel>();
			}

			// Builds the entire subtree right away, because each child's constructor loads its own
			// children in turn.
			LoadChildren();
		}

		/// <summary>
		/// Dynamiclly load children from the underlying structure element.
		/// </summary>
		public void LoadChildren()
		{
			if (this._children == null)
			{
				this._children = new ObservableCollection<IStructureViewModel>();
			}

			// Clearing first lets LoadChildren be called again to rebuild from the model without
			// duplicating nodes.
			_children.Clear();

			if (this.StructureElement != null && this.StructureElement.Children != null)
			{
				foreach (var kid in this.StructureElement.Children)
				{
					var vm = TagsRootViewModel.CreateViewModel(kid, this);
					this._children.Add(vm);
				}
			}
		}

		/// <summary>
		/// Call to raise property changed event.
		/// </summary>
		/// <param name="propertyName">The name of the property for the property changed event.</param>
		public void PropertyChange(string propertyName)
		{
			base.RaisePropertyChanged(propertyName);
		}

		/// <summary>
		/// Gets a list of tags underneath this tag view model.
		/// </summary>
		/// <param name="parent">The parent to get the children from.</param>
		/// <returns>The children of the parent.</returns>
		public System.Collections.IEnumerable GetChildren(object parent)
		{
			if (parent == null)
			{
				// A null argument means the siblings of this node, or this node's own children
				// when it is the root.
				if (this.Parent != null)
				{
					parent = this.Parent;
				}
				else
				{
					parent = this;
				}
			}
			return (parent as IStructureViewModel).Children;
		}

		/// <summary>
		/// Determines if the this view model has children.
		/// </summary>
		/// <param name="parent">The view model to test for children.</param>
		/// <returns>A boolean stating if there are children or not.</returns>
		public bool HasChildren(object parent)
		{
			IStructureViewModel vmParent = parent as IStructureViewModel;
			// Throws if parent is null or is not an IStructureViewModel.
			return vmParent.Children != null && vmParent.Children.Count > 0;
		}

		/// <summary>
		/// Gets the list of selected nodes.
		/// </summary>
		/// <returns></returns>
		public System.Collections.IList GetSelectedNodes()
		{
			return MultipleSelectionService.SelectedItems;
		}

		/// <summary>
		/// Property to store user selected item when xaml code is actually just selecting hierarchcal elements too deep.
		/// Only use if the Selection object is IsUserSelected.
		/// </summary>
		public bool IsUserSelected { get; set; }

		/// <summary>
		/// Ends a selection batch and optionally clears the selection.
		/// </summary>
		/// <param name="clearSelection">Whether to clear the selected nodes.</param>
		public void EndBatchAndClearSelectedNodes(bool clearSelection)
		{
			if (clearSelection)
			{
				MultipleSelectionService.Clear();
			}
		}

		public virtual ObservableCollection<IStructureViewModel> Children
		{
			get
			{
				return _children;
			}
			set
			{
				if (_children != value)
				{
					_children = value;
					this.RaisePropertyChanged(() => this.Children);
				}
			}
		}

		/// <summary>
		/// Returns the parent structure element.
		/// </summary>
		public virtual IStructureViewModel Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				if (_parent != value)
				{
					_parent = value;
                    this.RaisePropertyChanged(() => this.Parent);
				}
			}
		}

		public virtual MultipleSelection<IStructureViewModel> MultipleSelectionService { get; private set; }

		/// <summary>
		/// Returns the IsExpanded value which represents the UI state of the structure element.
		/// </summary>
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
				// Notifies even when the value is unchanged, so a repeated assignment still
				// reaches the tree view.
				this.RaisePropertyChanged(() => this.IsExpanded);
			}
		}

		/// <summary>
		/// Becomes selected.
		/// </summary>
		public virtual bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// The getter reads _isSelected, which only SetSelected writes; this setter records
				// the change in the shared selection service, not in the field.
				if (value != IsSelected)
				{
					FilterHelper sh =DocumentFactory.GetDocument() != null ? DocumentFactory.GetDocument().SelectionFilterHelper : null;

					// Selection that comes from the page content, or a deselection, just toggles
					// membership; other selections also select the matching document elements.
					if (SelectedFromPhysical || IsSelected)
					{
						MultipleSelectionService.AddOrRemoveFromSelectedItems(this, IsUserSelected);
						if (sh != null)
						{
							if (SelectionTypeHelper.IncludeValue(sh.CurrentSelectionType, SelectionType.Element) || SelectionTypeHelper.IncludeValue(sh.CurrentSelectionType, SelectionType.Property))
							{
								//select the parent container if this is a last text run and filtering
								if (this is TextRunViewModel)
								{
									// Once every run under a parent is selected, the parent takes
									// their place in the selection at the index where the first of
									// them was found.
									if (Parent.Children.All(c => c.IsSelected))
									{
										var removeMe = MultipleSelectionService.SelectedItems.Where(e => e.Parent == this.Parent).FirstOrDefault();
										int i = MultipleSelectionService.SelectedItems.IndexOf(removeMe);
										Parent.IsUserSelected = false;
										Parent.IsSelected = true;
										// IndexOf gives -1 when no sibling was selected, and that
										// case skips the reordering.
										if (i > -1 && i < MultipleSelectionService.SelectedItems.Count)
										{
											MultipleSelectionService.SelectedItems.Remove(this.Parent);
											MultipleSelectionService.SelectedItems.Insert(i, this.Parent);
										}
									}
								}
							}
						}
						SelectedFromPhysical = false;
					}
					else 
					{
						if (sh != null)
						{
							//select innards of document tree.
							UiServices.SetBusyState();

							List<IModelElement> list = sh.SelectAccordingtoCurrentSelectionType(this.StructureElement.ModelElement, true);
							// Set only after SelectAccordingtoCurrentSelectionType has run, so
							// nested selection changes raised by the updates below do not filter
							// again.
							sh.EscapeFiltering = true;//just once so no stack overflow!

							if (list != null && list.Count > 0)
							{
								list.ForEach(l =>
								{
									IStructureViewModel vmodel = UiServices.GetElementStructureViewModel(l);
									if (vmodel != null)
									{
										// Adds an item that is missing, or toggles one whose state
										// differs from the requested value.
										if (!MultipleSelectionService.SelectedItems.Contains(vmodel) || vmodel.IsSelected != value)
										{
											MultipleSelectionService.AddOrRemoveFromSelectedItems(vmodel, false);
										}
									}
								});
							}

							if (this.IsUserSelected && this.IsSelected)
							{
								RaiseSelectionChanged();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Call if properties like IsCut need to set parent trees but not invoke the underlying member selection logic.
		/// </summary>
		public bool SelectedFromPhysical { get; set; }

		/// <summary>
		/// Becomes selected.
		/// </summary>
		public bool SetSelected
		{
			set
			{
				if (value != IsSelected)
				{
                    _isSelected = value;
                    this.RaisePropertyChanged(() => this.IsSelected);
				}
			}
		}

		/// <summary>
		/// Returns if the element is presently being cut
		/// This value is only TableDataCell's for now.
		/// </summary>
		public bool IsCut
		{
			get
			{
				return _isCut;
			}
			set
			{
				if (value != IsCut)
				{
					_isCut = value;
					this.RaisePropertyChanged(() => this.IsCut);
				}
			}
		}

		/// <summary>
		/// Returns a flat list of this structure elements children page elements.
		/// </summary>
		public IList GetPageElements()
		{
			List<IPageElement> list = new List<IPageElement>();

			// only if the tag-element is a basic-element (eg </page /> there is no tag-element.ModelElement)
			if ((this is BasicElementViewModel) && StructureElement.ModelElement is IPageElement)
			{
				list.Add(this.StructureElement.ModelElement as IPageElement);
			}
			else if (Children != null)
			{
				foreach (IStructureViewModel child in Children)
				{
					list.AddRange(child.GetPageElements().Cast<IPageElement>());
				}
			}
			return list;
		}

		public string TreePath
		{
			get
			{
				string path = string.Empty;
				//create the path (rooted at "0"). 
				//account for the fact that parent tags aren't created or won't be seen within the treeview
				if (this.Parent != null)
				{
					// Example: the second child of the root's first child gives "0,0,1"; the path
					// is rebuilt through every ancestor on each read.
					path = string.Format("{0},{1}", Parent.TreePath, Parent.Children.IndexOf(this));
				}
				else
				{
					path = "0";
				}

				return path;
			}
		}

		/// <summary>
		/// This property is not necessary for the structure tree ui, but is used for sorting in the Logical Structure Tree.
		/// </summary>
		/// <remarks>This property should be overridden.</remarks>
		[System.ComponentModel.Browsable(false)]
		public virtual string LogicalText
		{
			get { return null; }
		}

		/// <summary>
		/// Use this property to determine if a tag has logical text, or some alternate text.
		/// </summary>
		/// <remarks>This property should be overridden.</remarks>
		public virtual bool HasLogicalText
		{
			get { return false; }
		}

		#region events
		public void BringIntoView()
		{
			RaisePropertyChanged("BringIntoView");
		}

		/// <summary>
		/// Raises the SelectionItemsChanged event so the xaml 
		/// tag tree highlights the selected items of this tree.
		/// </summary>
		/// <param name="expandNodes"></param>
		/// <param name="highlightPhysical"></param>
		public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical=true, bool bringIntoView=true)
		{
			PDFDocument doc = DocumentFactory.GetDocument();
			if (doc != null && MultipleSelectionService != null)
			{
				if (_reloadTable)
				{
					// _reloadTable is static and is cleared after each call, so at most one table
					// reload is published for every time it is set.
					GlobalEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(true);
				}
				_reloadTable = false;
				if (expandNodes)
				{
					MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
				}
				MultipleSelectionService.RaiseSelectedItemsChanged();
				// When the root is selected nothing is highlighted; otherwise highlighting runs on
				// a worker task that the document's token can cancel.
				if (MultipleSelectionService.SelectedItems.Any(v=>v is TagsRootViewModel) == false)
				{
					// The selection is copied here, on the UI thread, so that selection changes made
					// later do not reach the worker task.
					var selected = MultipleSelectionService.SelectedItems.ToList();
					Task.Factory.StartNew(() =>
					{
						List<IModelElement> lst = new List<IModelElement>();
						selected.ForEach((vm) => { lst.Add(vm.StructureElement.ModelElement); });
						
						ModelElementSelectionHandler handler = ModelElementSelectionHandler.GetActiveInstance();
						if (handler == null) { handler = MultipleSelectionService.CreateSelectionHandler(this, handler); }
						var selElements = handler.CreateSelectionModelElements(lst, doc.SelectionFilterHelper);
						handler.HighlightSelection(selElements);
					}, doc.TokenSource.Token);
				}
			}
		}
		#endregion

		#region IInBatchSelection Members

		public bool IsInBatch
		{
			get { return false;}
		}

		public bool IsNotificationDisable
		{
			get
			{
				return StructureElementAbstractViewModel._isNotificationDisable;
			}
			set
			{
				StructureElementAbstractViewModel._isNotificationDisable = value;
			}
		}

		#endregion

		public void MoveTagUporDown(bool isUp)
		{
		}
	}
}
