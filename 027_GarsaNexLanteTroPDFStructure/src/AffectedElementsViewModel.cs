/*
 * Keeps the list of elements affected by a batch process or a search, shown in the
 * affected-elements panel, together with its status text, selection mode, context menu and key
 * bindings. The constructor subscribes to four event-aggregator events. Batch results replace
 * AffectedElements, sorted by tree path. Search events either remove one element or purge the
 * subtrees of earlier removals. Tag-selection events refresh the menu and key-binding
 * notifications, and focus events move focus to the view. Most methods read the static
 * TagsRootViewModel.CurrentTagRoot, and the operations of its current selection feed the menus and
 * key bindings.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using str = GarsaNex.LanteTro.PDF.SataLiteResources.Messages;
using ops = GarsaNex.LanteTro.PDF.SataLiteResources.Operations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace GarsaNex.LanteTro.PDF.Structure
{
	/// <summary>
	/// Exported to MEF under its concrete type, so importers ask for AffectedElementsViewModel
	/// itself.
	/// </summary>
	[Export(typeof (AffectedElementsViewModel))]
	public class AffectedElementsViewModel : NotificationObject
	{
		/// <summary>
		/// Count of _selectedElements at the last QueryResult refresh; UpdateSelectedElements
		/// compares against it so the text is reformatted only when the count changes.
		/// </summary>
		private int _counter;
		public string _queryResult;

		/// <summary>
		/// Index in AffectedElements of the element last removed by OnRemoveElements, or -1 when
		/// that removal failed or after the follow-up selection was made.
		/// </summary>
		private int _lastIndexOfRemoveElement;

	
		/// <summary>
		/// One cached menu per selection mode; ChangeOccured and OnSelectTags reset both to null so
		/// MenuOptions rebuilds them.
		/// </summary>
		private ContextMenu _contextMenuDefault;
		private ContextMenu _contextMenuParentChild;
		private bool _isFocused;
		public ObservableCollection<IStructureViewModel> SelectedElements
		{
			get { return _selectedElements; }
		}
		private ObservableCollection<IStructureViewModel> _selectedElements = new ObservableCollection<IStructureViewModel>();
        /// <summary>
        /// Elements removed one at a time since the last purge; the null-result branch of
        /// OnRemoveElements also removes their subtrees and then empties this list.
        /// </summary>
        private List<IStructureViewModel> _deletedList = new List<IStructureViewModel>();

        [ImportingConstructor]
		public AffectedElementsViewModel(IEventAggregator eventAggregator)
		{
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "AffectedElementsViewModel", "Begin");

            // The subscriptions go through the static DocumentFactory aggregator, so construction
            // throws when that aggregator has not been set.
            if (DocumentFactory.TheEventAggregator == null)
				throw new ArgumentNullException("eventAggregator");
			DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>()
					.Subscribe(ChangeOccured);
			DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Subscribe(OnRemoveElements);
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(OnSelectTags);
            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);

            // Every add, remove or reset in the selected-elements collection reruns the count
            // check.
            _selectedElements.CollectionChanged += (sender, e) => UpdateSelectedElements();


            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "AffectedElementsViewModel", "Finish");
        }

        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "FocusOnTextControl", "Begin");

            // Only a request naming the affected-elements region moves focus; other region names
            // are ignored.
            if (regionName == "AffectedElementsRegion")
            {
                AffectedElementsView.GetInstance.FocusOnControl();
            }
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "FocusOnTextControl", "Finish");
        }
        

		private void UpdateSelectedElements()
		{
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "UpdateSelectedElements", "Begin");

			// Runs when the count moved in either direction, e.g. _counter 3 and Count 5 formats
			// the text with the current AffectedElements count and 5, then stores 5.
			if (_counter < _selectedElements.Count
				|| _counter > _selectedElements.Count)
			{
				this.QueryResult = string.Format(str.QueryResult, this.AffectedElements.Count, _selectedElements.Count);
				_counter = _selectedElements.Count;
			}

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "UpdateSelectedElements", "Finish");
        }

		public string QueryResult
		{
			get{ return _queryResult; }
			set
			{
				_queryResult = value;
				RaisePropertyChanged(() => this.QueryResult);
			}
		}

		public void OnRemoveElements(IStructureViewModel result)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "OnRemoveElements", "Begin");

            // Every search event resets the mode to default, even when nothing is removed.
            SelectionMode = str.DefaultSelection;
            if (AffectedElements != null && AffectedElements.Count > 0)
			{
				if (result != null)
				{
					// StopHighlight and the static isInitialization counter are raised around the
					// removal and restored afterwards; the counter is incremented and decremented
					// rather than set, so nested callers keep it above its outer value.
					StopHighlight = true;
					StructureElementAbstractViewModel.isInitialization++;
					// The index is read before Remove, e.g. removing the element at index 2 stores
					// 2 so a later purge can select whatever then sits there; a failed Remove
					// stores -1 and blocks that reselection.
					var index = AffectedElements.IndexOf(result);
					if (AffectedElements.Remove(result))
						_lastIndexOfRemoveElement = index;
					else
						_lastIndexOfRemoveElement = -1;
					// Added even when Remove returned false, so its subtree is still purged later.
					_deletedList.Add(result);
					QueryResult = string.Format(str.QueryResult, AffectedElements.Count, _selectedElements.Count);
					StructureElementAbstractViewModel.isInitialization--;
					StopHighlight = false;
				}
				else
				{
					StructureElementAbstractViewModel.isInitialization++;
					foreach (IStructureViewModel item in _deletedList)
					{
						// Matches every element whose path begins with the deleted element's path,
						// such as its descendants; ToList copies the matches first because
						// removing while enumerating the lazy query would change the collection
						// mid-enumeration.
						var remove = AffectedElements.Where(v => v.TreePath.StartsWith(item.TreePath)).ToList();
						if (remove != null && remove.Count>0)
							remove.ForEach(v => AffectedElements.Remove(v));
						remove.Clear();
					}
					_deletedList.Clear();
					StructureElementAbstractViewModel.isInitialization--;

					// Reselection happens only after a successful single removal.
					if (_lastIndexOfRemoveElement > -1)
					{
						// The tag root's batch is ended and its selected nodes cleared before the
						// new selection is made.
						if (TagsRootViewModel.CurrentTagRoot != null)
							TagsRootViewModel.CurrentTagRoot.EndBatchAndClearSelectedNodes(true);
						if (AffectedElements.Count > 0)
						{
							// The index is clamped to the last element, e.g. removed index 4 with
							// 3 elements left selects index 2, while 6 left selects index 4.
							var selectItem = AffectedElements[AffectedElements.Count > _lastIndexOfRemoveElement
								? _lastIndexOfRemoveElement
								: AffectedElements.Count - 1];
							if (selectItem != null)
							{
								selectItem.IsSelected = true;
								// A change notification named "Selected" is raised; OnSelectTags
								// raises "UnSelected" as its counterpart.
								RaisePropertyChanged("Selected");
							}
						}
						// Reset so a later null result without a new removal does not reselect.
						_lastIndexOfRemoveElement = -1;
					}
				}
			}
			RaisePropertyChanged(() => this.SelectionMode);
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "OnRemoveElements", "Finish");

        }

		public PDFDocument Document
		{
			get { return DocumentFactory.GetDocument(); }
		}

		public ObservableCollection<IStructureViewModel> AffectedElements { get; private set; }

		private void ChangeOccured(IList<IStructureViewModel> ch)
		{
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "ChangeOccured", "Begin");

            // An empty list sends OnSelectTags into its else branch, which returns the selection
            // mode to default before the new results are loaded.
            OnSelectTags(new List<IStructureViewModel>());
			_contextMenuDefault = null;
			_contextMenuParentChild = null;
			StopHighlight = false;
			// Sorted by TreePath with AlphanumComparatorFast; assigning a new collection instance
			// is why AffectedElements needs the explicit change notification below.
			var ordered = ch.ToList().OrderBy(e => e.TreePath, new AlphanumComparatorFast());
			AffectedElements = new ObservableCollection<IStructureViewModel>(ordered);
			QueryResult = string.Format(str.QueryResult, AffectedElements.Count, _selectedElements.Count);
			RaisePropertyChanged(() => AffectedElements);
			// Only a non-empty result publishes the affected-elements region name on the generic
			// object event.
			if (ch != null && ch.Count > 0)
				DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>()
							   .Publish(PanelNames.AffectedElementsRegion);
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "ChangeOccured", "Finish");

        }

		public void OnSelectTags(List<IStructureViewModel> tags)
		{
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "OnSelectTags", "Begin");

            // With both lists non-empty, the menu cache is cleared and KeyBindings and MenuOptions
            // are notified so bindings re-read them; otherwise the view model returns to default
            // mode.
            if (tags != null && tags.Count > 0 && AffectedElements != null && AffectedElements.Count > 0)
			{
				StopHighlight = false;
				_contextMenuDefault = null;
				_contextMenuParentChild = null;
				RaisePropertyChanged(() => KeyBindings);
				RaisePropertyChanged(() => MenuOptions);
				RaisePropertyChanged("Selected");
			}
			else
			{
				StopHighlight = false;
				SelectionMode = str.DefaultSelection;
				RaisePropertyChanged(() => SelectionMode);
				RaisePropertyChanged("UnSelected");
			}
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "OnSelectTags", "Finish");
        }

		public void SelelctedStructures(List<IStructureViewModel> lst)
		{
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "SelelctedStructures", "Begin");

            // Does nothing while there is no tag root or the root is in a batch.
            if (TagsRootViewModel.CurrentTagRoot != null && !TagsRootViewModel.CurrentTagRoot.IsInBatch)
			{
				TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.IsParentChildSeletionMode = true;
				// Each listed element is marked selected but not user-selected after parent-child
				// mode is switched on in the selection service.
				lst.ForEach(v =>
				{
					v.IsUserSelected = false;
					v.IsSelected = true;
				});
				// From here MenuOptions and GetCurrentSelectionOperations use the parent-child
				// menu and its reduced operation list.
				SelectionMode = str.ParentChildSelection;
				TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true);
				RaisePropertyChanged(() => SelectionMode);
			}
			ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "SelelctedStructures", "Finish");
        }

		/// <summary>
		/// The shown code sets it only to str.DefaultSelection or str.ParentChildSelection; it
		/// raises no notification itself, so callers raise it.
		/// </summary>
		public string SelectionMode { get; set; }

		private List<Operation> CurrentSelectionOperations
		{
			get
			{
				// An empty list stands in when there is no tag root, so KeyBindings yields no
				// bindings instead of failing.
				var item = new List<Operation>();
				if (TagsRootViewModel.CurrentTagRoot != null)
					item = TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations;
				return item;
			}
		}

		public IList<KeyBinding> KeyBindings
		{
			get
			{
				// A new flattened list is built on every read from the current selection's
				// operations.
				var binding = new List<KeyBinding>();
				foreach (var item in CurrentSelectionOperations)
				{
					var lst = GetOperationNestedKeyBindings(item);
					if (lst != null && lst.Count > 0)
						binding.AddRange(lst);
				}
				return binding;
			}
		}

		private List<KeyBinding> GetOperationNestedKeyBindings(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetOperationNestedKeyBindings", "Begin");

            var binding = new List<KeyBinding>();
			// Operations with children contribute only their descendants' bindings; leaves
			// contribute their own binding when it is set.
			if (item.Children != null && item.Children.Count > 0)
				foreach (var child in item.Children)
				{
					var lst = GetOperationNestedKeyBindings(child);
					if (lst != null && lst.Count > 0)
						binding.AddRange(lst);
				}
			else
			{
				var operationBinding = item.OperationKeyBinding;
				if (operationBinding != null)
				{
					binding.Add(operationBinding);
					// Operations whose text contains "sibling" also get a cloned binding on the
					// Add key when the text equals CreateTagAfterAsSibling and on Subtract
					// otherwise, so each answers to two keys.
					if (operationBinding.CommandParameter is Operation
					    && ((Operation) operationBinding.CommandParameter).Text.Contains("sibling"))
					{
						var operationBindingAs = operationBinding.Clone() as KeyBinding;
						operationBindingAs.Key = ((Operation)operationBinding.CommandParameter).Text == ops.CreateTagAfterAsSibling ? Key.Add : Key.Subtract;
						binding.Add(operationBindingAs);
					}
				}
			}
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetOperationNestedKeyBindings", "Finish");
            return binding;
        }

		public virtual ContextMenu MenuOptions
		{
			get
			{
				ContextMenu menu = null;
				if (TagsRootViewModel.CurrentTagRoot == null)
					return null;

				// While either cached slot is empty, every read builds a fresh menu; once both are
				// filled the cached one for the current mode is returned.
				if (_contextMenuDefault == null || _contextMenuParentChild == null)
				{
					var currentOperations = GetCurrentSelectionOperations();
					// With no operations for the current selection, the getter returns null.
					if (currentOperations.Count > 0)
					{
						menu = new ContextMenu();
						foreach (var item in currentOperations)
						{
							var newItem = GetMenuItem(item);
							menu.Items.Add(newItem.Key);
							// Only operations with a key add their binding to the menu's
							// InputBindings, and GetMenuItem returns a null binding for the
							// others.
							if (item.Key != Key.None)
								menu.InputBindings.Add(newItem.Value);
						}
						// A built menu is cached only in the slot for the current mode, and only
						// if that slot is empty.
						if (SelectionMode == str.ParentChildSelection && _contextMenuParentChild == null)
							_contextMenuParentChild = menu;
						if (SelectionMode == str.DefaultSelection && _contextMenuDefault == null)
							_contextMenuDefault = menu;
					}
				}
				else
					menu = SelectionMode == str.ParentChildSelection
						       ? _contextMenuParentChild
						       : _contextMenuDefault;
				return menu;
			}
		}

		private List<Operation> GetCurrentSelectionOperations()
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetCurrentSelectionOperations", "Begin");

            var lstMenuOption = new List<Operation>();
			var selectedList =TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems;
			if (selectedList != null && selectedList.Count > 0)
			{
				// The options of the last selected item are the starting set.
				var view = selectedList.LastOrDefault();
				lstMenuOption  = view.MenuOptions.ToList();

				// With mixed item types only options whose Text appears in every selected item's
				// options survive, e.g. Cut, Copy, Merge against Cut, Copy leaves Cut, Copy;
				// ToList iterates a copy so removals do not disturb the loop.
				if (!selectedList.TrueForAll(t => t.GetType() == view.GetType()))
				{
					selectedList.ForEach(v =>
						                     {
							                     lstMenuOption.ToList()
							                                                    .ForEach(o =>
								                                                             {
									                                                             if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() == 0)
																										 {
																											 lstMenuOption.Remove(o);
																										 }							                                                             
								                                                             });
						});
				}

				// Parent-child mode removes the merge, highlight, clipboard and level-up
				// operations from the list.
				if (SelectionMode == str.ParentChildSelection)
				{
						var o = lstMenuOption.Where(oo => oo.Text == ops.MergeTag).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.MergeTables).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.HighlightContent).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.Cut).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.Copy).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.Paste).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

						o = lstMenuOption.Where(oo => oo.Text == ops.LevelUp).FirstOrDefault();
						if (o != null)
							lstMenuOption.Remove(o);

					o = lstMenuOption.Where(oo => oo.Text == ops.LevelUpChildren).FirstOrDefault();
					if (o != null)
						lstMenuOption.Remove(o);
				}
			}

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetCurrentSelectionOperations", "Finish");
            return lstMenuOption;
		}

		private KeyValuePair<MenuItem, KeyBinding> GetMenuItem(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetMenuItem", "Begin");

            var newItem = new MenuItem();
			// Only leaf operations get a command; a parent item just opens its submenu.
			if (item.Children == null || item.Children.Count == 0)
			{
				newItem.Command = item.Command;
				newItem.CommandParameter = item.CommandParameter;
			}
			newItem.Header = item.Text;
			KeyBinding operationBinding = null;
			if (item.Key != Key.None)
			{
				operationBinding = item.OperationKeyBinding;
				// With modifiers, KeyGestureConverter formats the whole gesture as display text;
				// without them the Key name alone is shown.
				if (item.Modifiers != ModifierKeys.None)
				{
					System.Windows.Input.KeyGestureConverter KeyGestureConverter = new KeyGestureConverter();
					newItem.InputGestureText = KeyGestureConverter.ConvertToString(operationBinding.Gesture);
				}
				else
				{
					newItem.InputGestureText = operationBinding.Key.ToString();
				}
			}
			if (item.Children != null && item.Children.Count > 0)
				foreach (var child in item.Children)
				{
					// Children are built recursively, and each child with a key adds its binding
					// to the parent item's InputBindings.
					var newItemChild = GetMenuItem(child);
					newItem.Items.Add(newItemChild.Key);
					if (child.Key != Key.None)
						newItem.InputBindings.Add(newItemChild.Value);
				}
			// IsChecked is copied only when the operation sets it, otherwise the MenuItem keeps
			// its default.
			if (item.IsChecked.HasValue)
				newItem.IsChecked = item.IsChecked.Value;
			var pair = new KeyValuePair<MenuItem, KeyBinding>(newItem, operationBinding);
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsViewModel", "GetMenuItem", "Finish");
            return pair;
		}

		/// <summary>
		/// Set true only while OnRemoveElements removes a single element; a plain property with no
		/// change notification.
		/// </summary>
		public bool StopHighlight { get; set; }

		public bool IsFocused
		{
			get { return this._isFocused; }

			set
			{
				if (value != _isFocused)
				{
					this._isFocused = value;
					RaisePropertyChanged(() => this.IsFocused);
				}
			}
		}

		/// <summary>
		/// The finalizer drops the collections and cached menus by setting their fields to null.
		/// </summary>
		~AffectedElementsViewModel()
		{
			_selectedElements.CollectionChanged -= (sender, e) => UpdateSelectedElements();
			_selectedElements = null;
			_contextMenuParentChild = null;
			_contextMenuDefault = null;
			AffectedElements = null;
        }
	}
}
