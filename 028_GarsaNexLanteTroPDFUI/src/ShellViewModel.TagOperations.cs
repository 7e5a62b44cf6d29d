/*
 * Turns ribbon and keyboard requests into edits on the tag tree, bookmarks and role maps, and
 * keeps the Insert and Convert menus enabled or disabled to match the current selection. Operation
 * takes a command name and passes it to a static command on another view model, picked by the
 * active panel. Insert and Convert change tags inside undo batches. The two Can methods both
 * answer the command and refresh the ribbon flags. ToggleTag stores the chosen tag, resubscribes
 * to physical-selection events and runs Insert at once. All of them read the same selection state:
 * _lstStructuerViewModels, _lstUntaggedViewModels, _lastSelectedTag, _activePanel and Document.
 */
using MonitoredUndo;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Bookmarks;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Infrastructure.TableTools;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using CyviDor.Model;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.UI
{
	public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
	{
		/// <summary>
		/// Dispatches a named operation by panel. obj must be non-null, because ToString is called
		/// on it. Unknown names fall through without running anything, but focus is still reset for
		/// the panel. The tag and table panels act only while at least one structure element is
		/// selected. The role-map panel needs no selection.
		/// </summary>
		private void Operation(object obj)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			var isCleanOperation = obj.ToString();
			if (!string.IsNullOrWhiteSpace(isCleanOperation))
			{
				if ((_activePanel == PanelNames.TagRegion || _activePanel == PanelNames.TableToolsRegion) && (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0))
				{
					// "Up" and "Down" are checked first, and the else-if chain below is a separate
					// test. The names differ, so one request still runs at most one command.
					if (isCleanOperation.Equals("Up"))
					{
						if (StructureElementAbstractViewModel.UpTagCommand.CanExecute())
							StructureElementAbstractViewModel.UpTagCommand.Execute();
					}
					else switch ( isCleanOperation )
					{
						case "Down" :{
						if (StructureElementAbstractViewModel.DownTagCommand.CanExecute())
							StructureElementAbstractViewModel.DownTagCommand.Execute();
						break;
						}
					}

					if (isCleanOperation.Equals("Untagged"))
					{
						if (StructureElementAbstractViewModel.DeleteCommand.CanExecute())
							StructureElementAbstractViewModel.DeleteCommand.Execute();
					}
					else if (isCleanOperation.Equals("CleanFull"))
					{
						// CleanFull and CleanSkip use the same cleanup command. The only
						// difference is the flag: false for CleanFull, true for CleanSkip.
						// Cleanup, Cut and the two Paste commands run without a CanExecute check.
						StructureElementAbstractViewModel.CleanupCommand.Execute(false);
					}
					else if (isCleanOperation.Equals("CleanSkip"))
					{
						StructureElementAbstractViewModel.CleanupCommand.Execute(true);
					}
					else if (isCleanOperation.Equals("CleanTable"))
					{
						if (StructureElementAbstractViewModel.CleanTableCommand.CanExecute())
							StructureElementAbstractViewModel.CleanTableCommand.Execute();
					}
					else if (isCleanOperation.Equals("Cut"))
					{
						StructureElementAbstractViewModel.CutCommand.Execute();
					}
					else if (isCleanOperation.Equals("PasteAsSibling"))
					{
						StructureElementAbstractViewModel.PasteAsSiblingCommand.Execute();
					}
					else if (isCleanOperation.Equals("PasteAsChild"))
					{
						StructureElementAbstractViewModel.PasteAsChildCommand.Execute();
					}
					else if (isCleanOperation.Equals("LevelUp"))
					{
						if (StructureElementAbstractViewModel.LevelUpCommand.CanExecute())
							StructureElementAbstractViewModel.LevelUpCommand.Execute();
					}
					else if (isCleanOperation.Equals("Merge"))
					{
						if (StructureElementAbstractViewModel.MergeCommand.CanExecute())
							StructureElementAbstractViewModel.MergeCommand.Execute();
					}
					else if (isCleanOperation.Equals("Expand"))
					{
						if (StructureElementAbstractViewModel.ExpandCommand.CanExecute())
							StructureElementAbstractViewModel.ExpandCommand.Execute();
					}
					else if (isCleanOperation.Equals("Collapse"))
					{
						if (StructureElementAbstractViewModel.CollapseCommand.CanExecute())
							StructureElementAbstractViewModel.CollapseCommand.Execute();
					}
					else if (isCleanOperation.Equals("ExpandTags"))
					{
						if (StructureElementAbstractViewModel.ExpandTagCommand.CanExecute())
							StructureElementAbstractViewModel.ExpandTagCommand.Execute();
					}
					else if (isCleanOperation.Equals("CreateAsParent"))
					{
						if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(SataLiteResources.Operations.CreateTagAsParent))
							StructureElementAbstractViewModel.CreateTagCommand.Execute(SataLiteResources.Operations.CreateTagAsParent);
					}
					else if (isCleanOperation.Equals("CreateAsChild"))
					{
						if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(SataLiteResources.Operations.CreateTagAsChild))
							StructureElementAbstractViewModel.CreateTagCommand.Execute(SataLiteResources.Operations.CreateTagAsChild);
					}
					else if (isCleanOperation.Equals("LevelUpChildren"))
					{
						if (StructureElementAbstractViewModel.LevelUpChildrenCommand.CanExecute())
							StructureElementAbstractViewModel.LevelUpChildrenCommand.Execute();
					}
					else if (isCleanOperation.Equals("LinearizeHorizontally"))
					{
						if (TableViewModel.HorizontallyCommand.CanExecute())
							TableViewModel.HorizontallyCommand.Execute();
					}
					else if (isCleanOperation.Equals("LinearizeVertically"))
					{
						if (TableViewModel.VerticallyCommand.CanExecute())
							TableViewModel.VerticallyCommand.Execute();
					}
					else if (isCleanOperation.Equals("ShowTableEditor"))
					{
						// When the table tools are not shown, this branch only moves focus to the
						// table tools region. The common refocus after the chain still runs
						// afterwards.
						if (DocumentFactory.ShowTableTools)
							StructureElementViewModel.ShowTableEditiorCommand.Execute();
						else
							SetFocuse("TableToolsRegion");
					}
					else if (isCleanOperation.Equals("RecursiveLevelLinkedHeader"))
					{
						if (TableViewModel.CreateRecursiveLinkedHeaderCommand.CanExecute())
							TableViewModel.CreateRecursiveLinkedHeaderCommand.Execute();
					}
					else if (isCleanOperation.Equals("OneLevelLinkedHeader"))
					{
						if (TableViewModel.CreateOneLevelLinkedHeaderCommand.CanExecute())
						{
							TableViewModel.CreateOneLevelLinkedHeaderCommand.Execute();
						}
					}
					else if (isCleanOperation.Equals("AddActualText"))
					{
						if (StructureElementViewModel.AddActualTextCommand.CanExecute())
							StructureElementViewModel.AddActualTextCommand.Execute();
					}
					else if (isCleanOperation.Equals("AddAltText"))
					{
						if (StructureElementViewModel.AddAltTextCommand.CanExecute())
							StructureElementViewModel.AddAltTextCommand.Execute();
					}
					else if (isCleanOperation.Equals("CalculateBBox"))
					{
						if (StructureElementViewModel.CalculateBoundingBoxCommand.CanExecute())
							StructureElementViewModel.CalculateBoundingBoxCommand.Execute();
					}
					else if (isCleanOperation.Equals("TagSimilar"))
					{
						if (StructureElementViewModel.TagSimilarCommand.CanExecute())
							StructureElementViewModel.TagSimilarCommand.Execute();
					}
					else if (isCleanOperation.Equals("ArtifactLeaders"))
					{
						if (LeaderContainerViewModel.SplitTextRunLeadersCommand.CanExecute())
							LeaderContainerViewModel.SplitTextRunLeadersCommand.Execute();
					}
					else if (isCleanOperation.Equals("Tagproperties"))
					{
						if (StructureElementAbstractViewModel.ShowTagPropertiesCommand.CanExecute())
							StructureElementAbstractViewModel.ShowTagPropertiesCommand.Execute();
					}
					else if (isCleanOperation.Equals("FlattenTags"))
					{
						if (TagsRootViewModel.FlattenCommand.CanExecute())
							TagsRootViewModel.FlattenCommand.Execute();
					}
					else if (isCleanOperation.Equals("ArtifactAllImages"))
					{
						if (TagsRootViewModel.ArtifactAllImagesCommand.CanExecute())
							TagsRootViewModel.ArtifactAllImagesCommand.Execute();
					}
					else if (isCleanOperation.Equals("RemoveRolemaps"))
					{
						if (TagsRootViewModel.RemoveRoleMapCommand.CanExecute())
							TagsRootViewModel.RemoveRoleMapCommand.Execute();
					}
					else if (isCleanOperation.Equals("CreateDocumentTag"))
					{
						if (TagsRootViewModel._CreateDocumentTagCommand.CanExecute())
							TagsRootViewModel._CreateDocumentTagCommand.Execute();
					}
					else if (isCleanOperation.Equals("InsertCellBefore"))
					{
						if (TableCellViewModel.InsertCellBeforeCommand.CanExecute())
							TableCellViewModel.InsertCellBeforeCommand.Execute();
					}
					else if (isCleanOperation.Equals("InsertCellAfter"))
					{
						if (TableCellViewModel.InsertCellAfterCommand.CanExecute())
							TableCellViewModel.InsertCellAfterCommand.Execute();
					}
					else if (isCleanOperation.Equals("InsertRowBefore"))
					{
						if (TableCellViewModel.InsertRowBeforeCommand.CanExecute())
							TableCellViewModel.InsertRowBeforeCommand.Execute();
					}
					else if (isCleanOperation.Equals("InsertRowAfter"))
					{
						if (TableCellViewModel.InsertRowAfterCommand.CanExecute())
							TableCellViewModel.InsertRowAfterCommand.Execute();
					}

					// If the table tools window is the active one, the panel is switched before
					// refocusing, so later operations take the tag/table branch.
					if (DocumentFactory.ActiveWindow == "TableTools")
						_activePanel = PanelNames.TableToolsRegion;

					SetFocuse(_activePanel.ToString());
				}
				else if (_activePanel == PanelNames.BookmarkRegion && (_lstBookmarkViewModels != null && _lstBookmarkViewModels.Count > 0))
				{
					// In the bookmark panel, "Untagged" deletes the bookmark. These are
					// independent ifs, and again at most one name matches.
					if (isCleanOperation.Equals("Untagged"))
					{
						if (BookmarkViewModel.DeleteBookmarkCommand.CanExecute())
							BookmarkViewModel.DeleteBookmarkCommand.Execute();
					}

					if (isCleanOperation.Equals("Expand"))
					{
						if (BookmarkViewModel.ExpandBookmarkCommand.CanExecute())
							BookmarkViewModel.ExpandBookmarkCommand.Execute();
					}


					if (isCleanOperation.Equals("Collapse"))
					{
						if (BookmarkViewModel.CollapseBookmarkCommand.CanExecute())
							BookmarkViewModel.CollapseBookmarkCommand.Execute();
					}

					if (isCleanOperation.Equals("UpBookmark"))
					{
						if (BookmarkViewModel.UpTagCommand.CanExecute())
							BookmarkViewModel.UpTagCommand.Execute();
					}

					if (isCleanOperation.Equals("DownBookmark"))
					{
						if (BookmarkViewModel.DownTagCommand.CanExecute())
							BookmarkViewModel.DownTagCommand.Execute();
					}

					SetFocuse(_activePanel.ToString());
				}
				else if (_activePanel == PanelNames.RoleMapRegion)
				{
					if (isCleanOperation.Equals("AddNewRolemap"))
					{
						if (RoleMapViewModel.AddRoleMapCommand.CanExecute())
							RoleMapViewModel.AddRoleMapCommand.Execute();
					}

					if (isCleanOperation.Equals("DeleteRolemap"))
					{
						if (RoleMapViewModel.DeleteCommand.CanExecute())
							RoleMapViewModel.DeleteCommand.Execute();
					}

					SetFocuse(_activePanel.ToString());
				}
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");
		}

		/// <summary>
		/// Command object exposed to the ribbon. Only this class can assign it.
		/// </summary>
		public DelegateCommand<object> InsertComand { get; private set; }

		/// <summary>
		/// Creates a tag named by obj. If structure elements are selected, the new tag wraps them.
		/// If not, untagged content is placed under a new sibling of the last selected tag. obj
		/// must be non-null.
		/// </summary>
		private void Insert(object obj)
		{
			Shell2.GetInstance?.CloseAllMenus();

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			// Closes any undo batch left open so this insert records its own change set.
			if (Document != null && UndoService.Current[Document].IsInBatch)
				UndoService.Current[Document].EndChangeSetBatch();


			// Replaces the dash-like character ˗ in the requested name with an underscore before
			// the name is used as a tag type.
			var tag = obj.ToString().Replace("˗", "_");

			if (!string.IsNullOrEmpty(tag) && Document != null && !Document.IsBussy)
			{
				if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
				{
					var IsListOfTagsNotEmpty = Document != null && Document.ListWhileSelectedFromPhysical != null && Document.ListWhileSelectedFromPhysical.Count > 0;

					// In sticky mode, elements are moved only when some were picked from the
					// physical view. When sticky mode is on but that list is empty, this whole
					// branch does nothing.
					if (Shell2.GetInstance.IsStickyChecked && IsListOfTagsNotEmpty)
					{
						using (new UndoBatch(Document, SataLiteResources.Operations.InsertTag, false))
						{
							if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(tag))
							{
								// The position of the last created tag within its parent is saved
								// before CreateTag runs. That call can change the tree, and the
								// position is needed to find the anchor again.
								var index = -1;
								if (_lastSelectedTag != null && Consecutively)
									index = _lastSelectedTag.Parent.Children.IndexOf(_lastSelectedTag);

								StructureElementAbstractViewModel.CreateTagCommand.Execute(tag);

								var lstSV = _lstStructuerViewModels.ToList();
								// Each element is dropped InsertAfter the same anchor, so going
								// through them in reverse keeps their original order. Example:
								// selected A, B, C are visited as C, B, A, giving anchor, C; then
								// anchor, B, C; then anchor, A, B, C.
								if (_lastSelectedTag != null && Consecutively)
									lstSV.Reverse();

								foreach (var v in lstSV)
								{
									if (_lastSelectedTag != null && Consecutively)
									{
										// When the anchor is the parent of the element being
										// moved, the anchor becomes the sibling at the saved index
										// in v's parent. If that index is out of range, the anchor
										// becomes v's parent.
										if (_lastSelectedTag.Parent == v)
										{
											if (index > -1 && index < v.Parent.Children.Count)
												_lastSelectedTag = v.Parent.Children[index];
											else
												_lastSelectedTag = v.Parent;
										}
										_lastSelectedTag.Drop(new List<IDragSource> { v }, DropPosition.InsertAfter, false);
									}
									else
										v.Parent.Drop(new List<IDragSource> { v }, DropPosition.InsertAfter, false);
								}
							}
						}
					}
					else if (!Shell2.GetInstance.IsStickyChecked)
					{
						if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(tag))
							StructureElementAbstractViewModel.CreateTagCommand.Execute(tag);
					}
				}
				else if (_lastSelectedTag != null && Document != null && _lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
				{
					// Untagged branch: everything below is one undo step. If the document has no
					// SelectionFilterHelper, the batch stays empty and _lastSelectedTag is kept.
					using (new UndoBatch(Document, SataLiteResources.Operations.InsertTag, false))
					{
						var currentFilteringState = Document.SelectionFilterHelper;
						if (currentFilteringState != null)
						{
							// Filtering is suspended while items are created and moved. It is
							// switched back on below, on this non-exception path.
							currentFilteringState.EscapeFiltering = true;

							var lstDragSource = _lstUntaggedViewModels.Cast<IDragSource>().ToList();

							_lastSelectedTag.IsSelected = true;

							var operation = new Operation(SataLiteResources.Operations.CreateTagAfterAsSibling);
							operation.CommandParameter = tag;

							// Checked before the event is published, so it reflects the physical
							// selection as it was before the new tag existed.
							var IsListOfTagsNotEmpty = Document != null && Document.ListWhileSelectedFromPhysical != null && Document.ListWhileSelectedFromPhysical.Count > 0;

							// The create-sibling operation is published through the event
							// aggregator, not called directly. The new tag is then read back as
							// the last item in the selection service of the last selected tag.
							DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Publish(operation);
							var newparent = _lastSelectedTag.MultipleSelectionService.SelectedItems.LastOrDefault();
							if (newparent != null && Shell2.GetInstance != null &&
								!Shell2.GetInstance.IsIndividualParentsChecked)
							{
								// Untagged items are added to the new tag only when individual
								// parents are off and nothing was picked from the physical view.
								if (!IsListOfTagsNotEmpty)
								{
									newparent.Drop(lstDragSource, DropPosition.Add, false);
								}

								ReferchList();
							}

							currentFilteringState.EscapeFiltering = false;

							// Cleared so the next insert does not use this tag as its anchor
							// again.
							_lastSelectedTag = null;
						}
					}
				}

				if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
				{
					// Raises a selection change on the last selected element so bound views update
					// after the insert. These are direct casts, so the element must implement both
					// interfaces.
					var vm = (IMultipleSelection<IStructureViewModel>)_lstStructuerViewModels.LastOrDefault();
					((ITreeModel)vm)?.RaiseSelectionChanged(true, true);
                }


				SetFocuse("TagRegion");
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");
		}

		/// <summary>
		/// Can-execute for Insert. It also works as a ribbon refresh: it stores the result in
		/// EnableInsertRibbonMenu and raises the related property changes on every query.
		/// </summary>
		public bool CanInsertCommand(object obj)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			// && binds tighter than ||, so the result is S || T || (U && (S || D)). S is a
			// non-empty structure selection, T is a selected last tag in a non-busy document, U is
			// non-empty untagged items, and D is a last tag in a non-busy document whether or not
			// it is selected. Example: no structure selection, last tag not selected, one untagged
			// item, document not busy: S and T are false, U && D is true, so the result is true.
			var b = (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0) ||
			        (_lastSelectedTag != null && _lastSelectedTag.IsSelected && Document != null && !Document.IsBussy) ||
			        (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0) &&
			        ((_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0) || (_lastSelectedTag != null && Document != null && !Document.IsBussy));

			EnableInsertRibbonMenu = b;
			RaisePropertyChanged(() => EnableRolemapRibbonMenu);
			RaisePropertyChanged(() => EnableInsertRibbonMenu);
			RaisePropertyChanged(() => EnableInsertRolemapRibbonMenu);

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");

			return b;
		}

		public DelegateCommand<object> ConvertComand { get; private set; }

		/// <summary>
		/// Renames the type of every selected structure element to the tag in obj, as one
		/// "ChangeType" undo step. It expects a non-null, non-empty selection, which
		/// CanConvertCommand checks.
		/// </summary>
		private void Convert(object obj)
		{
			Shell2.GetInstance?.CloseAllMenus();

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			var tag = obj.ToString().Replace("˗", "_");

			if (!string.IsNullOrEmpty(tag) && Document != null && !Document.IsBussy)
			{
				var lst = _lstStructuerViewModels.ToList();
				// Clears the shared multiple selection first, so the loop below can mark exactly
				// the converted elements as selected.
				lst.FirstOrDefault()?.MultipleSelectionService.Clear();

				using (new UndoBatch(Document, "ChangeType", false))
				{
					// "ReversedChars" gets a role map to TextRun, added only if no map from that
					// name exists yet. This avoids duplicate entries.
					if (tag == "ReversedChars" && Document.RoleMaps.Where(r => r.From == "ReversedChars").Count() == 0)
						Document.RoleMaps.Add(new Infrastructure.RoleMap { From = "ReversedChars", To = ElementType.TextRun.ToString() });

					lst.ForEach(v =>
					{
						v.Caption = tag;
						((IMultipleSelection<IStructureViewModel>)v).IsSelected = true;
					});
				}

				((ITreeModel)TagsRootViewModel.CurrentTagRoot)?.RaiseSelectionChanged(false, true);
			}

			// Ends any batch still open on the document, whether or not the conversion ran.
			if (Document != null && UndoService.Current[Document].IsInBatch) UndoService.Current[Document].EndChangeSetBatch();

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");
		}

		private bool CanConvertCommand(object obj)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			// Requires at least one selected element, and every one of them must be a
			// StructureElementViewModel. The Count check makes an empty selection false even
			// though All would return true. The result is also pushed to the ribbon flags.
			var b = _lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0 && _lstStructuerViewModels.All(v => v is StructureElementViewModel);
			EnableConvertRibbonMenu = b;
			RaisePropertyChanged(() => EnableRolemapRibbonMenu);
			RaisePropertyChanged(() => EnableConvertRibbonMenu);
			RaisePropertyChanged(() => EnableConvertRolemapRibbonMenu);

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");

			return b;
		}

		/// <summary>
		/// Sets the active tag used for inserts driven by physical selection. Choosing a different
		/// tag clears the anchor, so consecutive placement does not continue from a tag made under
		/// the previous choice.
		/// </summary>
		public void ToggleTag(string tag)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Begin");

			if (selectedTag != tag)
			{
				_lastSelectedTag = null;
			}

			selectedTag = tag;

			// The handler is always unsubscribed first, so repeated calls do not stack it. A blank
			// tag leaves it unsubscribed and skips Insert, which turns the mode off.
			DocumentFactory.TheEventAggregator.GetEvent<SelectionCompositePresentationEvent>().Unsubscribe(OnSelectionfromPhysicalChanged);
			if (!string.IsNullOrWhiteSpace(tag))
			{
				DocumentFactory.TheEventAggregator.GetEvent<SelectionCompositePresentationEvent>().Subscribe(OnSelectionfromPhysicalChanged);
				// Runs an insert at once with the current selection. Later physical selections are
				// handled by the handler subscribed just above.
				Insert(tag);
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("LanteTro Editor", nameof(ShellViewModel), MethodBase.GetCurrentMethod().Name, "Finish");
		}

		public DelegateCommand SaveCommand { get; private set; }
	}
}
