using CyviDor.Model;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarsaNex.LanteTro.PDF.RoleMap
{
    [Export(typeof(IRoleMapViewModel))]
    public class RoleMapViewModel : NotificationObject, IRoleMapViewModel, ISupportsUndo, IFocused
    {
        /// <summary>
        /// Filled by UpdateRoleMap with the structure tags whose caption is one of the collected
        /// types, then published for refresh.
        /// </summary>
        List<IStructureViewModel> roleMapTags;
        /// <summary>
        /// Working list for UpdateRoleMap: the changed From type plus every type that maps to it
        /// directly or through a chain, built by GetElementTypes.
        /// </summary>
        List<string> types;
        private bool _isFocused;

        public ObservableCollection<Infrastructure.RoleMap> GetRoleMaps { get; private set; }
        public Object GetUndoRoot()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetUndoRoot", "Begin");

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetUndoRoot", "Finish");

            return DocumentFactory.GetDocument();
        }

        /// <summary>
        /// The commands are static, so every construction replaces them for all instances, and the
        /// finalizer sets them to null only while they are still the ones this instance created.
        /// </summary>
        public static DelegateCommand AddRoleMapCommand { get; private set; }

        ObservableCollection<Infrastructure.RoleMap> selectedItems = new ObservableCollection<Infrastructure.RoleMap>();

        ITagRootViewModel tagRoot;

        private DelegateCommand ownAddRoleMapCommand;
        private DelegateCommand ownDeleteCommand;

        [ImportingConstructor]
        public RoleMapViewModel()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "RoleMapViewModel", "Begin");

            // Checked first because the constructor later subscribes through this aggregator.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (DocumentFactory.GetDocument() != null)
            {
                GetRoleMaps = DocumentFactory.GetDocument().RoleMaps;

                if (GetRoleMaps != null)
                {
                    foreach (GarsaNex.LanteTro.PDF.Infrastructure.RoleMap rolemap in GetRoleMaps)
                    {
                        ((NotificationObject)rolemap).PropertyChanged -= OnPropertyChanged;
                        ((NotificationObject)rolemap).PropertyChanged += OnPropertyChanged;
                    }

                    if (DocumentFactory.GetDocument().CurrentTagRootViewModel != null)
                    {
                        tagRoot = DocumentFactory.GetDocument().CurrentTagRootViewModel;
                    }
                    // Removing before adding keeps the handler attached only once on the shared
                    // document collection, even if it is already attached.
                    GetRoleMaps.CollectionChanged -= OnRoleMapChanged;
                    GetRoleMaps.CollectionChanged += OnRoleMapChanged;
                }
            }

            AddRoleMapCommand = ownAddRoleMapCommand = new DelegateCommand(AddRoleMapElement, CanAddRoleMapElement);
            DeleteCommand = ownDeleteCommand = new DelegateCommand(Delete, CanDelete);

            // This lambda is a separate delegate instance, so the matching removal in the
            // finalizer does not detach it.
            selectedItems.CollectionChanged += (object sender, NotifyCollectionChangedEventArgs e) => { UpdateSummary(); };

            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl, false);
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "RoleMapViewModel", "Finish");
        }

		/// <summary>
		/// This overload does not attach the PropertyChanged or CollectionChanged handlers and does
		/// not subscribe to focus events, so edits made through it do not update tags or undo.
		/// </summary>
		public RoleMapViewModel(string fixWizard)
		{
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "RoleMapViewModel", "Begin");

            if (DocumentFactory.GetDocument() != null)
			{
				GetRoleMaps = DocumentFactory.GetDocument().RoleMaps;
				if (DocumentFactory.GetDocument().CurrentTagRootViewModel != null)
				{
					tagRoot = DocumentFactory.GetDocument().CurrentTagRootViewModel;
				}
			}

			AddRoleMapCommand = ownAddRoleMapCommand = new DelegateCommand(AddRoleMapElement, CanAddRoleMapElement);
			DeleteCommand = ownDeleteCommand = new DelegateCommand(Delete, CanDelete);

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "RoleMapViewModel", "Finish");
        }

        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "FocusOnTextControl", "Begin");

            if (regionName == "RoleMapRegion")
            {
                RoleMapView.GetInstance.FocusOnControl();
            }

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "FocusOnTextControl", "Finish");
        }


        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "OnPropertyChanged", "Begin");

            if (e.PropertyName == "ErrorMessage")
            {
                LogManager.WriteMessage(((Infrastructure.RoleMap)sender).ErrorMessage, System.Diagnostics.EventLogEntryType.Warning, true, false);
            }
            else if (e.PropertyName == "To" || e.PropertyName == "From")
            {
                #region Update source tags when a new RoleMap entry added.
                Infrastructure.RoleMap entry = sender as Infrastructure.RoleMap;
                if (entry != null && entry.ModelParent == null)
                {
                    if (!String.IsNullOrWhiteSpace(entry.From) && !String.IsNullOrWhiteSpace(entry.To))
                    {
                        // Only act when no attached entry (one with a ModelParent) already maps
                        // the same From type, so a new entry never duplicates a locked one.
                        if (!DocumentFactory.GetDocument().RoleMaps.Any(a => a.From == entry.From && a.ModelParent != null))
                        {
                            //Undo logic: when a new RoleMap entry is added, deleted or updated, undo and redo stay consistent.
                            using (UndoBatch batch = new UndoBatch(this, "Add RoleMap", false))
                            {
                                // The handler is detached while the entry is removed so the
                                // removal does not reach OnRoleMapChanged, which would update tags
                                // and detach this entry's PropertyChanged handler.
                                GetRoleMaps.CollectionChanged -= OnRoleMapChanged;
                                GetRoleMaps.Remove(entry);
                                GetRoleMaps.CollectionChanged += OnRoleMapChanged;

                                // Re-adding with the handler attached makes OnRoleMapChanged
                                // record the Add inside this batch and append the entry's
                                // ModelElement to the document role map.
                                GetRoleMaps.Add(entry);
                                // The image is refreshed only when the constructor found a
                                // CurrentTagRootViewModel.
                                if (tagRoot != null) tagRoot.PropertyChange("Image");
                                //Notify the DDLElements Type dropdown.
                                RaisePropertyChanged(() => DDLElementType);
                            }
                        }
                        else
                        {
                            LogManager.WriteMessage(SataLiteResources.Messages.RolemapEmpty, System.Diagnostics.EventLogEntryType.Warning, true, false);
                        }
                    }

                    //We can not change the element type for HeadingElement other than H. So assigning To property with P element type by default for editable Rolemap entries
                    if (!String.IsNullOrWhiteSpace(entry.From) && Regex.IsMatch(entry.From, @"^[H,h][0,7-9]*$|^[H,h][0-9][0-9]+$")) entry.To = "P";
                }
                #endregion
                #region Locked RoleMap entry
                //when From or To property change on locked role-map entry then find locally defined document structure corresponding to actual element type 
                //(From property) and update all those given element type with updated To element type (To property)
                else if (entry != null && !String.IsNullOrWhiteSpace(entry.From) && !String.IsNullOrWhiteSpace(entry.To))
                {
                    UpdateRoleMap(sender as Infrastructure.RoleMap);
                }
                #endregion
            }

            AddRoleMapCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "OnPropertyChanged", "Finish");
        }

        /// <summary>
        /// Update the locally defined document structure corresponding to the changed document structure element (From Element type) with corresponding document structure element (To element type)
        /// </summary>
        /// <param name="rolemap">Locked RoleMap entry</param>
        private void UpdateRoleMap(Infrastructure.RoleMap rolemap)
        {
			ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "UpdateRoleMap", "Begin");

			// Nothing is updated or published when there is no document or the tag tree is empty.
			if (DocumentFactory.GetDocument() != null && tagRoot != null && tagRoot.Children != null && tagRoot.Children.Count > 0)
			{
				//We can not change the element type for HeadingElement other than H.
				if (!String.IsNullOrWhiteSpace(rolemap.From) && Regex.IsMatch(rolemap.From, @"^[H,h][0,7-9]*$|^[H,h][0-9][0-9]+$")) rolemap.To = "P";
				else
				{
					roleMapTags = new List<IStructureViewModel>();
					StructureRoot structure = DocumentFactory.GetDocument().Structure;
					types = new List<string>();
					types.Add(rolemap.From);
					// Types are collected before the batch so the tag search below sees the whole
					// chain, for example A, then B mapped to A, then C mapped to B.
					GetElementTypes(rolemap.From);
					using (UndoBatch batch = new UndoBatch(this, "RoleMap", false))
					{
						tagRoot.Children.ToList().ForEach(tag =>
						{
							roleMapTags.AddRange(GetRoleMapsTags(tag, types));
						});

						// Every entry sharing this From takes the new To, so entries with the same
						// From stay in step.
						DocumentFactory.GetDocument().RoleMaps.Where(r => r.From == rolemap.From).ToList().ForEach(r => { r.To = rolemap.To; });
					}
					//If the collection is not empty then refresh the tags in the structure tree.
					if (roleMapTags != null && roleMapTags.Count > 0)
					{
						// Only the first matching tag is given a selection change, and its flags
						// are all true.
						roleMapTags.FirstOrDefault().RaiseSelectionChanged(true, true, true);
					}

					//Notify the DDLElements Type dropdown.
					RaisePropertyChanged(() => DDLElementType);

					//Publish the event,to refresh all the tags having modified roletype
					DocumentFactory.TheEventAggregator.GetEvent<RefreshTagsCompositePresentationEvent>().Publish(roleMapTags);
				}
				//Publish the event,to update the roletyped list at all the places
				List<string> mappedTypes = DocumentFactory.GetDocument().RoleMaps.Where(a => !string.IsNullOrWhiteSpace(a.From) && !string.IsNullOrWhiteSpace(a.To)).Select(a => a.From).ToList();

				DocumentFactory.TheEventAggregator.GetEvent<RoleMappedCompositPresentation>().Publish(mappedTypes);
			}

			ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "UpdateRoleMap", "Finish");
		}

        /// <summary>
        /// Get the element types whose roletype is mapped by the same element type (From property of RoleMap entry) 
        /// </summary>
        /// <param name="from">Element type (From property of RoleMap entry) whose mapped element types are collected</param>
        private void GetElementTypes(string from)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetElementTypes", "Begin");
            if (GetRoleMaps != null && !String.IsNullOrWhiteSpace(from))
            {

                foreach (Infrastructure.RoleMap rolemap in GetRoleMaps)
                {
                    // The types.Contains check stops the recursion on cyclic maps such as A to B
                    // and B to A, and also skips types already found.
                    if (rolemap.To == from && !types.Contains(rolemap.From))
                    {
                        types.Add(rolemap.From);
                        GetElementTypes(rolemap.From);
                    }
                }

            }

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetElementTypes", "Finish");
        }

        /// <summary>
        /// Gets the list of structure elements corresponding to the elementTypes specified
        /// </summary>
        /// <param name="tags">Structure element tree for the pdf document</param>
        /// <param name="elementTypes">Element types corresponding to the tags needs to be retrieved.</param>
        /// <returns>Structure elements whose caption matches one of the element types</returns>
        private static List<IStructureViewModel> GetRoleMapsTags(IStructureViewModel tags, List<string> elementTypes)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetRoleMapsTags", "Begin");

            List<IStructureViewModel> retList = new List<IStructureViewModel>();
            // Only role-mapped elements are matched and descended into, so a branch under any
            // other element kind is skipped whole.
            if (tags.StructureElement is RoleMappedElement)
            {
                // Matching goes by the tag's Caption, not by any role stored on the tag.
                if (elementTypes.Contains(tags.Caption))
                {
                    retList.Add(tags);
                }

                if (tags.Children != null)
                {
                    tags.Children.ToList().ForEach(tag =>
                    {
                        retList.AddRange(GetRoleMapsTags(tag, elementTypes));
                    });
                }
            }

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetRoleMapsTags", "Finish");

            return retList;
        }

        private void OnRoleMapChanged(object obj, NotifyCollectionChangedEventArgs args)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "OnRoleMapChanged", "Begin");

            //Undo logic: when a new RoleMap entry is added, deleted or updated, undo and redo stay consistent.
            bool addToUndo = false;

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    #region Add Role Map item
                    foreach (GarsaNex.LanteTro.PDF.Infrastructure.RoleMap rolemap in args.NewItems)
                    {
                        //Attach handler PropertyChanged event to the newly added RoleMap item                   
                        ((NotificationObject)rolemap).PropertyChanged -= OnPropertyChanged;
                        ((NotificationObject)rolemap).PropertyChanged += OnPropertyChanged;

                        //If the Undo/Redo operation is performed then, Update the tags associated with element type specified in From property
                        if ((DocumentFactory.GetDocument() != null) && (UndoService.Current[DocumentFactory.GetDocument()].IsUndoingOrRedoing))
                        {
                            UpdateRoleMap(rolemap);
                        }

                        // An entry with both From and To blank is a new placeholder row. It is
                        // left out of the model and out of undo, so an undo never removes a
                        // half-edited empty row.
                        addToUndo = !(string.IsNullOrWhiteSpace(rolemap.From) && string.IsNullOrWhiteSpace(rolemap.To));
                        //Check that the same rolemap is not added twice to the rolemap element of the structure tree.
                        if (addToUndo && DocumentFactory.GetDocument().ModelDocument.GetRoleMap().GetChildElementIndex(rolemap.ModelElement) == -1)
                        {
                            //Add the rolemapped item to the Document.RoleMap element.
                            DocumentFactory.GetDocument().ModelDocument.GetRoleMap().AppendChildElement(rolemap.ModelElement);
                        }
                    }
                    #endregion
                    break;
                case NotifyCollectionChangedAction.Remove:
                    #region Remove Role Map item
                    foreach (GarsaNex.LanteTro.PDF.Infrastructure.RoleMap rolemap in args.OldItems)
                    {
                        //Modify the tags associated with the element type specified in From property to have original element type.

                        ((NotificationObject)rolemap).PropertyChanged -= OnPropertyChanged;
                        // Runs before the model element is removed, so tags that used this mapping
                        // are refreshed with the entry's current From and To.
                        UpdateRoleMap(rolemap);

                        addToUndo = !(string.IsNullOrWhiteSpace(rolemap.From) && string.IsNullOrWhiteSpace(rolemap.To));
                        if (addToUndo && DocumentFactory.GetDocument().ModelDocument.GetRoleMap().GetChildElementIndex(rolemap.ModelElement) > -1)
                        {
                            //Remove the rolemapped item from the Document.RoleMap element.
                            DocumentFactory.GetDocument().ModelDocument.GetRoleMap().RemoveChildElement(rolemap.ModelElement);
                        }
                    }
                    #endregion
                    break;

            }
            //Undo logic: when a new RoleMap entry is added or deleted, undo and redo stay consistent.
            if (addToUndo) DefaultChangeFactory.Current.OnCollectionChanged(this, "RoleMap", obj, args);
            List<string> mappedTypes = DocumentFactory.GetDocument().RoleMaps.Where(a => !string.IsNullOrWhiteSpace(a.From) && !string.IsNullOrWhiteSpace(a.To)).Select(a => a.From).ToList();
            //Publish the event,to update the roletyped list at all the places
            DocumentFactory.TheEventAggregator.GetEvent<RoleMappedCompositPresentation>().Publish(mappedTypes);

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "OnRoleMapChanged", "Finish");

        }

        private void AddRoleMapElement()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "AddRoleMapElement", "Begin");

            PDFDocument document = DocumentFactory.GetDocument();
            // Cleared before the blank entry is added. The same clearing is done in Delete.
            if (document != null) document.ClearUpdateRoleMappedTypes();

            // The new entry starts without a ModelParent, so OnPropertyChanged treats it as a new,
            // editable entry.
            IEntry entry = Infrastructure.RoleMap.CreatEntry();

            GetRoleMaps.Add(new Infrastructure.RoleMap(entry));


			// Every From value, including the blank one of the entry just added, is kept in the
			// shared tagsList, which GetElementsType merges into the dropdown.
			foreach (Infrastructure.RoleMap rolemap in GetRoleMaps.ToList())
			{
				//if the tag is not listed yet
				if (!(Infrastructure.Models.DocumentFactory.tagsList.Contains(rolemap.From)))
					Infrastructure.Models.DocumentFactory.tagsList.Add(rolemap.From);
			}


            AddRoleMapCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "AddRoleMapElement", "Finish");
        }

        private bool CanAddRoleMapElement()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "CanAddRoleMapElement", "Begin");

            bool canAdd = false;

            // Adding is blocked while any row lacks a From or a To, so at most one unfinished row
            // exists at a time. Trim assumes From is never null.
            if (GetRoleMaps.Where(x => (String.IsNullOrEmpty(x.From.Trim()) || String.IsNullOrEmpty(x.To))).Count() == 0) canAdd = true;

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "CanAddRoleMapElement", "Finish");

            return canAdd;
        }

        public static DelegateCommand DeleteCommand { get; private set; }

        private void Delete()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "Delete", "Begin");

            //Undo logic: when a new RoleMap entry is added or deleted, undo and redo stay consistent.
            using (UndoBatch batch = new UndoBatch(this, "Delete RoleMap", false))
            {
                if (DocumentFactory.GetDocument() != null) DocumentFactory.GetDocument().ClearUpdateRoleMappedTypes();

                // A copy is iterated because removing an entry can change the selection while the
                // loop runs.
                foreach (GarsaNex.LanteTro.PDF.Infrastructure.RoleMap rolemap in selectedItems.ToList())
                {
                    // Delete is called on the entry before it leaves the collection. The removal
                    // then raises OnRoleMapChanged, which updates the tags and the model.
                    rolemap.Delete();
                    DocumentFactory.GetDocument().RoleMaps.Remove(rolemap);
                }
            }
            AddRoleMapCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "Delete", "Finish");
        }

        private bool CanDelete()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "CanDelete", "Begin");

            // The null check is needed because the finalizer sets selectedItems to null.
            bool canDelete = (selectedItems != null && selectedItems.Count > 0);

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "CanDelete", "Finish");

            return canDelete;
        }

        public ObservableCollection<Infrastructure.RoleMap> SelectedItems
        {
            get { return selectedItems; }
        }


        private void UpdateSummary()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "UpdateSummary", "Begin");

            // Both commands are refreshed on every selection change, since the add command's state
            // also goes through here.
            DeleteCommand.RaiseCanExecuteChanged();
            AddRoleMapCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "UpdateSummary", "Finish");

        }

        public ObservableCollection<string> DDLElementType
        {
            // A new collection is built on each read, so a binding sees changes only after
            // RaisePropertyChanged for this property.
            get { return GetElementsType(); }
        }

        /// <summary>
        /// Get the list of all the available element types defined in the documents role map.
        /// Additional element type list is added for DDLElementType drop-down-list.
        /// </summary>
        /// <returns>List of element types to show in DDLElementType dropdown</returns>
        public static ObservableCollection<string> GetElementsType()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetElementsType", "Begin");

            List<string> types = new List<string>();
            //All the standard and given element types are listed in the DDLElementType dropdown list.
            foreach (string type in RoleMappedElement.GetStandardTypeNames())
            {
                types.Add(type);
            }

            if (DocumentFactory.GetDocument() != null && DocumentFactory.GetDocument().RoleMaps != null && DocumentFactory.GetDocument().RoleMaps.Count > 0)
            {
                foreach (Infrastructure.RoleMap rolemap in DocumentFactory.GetDocument().RoleMaps)
                {
                    // From values are added without a duplicate check, so a type already in the
                    // standard list or in several entries can appear twice. tagsList entries are
                    // deduplicated.
                    types.Add(rolemap.From);
                }
            }
			if (DocumentFactory.GetDocument() != null&& DocumentFactory.tagsList !=null && DocumentFactory.tagsList.Count > 0)
			{
				foreach (string tags in DocumentFactory.tagsList.ToList())
				{
					if (!types.Contains(tags))
					{
						types.Add(tags);
					}
				}
			}
            //Keep the list sorted.
            types.Sort();
            ObservableCollection<string> collection = new ObservableCollection<string>(types);

            ActionLogger.GetInstance.Log("RoleMap", "RoleMapViewModel", "GetElementsType", "Finish");

            return collection;
        }


        public bool IsFocused
        {
            get { return _isFocused; }
            set
            {
                if (value != _isFocused)
                {
                    _isFocused = value;
                    RaisePropertyChanged(() => IsFocused);
                }
            }
        }

		~RoleMapViewModel()
		{
			if (GetRoleMaps != null)
			{
				GetRoleMaps.CollectionChanged -= OnRoleMapChanged;
			}
			if (selectedItems != null)
			{
				selectedItems.CollectionChanged -= (object sender, NotifyCollectionChangedEventArgs e) => { UpdateSummary(); };
			}
			if(roleMapTags != null)
			{
				roleMapTags.Clear();
			}
			roleMapTags = null;
			selectedItems = null;
			if (ReferenceEquals(AddRoleMapCommand, ownAddRoleMapCommand)) AddRoleMapCommand = null;
			if (ReferenceEquals(DeleteCommand, ownDeleteCommand)) DeleteCommand = null;
			tagRoot = null;
		}
    }
}
