using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Untagged
{
	/// <summary>
	/// MEF gives each import a new instance because the part is NonShared; each instance replaces
	/// the static ExpandandCollapsedCommand with its own.
	/// </summary>
	[Export(typeof(UntaggedViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class UntaggedViewModel : NotificationObject, IFocused
	{
		/// <summary>
		/// Null until OnDocumentOpened receives a non-null document, and replaced by a new
		/// PagesViewModel for each document opened after that.
		/// </summary>
		private IUntaggedViewModel pageRoot;
		/// <summary>
		/// Items marked by Cut and waiting for Paste; each is cast to ContainerViewModel when its
		/// IsCut mark is switched on or off.
		/// </summary>
		private List<IDragSource> cutList;
		/// <summary>
		/// Set by OnTagSelected only when exactly one structure tag that has a parent is selected;
		/// TagUntagged drops into it, and CanTagUntagged is false while it is null.
		/// </summary>
		private IStructureViewModel _selectedTag;
		private bool _isFocused;
		private string _proprtiesTitle;
		/// <summary>
		/// This instance's own copy of the static command; the finalizer compares the two to find
		/// out whether a later instance has replaced the static one.
		/// </summary>
		private DelegateCommand<object> _expandandCollapsedCommand;

		public IUntaggedViewModel TreeRoot
		{
			get { return pageRoot; }
		}
		
		#region Constructor
		/// <summary>
		/// Takes no imports: the event aggregator and the document both come from DocumentFactory
		/// statics.
		/// </summary>
		[ImportingConstructor]
		public UntaggedViewModel()
		{
			// Each method writes a Begin and a Finish entry naming module, class and method; some
			// lambdas below also log Finish once for each item they evaluate.
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "UntaggedViewModel", "Begin");

			// Construction fails when DocumentFactory has no aggregator yet, because every
			// subscription below depends on it.
			if (DocumentFactory.TheEventAggregator == null)
			{
				throw new ArgumentNullException("eventAggregator");
			}
			// The commands must exist before OnDocumentOpened runs, since the menu operations it
			// builds hold these exact references.
			this.TagUntaggedCommand = new DelegateCommand(TagUntagged, CanTagUntagged);
			TagAnnotationsCommand = new DelegateCommand(TagAnnotations, CanTagAnnotations);

			CutCommand = new DelegateCommand(Cut, CanCut);
			PasteCommand = new DelegateCommand(Paste, CanPaste);
			// Highlighting can always be executed; HighlightContent itself checks whether TreeRoot
			// exists.
			HighlightContentCommand = new DelegateCommand(HighlightContent, delegate { return true; });
			this.ConfirmationRequest = new InteractionRequest<Confirmation>();
			// The property is static, so this assignment replaces the command of any earlier
			// instance; the field on the next line keeps this instance's copy.
			ExpandandCollapsedCommand = new DelegateCommand<object>(ExpandandCollapseTag, CanExpandandCollapseTag);
			_expandandCollapsedCommand = ExpandandCollapsedCommand;
			cutList = new List<IDragSource>();
			// The panel is made before the shell opens the document, so the tree is built once
			// DocumentFactory publishes it; until then pageRoot stays null.
			DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().Subscribe(OnDocumentOpened);
			// Handles a document that is already open when the panel is made; a null result is
			// ignored inside OnDocumentOpened.
			OnDocumentOpened(DocumentFactory.GetDocument());
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "UntaggedViewModel", "Finish");
		}

		/// <summary>
		/// Rebuilds the tree for a document and wires it up; a null document leaves the current
		/// state unchanged.
		/// </summary>
		private void OnDocumentOpened(PDFDocument document)
		{
			if (document == null)
				return;

			// This static flag tells ContainerViewModel code that the tree is being built; it is
			// reset at the end of this method.
			ContainerViewModel.isInitialization = true;
			pageRoot = new PagesViewModel(document.UntaggedRoot);
			// Expand and Collapse share one command and differ only by their CommandParameter,
			// true or false, which ExpandandCollapseTag parses.
			pageRoot.MenuOptions.AddRange(new List<Operation> { 
                new Operation(Operations.Tag) { Command = TagUntaggedCommand, Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/applychanges.png", UriKind.RelativeOrAbsolute)), Shortcut = "(Ctrl+[)"},
                new Operation(Operations.TagAnnotations) { Command = TagAnnotationsCommand, Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/applychanges.png", UriKind.RelativeOrAbsolute)),Shortcut="(Ctrl+O)"}, 
				new Operation(Operations.Cut){Command = CutCommand,Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/cut.png", UriKind.RelativeOrAbsolute)),Shortcut="(Ctrl+X)"},
                new Operation(Operations.Paste) { Command = PasteCommand,Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/paste.png", UriKind.RelativeOrAbsolute)),Shortcut="(Ctrl+V)"},
                new Operation(Operations.HighlightContent) { Command = HighlightContentCommand },
                new Operation(Operations.Expand) { Command = ExpandandCollapsedCommand, CommandParameter = true },
                new Operation(Operations.Collapse) { Command = ExpandandCollapsedCommand, CommandParameter = false }
			});
			// Alert WPF to redraw the toolbar when an can-execute changes on one of the commands shown there.

			pageRoot.MultipleSelectionService.PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
			// Removing the handler before adding it leaves exactly one subscription from this
			// instance on the service.
			pageRoot.MultipleSelectionService.PropertyChanged += OnMultipleSelectionServicePropertyChanged;

			// Prism keys events by their type, so the IList and List versions of
			// IStructureViewModel are separate channels: the first untags elements and the second
			// reports the structure selection.
			DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().Subscribe(OnUntagTaggedElements);
			DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(OnTagSelected);
            // A true payload empties the tree; a false payload does nothing.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe(delegate(bool clear)
            {
                if (clear)
                {
                    pageRoot.ClearAll();
                }
            });
			DocumentFactory.TheEventAggregator.GetEvent<UntaggedCompositePresentationEvent>().Subscribe(ChangeInUnTag);
			DocumentFactory.TheEventAggregator.GetEvent<PaginationCompositePresentationEvent>().Subscribe(CreatePagination);
			DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);
			ContainerViewModel.isInitialization = false;
            // Clear Undo stack when initial list is completed.
            UndoService.Current[document].Clear();
			// The view re-reads both properties; Menu creates a new ContextMenu on each read, so
			// the new menu options appear.
			RaisePropertyChanged(() => TreeRoot);
			RaisePropertyChanged(() => Menu);
		}

		#endregion Constructor
		/// <summary>
		/// Hands each given structure element to ContainerViewModel.UntaggedTagElement and then
		/// restores a sensible selection. It acts only when a document exists, the list isn't empty
		/// and the root is a ContainerViewModel.
		/// </summary>
		private void OnUntagTaggedElements(IList<IStructureViewModel> tags)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnUntagTaggedElements", "Begin");
			var document = DocumentFactory.GetDocument();
			if (document != null && tags != null && tags.Count > 0 && pageRoot != null && pageRoot is ContainerViewModel)
			{
				bool TagReturn = false;
                FilterHelper filterHelper = document.SelectionFilterHelper;
				if (filterHelper != null)
				{
					// TagReturn is true when the current selection filter includes annotation-only
					// or artifacts; only then is selection moved to a neighbour after untagging,
					// and filtering is escaped for the whole operation.
					TagReturn = SelectionTypeHelper.IncludeValue(filterHelper.CurrentSelectionType, SelectionType.AnnotationOnly) || SelectionTypeHelper.IncludeValue(filterHelper.CurrentSelectionType, SelectionType.Artifacts);
					filterHelper.EscapeFiltering = TagReturn;
				}
				var containerViewModel = pageRoot as ContainerViewModel;
				List<IStructureViewModel> modi = tags.ToList();
				// item1 is the last tag in the list; tree notifications stay off for all items
				// except this one, so the view refreshes once rather than once for each element.
				var item1 = modi.LastOrDefault();
				pageRoot.IsNotificationDisable = true;
				// The anchor for the later reselection is the last item selected in the first
				// tag's selection service, not the first tag itself.
				var lastSelected = modi.FirstOrDefault();
				if (lastSelected != null)
					lastSelected = lastSelected.MultipleSelectionService.SelectedItems.LastOrDefault();
				foreach (var item in modi)
				{
					var IsItemLast = item == item1;
					var parent = item.Parent;
					// Parent and index are read before UntaggedTagElement removes the item, so the
					// sibling now at that position can be selected afterwards.
					var parentIndex = parent != null ? parent.Children.IndexOf(item) : 0;
					//Notification is disabled to increase the performance of complete operation.
					if (IsItemLast)
					{
						pageRoot.IsNotificationDisable = false;
					}
					containerViewModel.UntaggedTagElement(this.pageRoot, item);

					if (IsItemLast)
					{
						pageRoot.IsNotificationDisable = true;
					}

					// UndoStack lists the newest change first; the search event is published for
					// each item unless the latest change is a leader-splitting text-run change.
					var lastChange = (from change in UndoService.Current[DocumentFactory.GetDocument()].UndoStack select change).FirstOrDefault();
					if (lastChange != null && lastChange.Description != Operations.SplitTextRunLeaders)
					{
						DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(item);
					}
					// When the anchor is reached under an annotation or artifact filter: an empty
					// parent is selected and expanded; otherwise the child at the old index is
					// selected, clamped to the last child. Example: parent had 3 children, the
					// item at index 2 is removed, count becomes 2, index becomes 1. Without a
					// parent the last tag is selected.
					if (item == lastSelected & TagReturn)
					{
						if (parent != null)
						{
							if ((parent).Children.Count == 0)
							{
								(parent).IsSelected = true;
								(parent).IsExpanded = true;
							}
							else
							{
								if ((parent).Children.Count <= parentIndex)
								{
									parentIndex = (parent).Children.Count - 1;
								}
								if (parentIndex > -1)
									parent.Children[parentIndex].IsSelected = true;
							}
						}
						else
						{
							((IMultipleSelection<IStructureViewModel>)item1).IsSelected = true;
						}
						// A null payload is published after the reselection.
						DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(null);
					}
				}
				// Notifications come back on and one selection-changed event is raised from the
				// last item, giving the single refresh that was deferred.
				pageRoot.IsNotificationDisable = false;
				item1.RaiseSelectionChanged();
				(containerViewModel).MultipleSelectionService.SelectedItems.ForEach(item =>
				{
					((IMultipleSelection<IUntaggedViewModel>)item).IsExpanded = true;
				});
				containerViewModel.MultipleSelectionService.Clear();
				if (filterHelper != null)
				{
					filterHelper.EscapeFiltering = false;
				}
				AutoGenerated.AutoArtifact = null;
				AutoGenerated.AutoText = null;
				AutoGenerated.IsText = false;
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnUntagTaggedElements", "Finish");
		}

		/// <summary>
		/// Records the structure tag to drop into. Example: two tags selected, or one root tag
		/// without a parent, gives null, and Tag is disabled.
		/// </summary>
		private void OnTagSelected(List<IStructureViewModel> tags)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnTagSelected", "Begin");
			var firstTag = tags.FirstOrDefault();
			_selectedTag = tags.Count == 1 && firstTag != null && firstTag.Parent != null ? firstTag : null;

			TagUntaggedCommand.RaiseCanExecuteChanged();
			TagAnnotationsCommand.RaiseCanExecuteChanged();
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnTagSelected", "Finish");
		}
		public void FocusOnTextControl(string regionName)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "FocusOnTextControl", "Begin");
			if ("UntaggedRegion".Equals(regionName))
			{
				UntaggedView.GetInstance.FocusOnControl();
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "FocusOnTextControl", "Finish");
		}
		#region TagUntaggedCommand

		public DelegateCommand TagUntaggedCommand { get; private set; }
		/// <summary>
		/// Drops every item selected in the untagged tree inside the chosen tag, then raises
		/// selection-changed on that tag; nothing happens without a chosen tag.
		/// </summary>
		private void TagUntagged()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "TagUntagged", "Begin");
			if (_selectedTag != null)
			{
				var dragDropElements = new List<IDragSource>();
				dragDropElements.AddRange(pageRoot.MultipleSelectionService.SelectedItems);
				_selectedTag.Drop(dragDropElements, DropPosition.Inside);
				_selectedTag.RaiseSelectionChanged();
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "TagUntagged", "Finish");
		}

		/// <summary>
		/// True when a tag is chosen and each selected item has something to tag. Empty Artifacts
		/// or Annotations containers fail, and so does a page whose first and last child containers
		/// are both empty. TrueForAll returns true for an empty selection, so a chosen tag with
		/// nothing selected still enables the command.
		/// </summary>
		private bool CanTagUntagged()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Begin");

			var flag = _selectedTag != null;

			if (flag)
			{
				flag = pageRoot.MultipleSelectionService.SelectedItems.ToList().TrueForAll(u =>
				{
					if (u is ArtifactsViewModel)
					{
						if (((IMultipleSelection<IUntaggedViewModel>)u).Children.Count == 0)
						{
							ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Finish");
							return false;
						}
					}
					if (u is AnnotationsViewModel)
					{
						if (((IMultipleSelection<IUntaggedViewModel>)u).Children.Count == 0)
						{
							ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Finish");
							return false;
						}
					}
					if (u is PageViewModel)
					{
						// Only the first and last children of the page are checked; a page is
						// rejected only when both of them have no children.
						if (((IMultipleSelection<IUntaggedViewModel>)((IMultipleSelection<IUntaggedViewModel>)u).Children.FirstOrDefault()).Children.Count == 0)
							if (((IMultipleSelection<IUntaggedViewModel>)((IMultipleSelection<IUntaggedViewModel>)u).Children.LastOrDefault()).Children.Count == 0)
							{
								ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Finish");
								return false;
							}
					}
					ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Finish");
					return true;
				});
			}

			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagUntagged", "Finish");
			return flag;
		}

		#endregion TagUntaggedCommand

		#region TagAnnotationsCommand

		public DelegateCommand TagAnnotationsCommand { get; private set; }
		/// <summary>
		/// Collects annotation elements per page and publishes them as one list, inside a single
		/// undo batch. A pages node adds every page, a page node adds itself, and an annotations
		/// node adds its parent page; single annotation elements are gathered, deduplicated and
		/// grouped by page number. Example: single annotations on pages 3 and 1 give two groups,
		/// published in the order 1, 3.
		/// </summary>
		private void TagAnnotations()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "TagAnnotations", "Begin");
			List<BasicElement> annots = null;
			List<IUntaggedViewModel> tagCollection = pageRoot.MultipleSelectionService.SelectedItems.ToList();

			if (tagCollection.Count > 0)
			{
				// Subscribers handle the publish inside this using block, so changes they record
				// through the undo service fall into this one TagAnnotations undo entry.
				using (new UndoBatch(DocumentFactory.GetDocument(), Operations.TagAnnotations))
				{
					List<TagAnnotations> annotsColl = new List<TagAnnotations>();

					foreach (var tag in tagCollection)
					{
						// Each item is deselected before its annotations are gathered.
						tag.IsSelected = false;
						if (tag is PagesViewModel)
						{
							foreach (PageViewModel page in ((IMultipleSelection<IUntaggedViewModel>)tag).Children)
							{
								var anntot = GetAnnotations(page);

								if (anntot != null && anntot.Count > 0)
								{
									annotsColl.Add(new TagAnnotations(page.PageNumber, anntot));
								}
							}
						}
						else if (tag is PageViewModel)
						{
							List<BasicElement> anntot = GetAnnotations(tag as PageViewModel);

							if (anntot != null && anntot.Count > 0)
							{
								annotsColl.Add(new TagAnnotations((tag as PageViewModel).PageNumber, anntot));
							}
						}
						else if (tag is AnnotationsViewModel)
						{
							List<BasicElement> anntot = GetAnnotations(tag.Parent as PageViewModel);
							if (anntot != null && anntot.Count > 0)
							{
								annotsColl.Add(new TagAnnotations((tag.Parent as PageViewModel).PageNumber,
																	 anntot));
							}
						}
						else if (tag.PDFElement is AnnotationElement)
						{
							if (annots == null)
							{
								annots = new List<BasicElement>();
							}
							if (!(annots.Contains(tag.PDFElement as BasicElement)))
							{
								annots.Add(tag.PDFElement as BasicElement);
							}
						}
					}

					if (annots != null && annots.Count > 0)
					{
						// GroupBy keeps the order of first appearance; the sort by PageNumber
						// before publishing fixes the final order.
						var ss = annots.GroupBy(bb => bb.PageNumber).ToList();

						if (ss != null)
						{
							foreach (var item in ss)
							{
								annotsColl.Add(new TagAnnotations(item.Key, item.ToList()));
							}
						}
					}

					if (annotsColl.Count > 0)
					{
						DocumentFactory.TheEventAggregator.GetEvent<TagAnnotationsCompositePresentationEvent>().Publish(annotsColl.OrderBy(n => n.PageNumber).ToList());
					}
				}

				// Once tagging is done, clear the selections.
				pageRoot.MultipleSelectionService.Clear();
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "TagAnnotations", "Finish");
		}

		/// <summary>
		/// Returns the PDF elements of the page's first child container cast to BasicElement, after
		/// deselecting the page. An empty list comes back for a null page or an empty first child,
		/// and callers skip empty lists.
		/// </summary>
		private List<BasicElement> GetAnnotations(PageViewModel page)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "GetAnnotations", "Begin");
			List<BasicElement> annots = new List<BasicElement>();

			if (page != null)
			{
				page.IsSelected = false;
				var tempObj = page.Children.FirstOrDefault();

				if (tempObj != null && ((IMultipleSelection<IUntaggedViewModel>)tempObj).Children.Count > 0)
				{
					annots = ((IMultipleSelection<IUntaggedViewModel>)tempObj).Children.Select(a => a.PDFElement).Cast<BasicElement>().ToList();
				}
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "GetAnnotations", "Finish");
			return annots;
		}

		/// <summary>
		/// True when at least one selected item has taggable annotations; an empty selection gives
		/// false. Artifact, text and non-annotation items are rejected, as are a page with an empty
		/// first child and an empty annotations container. A pages node counts when any of its
		/// pages has a non-empty first child, and any other item counts.
		/// </summary>
		private bool CanTagAnnotations()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Begin");
			var flag = pageRoot.MultipleSelectionService.SelectedItems.ToList().Any(u =>
			{
				// && binds tighter than ||, so the non-annotation test applies only to
				// BasicElementViewModel items.
				if (u is ArtifactsViewModel || u is ArtifactViewModel || u is TextViewModel || u is BasicElementViewModel && !(u.PDFElement is AnnotationElement) || (u is PageViewModel && ((IMultipleSelection<IUntaggedViewModel>)((IMultipleSelection<IUntaggedViewModel>)u).Children.FirstOrDefault()).Children.Count == 0 || (u is AnnotationsViewModel && ((IMultipleSelection<IUntaggedViewModel>)u).Children.Count == 0)))
				{
					ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Finish");
					return false;
				}
				if (u is PagesViewModel)
				{
					foreach (var page in ((IMultipleSelection<IUntaggedViewModel>)u).Children)
					{
						if (page is PageViewModel && ((IMultipleSelection<IUntaggedViewModel>)((IMultipleSelection<IUntaggedViewModel>)page).Children.FirstOrDefault()).Children.Count > 0)
						{
							ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Finish");
							return true;
						}
					}
					ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Finish");
					return false;
				}
				ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Finish");
				return true;
			});
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanTagAnnotations", "Finish");
			return flag;
		}

		#endregion TagAnnotationsCommand

		#region CutCommand

		public DelegateCommand CutCommand { get; private set; }
		/// <summary>
		/// Only marks the items; nothing moves until Paste. Earlier marks are removed first, so
		/// only the latest cut is pending.
		/// </summary>
		private void Cut()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "Cut", "Begin");
			cutList.ForEach(v => ((ContainerViewModel)v).IsCut = false);
			cutList.Clear();
			cutList.AddRange(pageRoot.MultipleSelectionService.SelectedItems);
			cutList.ForEach(v => ((ContainerViewModel)v).IsCut = true);
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "Cut", "Finish");
		}

		/// <summary>
		/// Only the last selected item is checked: it must carry a PDF element, must not be a page,
		/// pages, annotations or artifacts container, and must not be an annotation.
		/// </summary>
		private bool CanCut()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanCut", "Begin");
			var selectedView = pageRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
			var flag = selectedView != null && selectedView.PDFElement != null && !(selectedView is PageViewModel) && !(selectedView is PagesViewModel) && !(selectedView is AnnotationsViewModel) && !(selectedView is ArtifactsViewModel) && !(selectedView.PDFElement is AnnotationElement);
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanCut", "Finish");
			return flag;
		}

		#endregion CutCommand

		#region PasteCommand

		public DelegateCommand PasteCommand { get; private set; }
		/// <summary>
		/// Drops the pending items on the first selected item at DropPosition.Node, then removes
		/// their marks and empties the list so the same cut can't be pasted twice.
		/// </summary>
		private void Paste()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "Paste", "Begin");
			var selectedView = pageRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
			if (selectedView != null)
			{
				selectedView.Drop(cutList, DropPosition.Node);
				cutList.ForEach(v => ((ContainerViewModel)v).IsCut = false);
				cutList.Clear();
				PasteCommand.RaiseCanExecuteChanged();
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "Paste", "Finish");
		}

		/// <summary>
		/// Needs exactly one selected target, a non-empty cut list that doesn't contain the target,
		/// and a target that accepts every cut item. Example: two items selected gives false at
		/// once, and the drop checks don't change that.
		/// </summary>
		private bool CanPaste()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanPaste", "Begin");
			var flag = pageRoot.MultipleSelectionService.SelectedItems.Count == 1;
			var view = pageRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
			if (view != null)
			{
				flag &= cutList.Count > 0 && !cutList.Contains(view);
				flag &= cutList.TrueForAll(c => view.CanDrop(c, DropPosition.Node));
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanPaste", "Finish");
			return flag;
		}

		#endregion PasteCommand
		#region ExpandandCollapsedCommand

		/// <summary>
		/// Static, so this property always returns the command of the newest instance; the menu
		/// keeps whichever command was current when OnDocumentOpened ran.
		/// </summary>
		public static DelegateCommand<object> ExpandandCollapsedCommand { get; protected set; }
		/// <summary>
		/// The parameter's text is parsed as a bool: true raises IsElementExpanded and false raises
		/// IsElementCollapsed on each selected ContainerViewModel, while the busy state is shown.
		/// </summary>
		private void ExpandandCollapseTag(object obj)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "ExpandandCollapseTag", "Begin");
			UiServices.SetBusyState();
			foreach (var dc in pageRoot.MultipleSelectionService.SelectedItems.ToList())
			{
				if (bool.Parse(obj.ToString()))
				{
					((ContainerViewModel)dc).PropertyChange("IsElementExpanded");
				}
				else
				{
					((ContainerViewModel)dc).PropertyChange("IsElementCollapsed");
				}
			}
			ExpandandCollapsedCommand.RaiseCanExecuteChanged();
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "ExpandandCollapseTag", "Finish");
		}

		/// <summary>
		/// True as soon as one selected item has a non-null, non-empty Children list; false when
		/// nothing is selected.
		/// </summary>
		private bool CanExpandandCollapseTag(object obj)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanExpandandCollapseTag", "Begin");
			var val = false;
			bool.Parse(obj.ToString());
			if (pageRoot.MultipleSelectionService.SelectedItems.Count > 0)
			{
				foreach (var dc in pageRoot.MultipleSelectionService.SelectedItems.ToList())
				{
					val = ((ContainerViewModel)dc).Children != null && ((ContainerViewModel)dc).Children.Count > 0;
					if (val)
						break;
				}
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CanExpandandCollapseTag", "Finish");
			return val;

		}
		#endregion

		#region Confirmation Request

		public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }

		/// <summary>
		/// Raises a confirmation to the view; the result reflects Confirmed only if the callback
		/// runs before Raise returns, and otherwise stays false.
		/// </summary>
		private bool OnConfirmation(string content, string title)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnConfirmation", "Begin");
			bool result = false;
			this.ConfirmationRequest.Raise(new Confirmation { Content = content, Title = title }, cb => { result = cb.Confirmed; });
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnConfirmation", "Finish");
			return result;
		}

		#endregion Confirmation Request

		#region Highlight Content

		public bool IsHighlightContent
		{
			get
			{
				return this.pageRoot.MultipleSelectionService.EnableHighLightContent;
			}
		}

		public DelegateCommand HighlightContentCommand { get; private set; }
		/// <summary>
		/// Toggles highlighting and mirrors the new flag onto the document structure's selection
		/// service so both trees agree. With a filter helper present it then highlights the
		/// selected model elements or clears the highlight, using the active selection handler or
		/// creating one from the tree root.
		/// </summary>
		public void HighlightContent()
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "HighlightContent", "Begin");
			if (this.TreeRoot != null)
			{
				#region Toggle Selection


				this.TreeRoot.MultipleSelectionService.EnableHighLightContent = !this.TreeRoot.MultipleSelectionService.EnableHighLightContent;
                #endregion

                #region Highlight Content

                //Same must happen in LogicalStructure
                PDFDocument pdfDocument = DocumentFactory.GetDocument();

				if (pdfDocument != null && pdfDocument.Structure != null && pdfDocument.Structure.ViewModel != null)
				{
					pdfDocument.Structure.ViewModel.MultipleSelectionService.EnableHighLightContent =
							this.TreeRoot.MultipleSelectionService.EnableHighLightContent;
                    FilterHelper filterHelper = pdfDocument.SelectionFilterHelper;
					if (filterHelper != null)
					{
						// Escaping is switched off before highlighting, so the filter applies to
						// the elements chosen below.
						filterHelper.EscapeFiltering = false;
					}

					if (this.TreeRoot.MultipleSelectionService.EnableHighLightContent && filterHelper != null)
					{
						List<CyviDor.Model.IModelElement> lst =
							new List<CyviDor.Model.IModelElement>();
						// Selected items without a PDF element add nothing to the list.
						TreeRoot.MultipleSelectionService.SelectedItems.ForEach(vm => { if (vm.PDFElement != null) lst.Add(vm.PDFElement.ModelElement); });
						var handler = ModelElementSelectionHandler.GetActiveInstance();
						if (handler == null)
						{
							handler = TreeRoot.MultipleSelectionService.CreateSelectionHandler(TreeRoot, handler);
						}
						var d = handler.CreateSelectionModelElements(lst, filterHelper);
						handler.HighlightSelection(d);
					}
					else if (!this.TreeRoot.MultipleSelectionService.EnableHighLightContent && filterHelper != null)
					{
						var handler = ModelElementSelectionHandler.GetActiveInstance();
						if (handler == null)
						{
							handler = TreeRoot.MultipleSelectionService.CreateSelectionHandler(TreeRoot, handler);
						}
						handler.ClearSelection();
					}
				}
                #endregion

                // Lets the toggle bound to IsHighlightContent show the new state.
                this.RaisePropertyChanged(() => this.IsHighlightContent);
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "HighlightContent", "Finish");
		}

		#endregion Highlight Content

		/// <summary>
		/// The tree's context menu: one item for each of TreeRoot's menu options; none without a
		/// document. Each item gets its parameter before its command, since WPF asks the command's
		/// CanExecute with the parameter as soon as the command is set.
		/// </summary>
		public System.Windows.Controls.ContextMenu Menu
		{
			get
			{
				if (pageRoot == null)
					return null;
				var menu = new System.Windows.Controls.ContextMenu();
				foreach (Operation operation in pageRoot.MenuOptions)
					menu.Items.Add(new System.Windows.Controls.MenuItem { Header = operation.Text, CommandParameter = operation.CommandParameter, Command = operation.Command, InputGestureText = operation.Shortcut });
				return menu;
			}
		}

		/// <summary>
		/// Adds artifacts to the tree by page. When the page has no view model yet, a page element
		/// and view model are made and inserted after the last page with a smaller number, in the
		/// view and in the element tree. Example: pages 1, 2 and 5 with an artifact on page 4
		/// insert at index 2. Otherwise the page's last child reloads its children when it is an
		/// ArtifactsViewModel.
		/// </summary>
		private void ChangeInUnTag(List<CyviDor.Model.IModelElement> elements)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "ChangeInUnTag", "Begin");
			if (elements != null && elements.Count > 0)
			{
				foreach (var item in elements)
				{
					if (item is CyviDor.Model.IArtifact)
					{
						// Artifacts are read as page elements to get the page number that places
						// them.
						var pageNo = ((CyviDor.Model.IPageElement)item).GetPageNumber();
						var pageViewModel =
							((IMultipleSelection<IUntaggedViewModel>)pageRoot).Children.Where(p => p.PageNumber == pageNo).FirstOrDefault();
						if (pageViewModel == null)
						{
							ContainerViewModel.isInitialization = true;
							var temp =
							((IMultipleSelection<IUntaggedViewModel>)pageRoot).Children.Where(p => p.PageNumber < pageNo).LastOrDefault();

							// No page with a smaller number gives index 0; the search relies on
							// the pages being in ascending page order.
							var pageViewModelIndex = temp == null ? 0 : ((IMultipleSelection<IUntaggedViewModel>)pageRoot).Children.IndexOf(temp) + 1;
							var pageElement = new PageElement(item.GetModel().GetPage(pageNo));
							pageViewModel = new PageViewModel(pageElement, pageRoot);
							pageRoot.InsertViewAt(pageViewModelIndex, pageViewModel);
							((PagesElement)pageRoot.PDFElement).InsertChildAt(pageViewModelIndex, pageElement);
							ContainerViewModel.isInitialization = false;
						}
						else
						{
							UiServices.GetElementUntaggedViewModel(item);
							var ArtifactViewModel = ((IMultipleSelection<IUntaggedViewModel>)pageViewModel).Children.LastOrDefault() as ArtifactsViewModel;

							if (ArtifactViewModel != null)
							{
								ArtifactViewModel.LoadChildern();
							}
						}

					}
				}
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "ChangeInUnTag", "Finish");
		}

		/// <summary>
		/// Raises the change only when the value really changes, so the bound view gets no
		/// redundant notifications.
		/// </summary>
		public bool IsFocused
		{
			get { return _isFocused; }
			set
			{
				if (value != _isFocused)
				{
					_isFocused = value;
					this.RaisePropertyChanged(() => this.IsFocused);
				}
			}
		}
		public string PropertiesTitle
		{
			get { return _proprtiesTitle; }
			private set
			{
				if (_proprtiesTitle != value)
				{
					_proprtiesTitle = value;
					this.RaisePropertyChanged(() => this.PropertiesTitle);
				}
			}
		}
		/// <summary>
		/// Flattens a subtree into its BasicElement leaves. A node with a BasicElement returns
		/// itself without looking at its children, and other nodes recurse through non-null
		/// Children. Example: a container with two BasicElement children yields both.
		/// </summary>
		public static List<BasicElement> GetBasicElementsFromUntaggedViewModel(IUntaggedViewModel viewModel)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "GetBasicElementsFromUntaggedViewModel", "Begin");
			var temp = new List<BasicElement>();
			if (viewModel.PDFElement == null)
			{
				if (((IMultipleSelection<IUntaggedViewModel>)viewModel).Children != null)
				{
					foreach (var item in ((IMultipleSelection<IUntaggedViewModel>)viewModel).Children)
					{
						temp.AddRange(GetBasicElementsFromUntaggedViewModel(item));
					}
				}
			}
			else if (viewModel.PDFElement is BasicElement)
			{
				temp.Add(viewModel.PDFElement as BasicElement);
			}
			else if (((IMultipleSelection<IUntaggedViewModel>)viewModel).Children != null)
			{
				foreach (var item in ((IMultipleSelection<IUntaggedViewModel>)viewModel).Children)
				{
					temp.AddRange(GetBasicElementsFromUntaggedViewModel(item));
				}
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "GetBasicElementsFromUntaggedViewModel", "Finish");
			return temp;
		}
		#region MultipleSelectionService.

		/// <summary>
		/// Reacts only to SelectedItems changes: it publishes the selection to listeners and then
		/// re-queries every command.
		/// </summary>
		private void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
			if (e.PropertyName == "SelectedItems")
			{
				// Publish selection to Property View
				if (pageRoot != null && pageRoot.MultipleSelectionService != null)
				{
					// The condition reduces to each item being an annotation or not a text
					// element, so the element list is not published when any non-annotation text
					// element is selected.
					if (pageRoot.MultipleSelectionService.SelectedItems.TrueForAll(l => !(l.PDFElement is AnnotationElement) && !(l.PDFElement is TextElement) || l.PDFElement is AnnotationElement))
					{
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish(pageRoot.MultipleSelectionService.SelectedItems.Cast<IUntaggedViewModel>().Select(s => s.PDFElement).ToList());
					}
                    // The view-model selection is published whatever the selection holds.
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().Publish(pageRoot.MultipleSelectionService.SelectedItems);
				}

				TagUntaggedCommand.RaiseCanExecuteChanged();
				TagAnnotationsCommand.RaiseCanExecuteChanged();
				CutCommand.RaiseCanExecuteChanged();
				PasteCommand.RaiseCanExecuteChanged();
				ExpandandCollapsedCommand.RaiseCanExecuteChanged();

			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// The finalizer detaches from the selection service and drops static and shared references
		/// it still owns so they do not outlive this view.
		/// </summary>
		~UntaggedViewModel()
		{
			if (pageRoot != null && pageRoot.MultipleSelectionService != null)
			{
				pageRoot.MultipleSelectionService.PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
			}

			if (cutList != null)
			{
				cutList.ForEach(v => v = null);
			}

            bool ownsShared = _expandandCollapsedCommand != null && ExpandandCollapsedCommand == _expandandCollapsedCommand;
            if (ownsShared && ContainerViewModel._image != null)
            {
                ContainerViewModel._image = null;
            }

            if (ownsShared)
            {
                AutoGenerated.AutoArtifact = null;
                AutoGenerated.AutoText = null;
            }

			if (pageRoot != null)
				pageRoot.MenuOptions.Clear();
			TagUntaggedCommand = null;
			TagAnnotationsCommand = null;
			CutCommand = null;
			PasteCommand = null;
			HighlightContentCommand = null;
			ConfirmationRequest = null;
			if (ownsShared)
				ExpandandCollapsedCommand = null;
			_selectedTag = null;
			cutList = null;
			pageRoot = null;
		}
		/// <summary>
		/// Adds pagination artifacts to one page, using PageNum as a zero-based index into the page
		/// list and accepting it only when it falls within the list. Annotation sources are dropped
		/// into the page's first child and artifact sources into its last child.
		/// </summary>
		private void CreatePagination(Pagination pagination)
		{
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CreatePagination", "Begin");
			
			if (pagination.PageNum > -1 && pageRoot != null)
			{
				if (((IEnumerable<IUntaggedViewModel>)((IMultipleSelection<IUntaggedViewModel>)pageRoot).Children).Count() > pagination.PageNum)
				{
					var pageViewModel =	((IMultipleSelection<IUntaggedViewModel>)pageRoot).Children[pagination.PageNum];

					if (pageViewModel != null)
					{
						var annotationViewModel = ((IMultipleSelection<IUntaggedViewModel>)pageViewModel).Children.FirstOrDefault();
						if (annotationViewModel != null)
						{
							if (pagination.AnnotDragSource != null)
							{
								if (pagination.AnnotDragSource.Count > 0)
								{
									((IDropTarget)annotationViewModel).Drop(pagination.AnnotDragSource, DropPosition.Inside);
								}
							}	
						}
						var artifactsViewModel = ((IMultipleSelection<IUntaggedViewModel>)pageViewModel).Children.LastOrDefault();
						if (artifactsViewModel != null)
						{
							if (pagination.ArtifactDragSource != null)
							{
								if (pagination.ArtifactDragSource.Count > 0)
								{
									((IDropTarget)artifactsViewModel).Drop(pagination.ArtifactDragSource, DropPosition.Inside);
									// The dropped artifact is taken as the container's last child,
									// then typed as Pagination with a Header or Footer subtype
									// depending on IsHeader.
									var artifact = ((IMultipleSelection<IUntaggedViewModel>)artifactsViewModel).Children.LastOrDefault().PDFElement as ArtifactElement;
									artifact.Type = ArtifactType.Pagination.ToString();
									artifact.Subtype = pagination.IsHeader ? ArtifactSubtype.Header.ToString() : ArtifactSubtype.Footer.ToString();
								}
							}
							
						}
					}
				}
			}
			ActionLogger.GetInstance.Log("Untagged", "UntaggedViewModel", "CreatePagination", "Finish");
		}

		#endregion
	}
}
