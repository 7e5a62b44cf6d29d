using CyviDor.Model;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Xml.Linq;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
	/// <summary>
	/// This class will provide the domain Model for this pdf.
	/// </summary>
	public class PDFDocument : NotificationObject, ISupportsUndo
	{
		/// <summary>
		/// role mapped types dictionry having key as type & value as value.
		/// </summary>
		Dictionary<string, string> _roleMapedTypes;
		/// <summary>
		/// this will hold all the container for the namedDestinations
		/// </summary>
		ObservableCollection<NamedDestinationElement> _namedDestinations;
		/// <summary>
		/// The list of the bookmark entries associated with the RootBookMarkElement field.
		/// </summary>
		ObservableCollection<BookMarkElement> _bookMarks;
		/// <summary>
		/// The model document that is the root of the status of the view model.
		/// </summary>
		IDoc _doc;
		/// <summary>
		/// This field holds the meta data element for this Pdf.
		/// </summary>
		MetaDataElement _metaData;
		/// <summary>
		/// Contains a collection of a composite view o the fonts for this document.
		/// </summary>
		ObservableCollection<FontElement> _fonts;
		ObservableCollection<OptionalContentConfigElement> _optionalContentConfigs;
		OptionalContentConfigElement _defaultOptionalContentConfig;
		/// <summary>
		/// Holds thestructure root of the pdf document
		/// </summary>
		StructureRoot _structure;
		/// <summary>
		/// Holds the uncaged page root of the pdf document
		/// </summary>
		PagesElement _pages;
		/// <summary>
		/// This is the list of all the Roles in the current pdf
		/// </summary>
		ObservableCollection<RoleMap> _roleMaps;
		Dictionary<string, string> _languages;
		Dictionary<string, string> _countries;
		static List<string> _languagesValue = null;
		static List<string> _countriesValue = null;

		public Stream lockingStream;

		/// <summary>
		/// This is the sorted list of all the language names.
		/// </summary>
		public static List<string> LanguagesValue
		{
			get
			{
				// The list is filled once per process from the document the factory returns at
				// that time and is never rebuilt for later documents.
				if (_languagesValue == null)
				{
					_languagesValue = DocumentFactory.GetDocument().Languages.Values.ToList();
					_languagesValue.Sort();
				}
				return _languagesValue;
			}
		}

		/// <summary>
		/// This is the sorted list of all the country names.
		/// </summary>
		public static List<string> CountriesValue
		{
			get
			{
				// Filled once per process and shared by every document, like the language list.
				if (_countriesValue == null)
				{
					_countriesValue = DocumentFactory.GetDocument().Countries.Values.ToList();
					_countriesValue.Sort();
				}
				return _countriesValue;
			}
		}

		/// <summary>
		/// To decide user is closed the document or not ,
		/// In sataLIte 4 there is same event for document close and application 
		/// for this we have taken the new property 
		/// </summary>
		public bool CanClosed { get; set; }

		/// <summary>
		/// Used to decide application is busy processing or not
		/// If application is busy then we should not allow to edit anything
		/// </summary>
		public bool IsBussy { get; set; }

		/// <summary>
		/// This constructor will take as parameter the CommonLook PDF library Model that holds the status of the PDF.
		/// </summary>
		/// <param name="doc">The Model Document of the pdf that must be accessed by the view model that will drive the views.</param>
		internal PDFDocument(IDoc doc)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "PDFDocument", "Begin");

			// The undo history is global: opening a document clears it and subscribes this
			// instance as the undo root.
			this._doc = doc;
			this.ChangesManager = new ChangeManager();
			UndoService.Current.Clear();
			UndoService.Current[this].OperationHappened += new UndoRedoOperationHandler(UndoRedoOperationHappened);
			this.SelectionFilterHelper = new FilterHelper();
			this.SelectionOrder = SelectionOrderType.PhysicalOrder;
			this.SelectionTool = SelectionToolType.CommonLookSelection;
			// Reading these properties here builds the optional content lists while the model is
			// first loaded.
			var optionalContentConfig = OptionalContentConfigs;
			var defaultOptionalContentConfig = DefaultOptionalContentConfig;

			this.ListWhileSelectedFromPhysical = new List<IModelElement>();
			isLefttoRight = true;
			TokenSource = new CancellationTokenSource();
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "PDFDocument", "Finish");
		}
		/// <summary>
		/// this is the token source which hold the token .
		/// When any async operation is performed this token will get generated.
		/// </summary>
		public CancellationTokenSource TokenSource { get; private set; }
		/// <summary>
		/// This property will specify the flag as lefttoRight and righttoLeft.
		/// </summary>
		public bool isLefttoRight { get; set; }

		/// <summary>
		/// Using Type string - Read list bullet value from userSettings
		/// </summary>
		/// <returns></returns>
		public string GetListbullet()
		{
			return AppConfig.GetUserSettings("ListBullet");
		}

		/// <summary>
		/// this is the bookmark root which is used to expand tag root as per bookmark
		/// </summary>
		public ITagRootViewModel CurrentTagRootViewModel { get; set; }

		/// <summary>
		/// This property holds list of physical while selected in tagcomposite.
		/// </summary>
		public List<IModelElement> ListWhileSelectedFromPhysical
		{
			get;
			private set;
		}

		/// <summary>
		/// gets the model document that is the root Model of this PDF view Model.
		/// </summary>
		public IDoc ModelDocument
		{
			get
			{
				return this._doc;
			}
		}

		/// <summary>
		/// This collection holds the dictionary to known the languages of the document.
		/// </summary>
		public Dictionary<string, string> Languages
		{
			get
			{
				if (_languages == null)
				{
					_languages = new Dictionary<string, string>();
					// With no model document the dictionary stays empty with no blank entry and is
					// still cached.
					if (_doc != null)
					{
						// A blank key and value go first, as the first choice; a resource key that
						// is also blank would throw on Add.
						_languages.Add(string.Empty, string.Empty);
						// Resources are read for the current UI culture, falling back to parent
						// cultures when needed.
						var resourceSet = SataLiteResources.Languages.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
						if (resourceSet != null)
						{
							foreach (System.Collections.DictionaryEntry entry in resourceSet)
							{
								string key = entry.Key.ToString();
								string value = entry.Value.ToString();
								_languages.Add(key, value);
							}
						}
					}
				}
				return _languages;
			}
		}


		/// <summary>
		/// This collection holds the dictionary to known the Countries of the document.
		/// </summary>
		public Dictionary<string, string> Countries
		{
			get
			{
				if (_countries == null)
				{
					_countries = new Dictionary<string, string>();
					if (_doc != null)
					{
						// A blank key and value go first, as in Languages.
						_countries.Add(string.Empty, string.Empty);
						var resourceSet = SataLiteResources.Countries.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
						if (resourceSet != null)
						{
							foreach (System.Collections.DictionaryEntry entry in resourceSet)
							{
								string key = entry.Key.ToString();
								string value = entry.Value.ToString();
								_countries.Add(key, value);
							}
						}
					}
				}
				return _countries;
			}
		}
		/// <summary>
		/// Gets or sets the flag for individual parents for table.
		/// </summary>
		public bool EnableIndividualParents { get; set; }
		/// <summary>
		/// Gets the meta data element that holds the meta data and its related properties for this Pdf.
		/// </summary>
		public MetaDataElement MetaData
		{
			get
			{
				// Stays null while there is no model document, and is then tried again on the next
				// read.
				if (this._metaData == null && _doc != null)
				{
					this._metaData = new MetaDataElement(_doc.GetMetadata());
				}
				return _metaData;
			}
		}
		/// <summary>
		/// Gets the collection of fonts for this pdf document.
		/// </summary>
		public ObservableCollection<FontElement> Fonts
		{
			get
			{
				if (this._fonts == null)
				{
					this._fonts = new ObservableCollection<FontElement>();
					if (_doc != null)
					{
						foreach (var IModelElement in _doc.GetFonts())
						{
							FontElement newFont = new FontElement((IFont)IModelElement);
							_fonts.Add(newFont);
						}
					}
				}
				return _fonts;
			}
		}
		/// <summary>
		/// Gets the collection of the roles in the current pdf.
		/// </summary>
		public ObservableCollection<RoleMap> RoleMaps
		{
			get
			{
				// When there is no model document this returns null instead of an empty
				// collection.
				if (this._roleMaps == null && _doc != null)
				{
					IRoleMap roles = _doc.GetRoleMap();
					this._roleMaps = new ObservableCollection<RoleMap>();
					foreach (var IModelElement in roles)
					{
						RoleMap newRoleMap = new RoleMap((IEntry)IModelElement);
						_roleMaps.Add(newRoleMap);
					}
				}
				return _roleMaps;
			}
			// Setting the collection does not reset RoleMapedTypes; call
			// ClearUpdateRoleMappedTypes so it rebuilds.
			set
			{
				if (this._roleMaps != value)
				{
					this._roleMaps = value;
					this.RaisePropertyChanged(() => this.RoleMaps);
				}
			}
		}
		/// <summary>
		/// Gets the collection of the named destinations in the current pdf.
		/// </summary>
		public ObservableCollection<NamedDestinationElement> NamedDestination
		{
			get
			{
				if (this._namedDestinations == null && _doc != null)
				{
					INamedDestinations roles = _doc.GetNamedDestinations();
					this._namedDestinations = new ObservableCollection<NamedDestinationElement>();
					foreach (var IModelElement in roles)
					{
						NamedDestinationElement newNamedDestination = new NamedDestinationElement((INamedDestination)IModelElement);
						_namedDestinations.Add(newNamedDestination);
					}
				}
				return this._namedDestinations;
			}
			set
			{
				if (this._namedDestinations != value)
				{
					this._namedDestinations = value;
					this.RaisePropertyChanged(() => this.NamedDestination);
				}
			}
		}
		/// <summary>
		/// Gets an observable collection with the bookmark entries in the bookmark root bookmark element.
		/// </summary>
		public IBookmarkViewModel BookMarkRoot { get; set; }

		/// <summary>
		/// This collection holds the bookmark Root Elements.
		/// </summary>
		public ObservableCollection<BookMarkElement> BookMarks
		{
			get
			{
				if (_bookMarks == null)
				{
					_bookMarks = new ObservableCollection<BookMarkElement>();
					if (_doc != null)
					{
						foreach (IBookmark bookMark in _doc.GetBookmarks())
						{
							_bookMarks.Add(new BookMarkElement(bookMark));
						}
					}
				}
				return _bookMarks;
			}
		}

		/// <summary>
		/// Gets the structure root of the untagged presentation 
		/// </summary>
		public PagesElement UntaggedRoot
		{
			get
			{
				// Stays null when the document has no untagged content, and is then tried again on
				// each read.
				if (_pages == null && _doc != null)
				{
					IUntaggedContent untaggedContent = _doc.GetUntaggedContent();
					if (untaggedContent != null)
					{
						IPages pageStructure = untaggedContent.GetPages();
						_pages = new PagesElement(pageStructure);
					}
				}
				return _pages;
			}
		}
		/// <summary>
		/// This is the structure model tree root element.
		/// </summary>
		public StructureRoot Structure
		{
			get
			{
				if (_structure == null && _doc != null)
				{
					var tags = _doc.GetTags();
					_structure = new StructureRoot(tags);
				}
				return _structure;
			}
		}
		/// <summary>
		/// This Composite element that contains the optional content configuration from a 
		///document to be used for setting the content visibility.
		/// </summary>
		public ObservableCollection<OptionalContentConfigElement> OptionalContentConfigs
		{
			get
			{
				if (_optionalContentConfigs == null)
				{
					_optionalContentConfigs = new ObservableCollection<OptionalContentConfigElement>();
					if (_doc != null)
					{
						foreach (var ele in _doc.GetOptionalContentConfigs())
						{
							OptionalContentConfigElement optionalContentConfig = new OptionalContentConfigElement((IOptionalContentConfig)ele);
							_optionalContentConfigs.Add(optionalContentConfig);
						}
					}
				}
				return _optionalContentConfigs;
			}
		}
		/// <summary>
		/// This property returns Default optional content configuration element
		/// </summary>
		public OptionalContentConfigElement DefaultOptionalContentConfig
		{
			get
			{
				if (_defaultOptionalContentConfig == null && _doc != null)
				{
					IOptionalContentConfig ele = _doc.GetDefaultOptionalContentConfig();
					// A null default configuration from the model is still wrapped in an element.
					_defaultOptionalContentConfig = new OptionalContentConfigElement(ele);
				}
				return _defaultOptionalContentConfig;
			}
		}
		/// <summary>
		/// Gets the mapped types by role mapping dictionary.
		/// </summary>
		public Dictionary<string, string> RoleMapedTypes
		{
			get
			{
				if (_roleMapedTypes == null)
				{
					// Built once from RoleMaps and cached until ClearUpdateRoleMappedTypes sets it
					// back to null.
					_roleMapedTypes = UpdateRoleMappedTypes();
				}
				return _roleMapedTypes;
			}
		}
		/// <summary>
		/// Clear updated roleMapped Types list.
		/// </summary>
		public void ClearUpdateRoleMappedTypes()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ClearUpdateRoleMappedTypes", "Begin");
			// The next read of RoleMapedTypes rebuilds the mapping from the role maps.
			_roleMapedTypes = null;
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ClearUpdateRoleMappedTypes", "Finish");
		}
		/// <summary>
		/// Gets the parent rolaMap node.
		/// </summary>
		public XElement ParentRoleMap
		{
			get { return null; }
		}
		/// <summary>
		/// Property that holds all the changes made across foccused element
		/// </summary>
		public ChangeManager ChangesManager { get; set; }

		public static SelectionType CurrentSelectionType
		{
			get
			{
				SelectionType parsedSelectionType;
				string s = ConfigurationManager.AppSettings["SelectionType"];
				// A value that fails to parse is passed to the helper with Exact; a missing value
				// means every kind: tagged, exact and untagged.
				if (!string.IsNullOrWhiteSpace(s))
				{
					if (!Enum.TryParse(s, out parsedSelectionType))
						SelectionTypeHelper.AddValue(parsedSelectionType, SelectionType.Exact);
				}
				else
				{
					parsedSelectionType = SelectionType.Tagged | SelectionType.Exact | SelectionType.Untagged;

				}
				return parsedSelectionType;
			}
		}

		#region Private Methods
		/// <summary>
		/// Update role Mapped Types on BDM 100
		/// </summary>
		/// <returns></returns>
		Dictionary<string, string> UpdateRoleMappedTypes()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "UpdateRoleMappedTypes", "Begin");
			Dictionary<string, string> tempList = new Dictionary<string, string>();
			//add default tag types.
			var standardTypeNames = StructureElement.GetStandardTypeNames();
			// Loop through the rolemap list only if elements beyond the standard types exist.
			foreach (var map in this.RoleMaps)
			{
				var tagParents = map.Parents;
				//Check if the rolemap is already present as standard tag as user may accidently map standard tag and generate infinite rolemapping loop.
				if (!map.HasInfiniteLoop && tagParents != null && tagParents.Count > 0)
				{
					tempList[map.From] = tagParents.Pop();
				}
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "UpdateRoleMappedTypes", "Finish");
			return tempList;
		}

		public List<string> GetDocumentTagType()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetDocumentTagType", "Begin");
			List<string> derivedTypes = new List<string>();
			derivedTypes.AddRange(RoleMappedElement.GetStandardTypeNames());
			// Standard names come first and the document's mapped names follow; a name in both
			// lists appears twice.
			derivedTypes.AddRange(RoleMapedTypes.Keys);
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetDocumentTagType", "Finish");
			return derivedTypes;
		}

		void UndoRedoOperationHappened(UndoRedoOperationType type)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "UndoRedoOperationHappened", "Begin");
			UndoRoot unDo = UndoService.Current[this] as UndoRoot;
			switch (type)
			{
				case UndoRedoOperationType.Undo:
					// Get UnDo stack that has changes of operation with last posting stack head undo opertaion 
					ChangeSet itemUndoPopped = unDo.UndoStack.FirstOrDefault();
					if (itemUndoPopped != null && itemUndoPopped.Changes != null)
					{
						// Split text run, tag annotations, and a fixed wizard batch holding tag
						// annotations all end with a collection remove of the original element,
						// which is handled in this branch.
						if ((itemUndoPopped.Description.Equals(Operations.SplitTextRun)) || (itemUndoPopped.Description.Equals(Operations.TagAnnotations)) || (itemUndoPopped.Description.Equals(Operations.FixedWizard) && itemUndoPopped.BatchDescriptionList.Any(t => t == Operations.TagAnnotations)))
						{
							int splittedId = 0;
							//For Split Text Run & Tagged annotaion action on last stack change will be Remove collection change
							CollectionRemoveChange lastChange = itemUndoPopped.Changes.LastOrDefault() as CollectionRemoveChange;
							if (lastChange != null)
							{
								splittedId = 0;
								//Undo undo stack end change will go to original element 
								//The actual children that child made makes to its previous state
								// Pick event element & its add change is of type split generated sibling 

								List<MonitoredUndo.Change> changeSet = itemUndoPopped.Changes.ToList();

								var addIndex = changeSet.IndexOf(lastChange);
								if(addIndex >-1)
								{
									List<PDFElement> textRuns = new List<PDFElement>();
									// Only the two changes just before the remove are inspected,
									// for example indexes 3 and 4 when the remove is at 5; both
									// must be added text runs to be recorded as the split pair.
									for (int i = addIndex - 2; i < addIndex; i++)
									{
										if (i > -1 && i < changeSet.Count)
										{
											var ele = this.GetAffectedPDFElement(changeSet[i]);
											if (changeSet[i] is MonitoredUndo.CollectionAddChange && ele is TextRunElement)
											{
												textRuns.Add(ele);
											}
										}
									}
									var pdfElement = this.GetAffectedPDFElement(lastChange);
									if (pdfElement != null && textRuns.Count == 2)
									{
										splittedId = pdfElement.ID;
										this.ChangesManager.AddChange(pdfElement.ID, textRuns );
									}

								}
							}
							// A split text run stops here; the other operations also mark their
							// last changed element, unless it is the element already recorded as
							// split.
							if (itemUndoPopped.Description.Equals(Operations.SplitTextRun))
								break;

							MonitoredUndo.Change lastPartOfChangeStack = itemUndoPopped.Changes.LastOrDefault();
							if (lastPartOfChangeStack != null)
							{
								PDFElement pdfElement = this.GetAffectedPDFElement(lastPartOfChangeStack);
								if (pdfElement != null && pdfElement.ID != splittedId)
								{
									this.ChangesManager.AddChange(pdfElement.ID, null);
								}
							}


							break;
						}

						MonitoredUndo.Change lastChange1 = itemUndoPopped.Changes.LastOrDefault();
						if (lastChange1 != null)
						{
							PDFElement affectedElement = this.GetAffectedPDFElement(lastChange1);
							if (affectedElement != null)
							{
								this.ChangesManager.AddChange(affectedElement.ID);
							}
						}
					}
					break;
				case UndoRedoOperationType.Redo:
					// Get redo stack that has changes of operation with last posting stack head redo opertaion 
					ChangeSet itemRedoPopped = unDo.RedoStack.FirstOrDefault();
					if (itemRedoPopped != null)
					{
						if (itemRedoPopped.Description.Equals(Operations.SplitTextRun))
						{
							//For Split Text Run  action on last stack change will be add collection change
							CollectionRemoveChange lastChange = itemRedoPopped.Changes.LastOrDefault() as CollectionRemoveChange;
							if (lastChange != null)
							{
								PDFElement affectedElement = this.GetAffectedPDFElement(lastChange);
								if (affectedElement != null)
								{
									this.ChangesManager.RemoveChange(affectedElement.ID, true);
								}
							}
						}
						else if ((itemRedoPopped.Description.Equals(Operations.Replace)) || (itemRedoPopped.Description.Equals(Operations.SplitTextRunLeaders)) || (itemRedoPopped.Description.Equals(Operations.CreateList)) || (itemRedoPopped.Description.Equals(Operations.TagAnnotations)) || (itemRedoPopped.Description.Equals(Operations.FixedWizard) && itemRedoPopped.BatchDescriptionList.Any(t => t == Operations.TagAnnotations)))
						{
							foreach (var change in itemRedoPopped.Changes.ToList())
							{
								var pdfElement = this.GetAffectedPDFElement(change);
								if (pdfElement != null)
								{
									if (pdfElement is TextRunElement)
									{
										// one can only goto the leaders one time, hence it is safe to remove the changes even for the undo
										this.ChangesManager.RemoveChange(pdfElement.ID, true);
									}
									else
									{
										this.ChangesManager.RemoveChange(pdfElement.ID);
									}
								}
							}
						}
						else
						{
							foreach (var change in itemRedoPopped.Changes)
							{
								PDFElement affectedElement = this.GetAffectedPDFElement(change);
								if (affectedElement != null)
								{
									this.ChangesManager.RemoveChange(affectedElement.ID);
								}
							}
						}

					}
					break;
				case UndoRedoOperationType.Batch:
					ChangeSet itemPushedToUnDo = unDo.UndoStack.FirstOrDefault();
					if (itemPushedToUnDo != null)
					{
						if (itemPushedToUnDo.Description.Equals(Operations.SplitTextRun))
						{
							// The first collection remove is taken as the original run; every
							// other change in the set is treated as a resulting run, even one that
							// maps to null.
							CollectionRemoveChange batchChange = itemPushedToUnDo.Changes.FirstOrDefault(ch => ch is CollectionRemoveChange) as CollectionRemoveChange;
							if (batchChange != null)
							{
								List<PDFElement> newTextRuns = new List<PDFElement>();
								itemPushedToUnDo.Changes.Where(ch => ch != batchChange).ToList().ForEach(aa => { newTextRuns.Add(this.GetAffectedPDFElement(aa)); });
								PDFElement affectedElement = this.GetAffectedPDFElement(batchChange);
								if (affectedElement != null)
								{
									this.ChangesManager.AddChange(affectedElement.ID, newTextRuns);
								}
							}
						}
						else if ((itemPushedToUnDo.Description.Equals(Operations.Replace)) || (itemPushedToUnDo.Description.Equals(Operations.SplitTextRunLeaders)) || (itemPushedToUnDo.Description.Equals(Operations.CreateList)) || (itemPushedToUnDo.Description.Equals(Operations.TagAnnotations)) || (itemPushedToUnDo.Description.Equals(Operations.FixedWizard) && itemPushedToUnDo.BatchDescriptionList.Any(t => t == Operations.TagAnnotations)))
						{
							List<MonitoredUndo.Change> itemChanges = itemPushedToUnDo.Changes.ToList();
							foreach (var change in itemChanges)
							{
								PDFElement affectedElement = this.GetAffectedPDFElement(change);
								if (affectedElement != null)
								{
									// if the change is a removal and the element is a textrun it is a leaders operation and not the actionreplacetext operation
									if ((change is MonitoredUndo.CollectionRemoveChange) && (affectedElement is TextRunElement))
									{
										int removeChangesIndex = itemChanges.IndexOf(change);
										if (removeChangesIndex > -1)
										{
											List<PDFElement> newTextRuns = new List<PDFElement>();
											for (int i = removeChangesIndex - 2; i < removeChangesIndex; i++)
											{
												if (i > -1 && i < itemChanges.Count && itemChanges[i] is MonitoredUndo.CollectionAddChange)
												{
													newTextRuns.Add(this.GetAffectedPDFElement(itemChanges[i]));
												}
											}

											if (affectedElement != null && newTextRuns.Count == 2)
											{
												if (newTextRuns.TrueForAll(ele => ele is TextRunElement))
												{
													this.ChangesManager.AddChange(affectedElement.ID, newTextRuns);
													continue;
												}
											}

											// Falls back to marking the element changed without a
											// run list when the two resulting runs cannot be
											// confirmed.
											this.ChangesManager.AddChange(affectedElement.ID);
										}
									}
									else if (!(affectedElement is TextRunElement))
									{
										this.ChangesManager.AddChange(affectedElement.ID);
									}
								}
							}
						}
						else
						{
							foreach (var change in itemPushedToUnDo.Changes)
							{
								PDFElement affectedElement = this.GetAffectedPDFElement(change);
								if (affectedElement != null)
								{
									this.ChangesManager.AddChange(affectedElement.ID);
								}
							}
						}

					}
					break;
				default:
					break;
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "UndoRedoOperationHappened", "Finish");
		}
		/// <summary>
		/// Track changed PD Felement on given change
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>

		PDFElement GetAffectedPDFElement(MonitoredUndo.Change change)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetAffectedPDFElement", "Begin");
			PDFElement affectedElement = null;
			object changeTarget = null;
			// For collection add or remove changes the item that was added or removed is used, not
			// the collection that owns it.
			if (change is MonitoredUndo.CollectionAddRemoveChangeBase)
			{
				changeTarget = (change as MonitoredUndo.CollectionAddRemoveChangeBase).Element;
			}
			else
			{
				changeTarget = change.Target;
			}
			// Targets that are not PDF elements or one of the three view model kinds give null,
			// and callers skip them.
			if (changeTarget != null)
			{
				if (changeTarget is PDFElement)
				{
					affectedElement = changeTarget as PDFElement;
				}
				else if (changeTarget is IStructureViewModel)
				{
					affectedElement = (changeTarget as IStructureViewModel).StructureElement as PDFElement;
				}
				else if (changeTarget is IUntaggedViewModel)
				{
					affectedElement = (changeTarget as IUntaggedViewModel).PDFElement;
				}
				else if (changeTarget is IBookmarkViewModel)
				{
					affectedElement = (changeTarget as IBookmarkViewModel).Element;
				}
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetAffectedPDFElement", "Finish");
			return affectedElement;
		}

		public object GetUndoRoot()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetUndoRoot", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "GetUndoRoot", "Finish");
			return this;
		}

		#endregion

		#region method applies changes

		/// <summary>
		/// Apply the syntax changes to the model on disk.
		/// </summary>
		public bool ApplyChanges(bool isFull = true)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ApplyChanges", "Begin");
			if (ChangesManager != null)
			{
				bool saved = false;
				try
				{
					IsBussy = true;

					// store the page numbers of the artifacts already published
					List<int> changedElementIds = new List<int>();
					// collect the changes that have happend in different compositions
					IDictionary changes = ChangesManager.GetChanges();
					IModel model = ((IModelElement)_doc).GetModel();
					//do the actual changes, i.e. tagg or untag them
					IList changeReports = ModelHandler.GetInstance(CyviDor.Model.Impl.ModelElementFactoryType.CompressedDataMode).ApplyModelChanges(model, changes);
					// The change manager is emptied before the save is attempted, so a failed or
					// cancelled save does not keep these changes for another try.
					ChangesManager.Clear();
					// save the changes
					bool? saveStatus;
					do
					{
						saveStatus = DocumentFactory.SaveChanges(isFull);
						if (saveStatus == false && MessageBox.Show("Failed to save file. The file may be in use by another application. Close the other application and press OK to try again. Press Cancel to exit without saving.", "Error", MessageBoxButton.OKCancel, MessageBoxImage.Error) != MessageBoxResult.OK)
							return false;
					}
					while (saveStatus == false);
					saved = true;

					// Only a partial save refreshes the views from the change reports; a full save
					// publishes nothing here.
					if (!isFull)
					{
						// after save clear the changes.
						ClearChanges();

						List<ITag> tags = new List<ITag>();
						List<IModelElement> artifacts = new List<IModelElement>();
						// Reports that are neither tags nor artifacts are ignored; the cast throws
						// if any report is not an IModelElement, and the catch below logs it.
						foreach (IModelElement logicalStructure in changeReports.Cast<IModelElement>())
						{
							if (logicalStructure is ITag)
							{
								tags.Add(logicalStructure as ITag);
							}
							else if (logicalStructure is IArtifact)
							{
								// The page number is used to publish at most one artifact per
								// page; negative page numbers are skipped, and so are artifacts
								// whose IsActualArtifact returns false.
								var pageNumber = ((IPageElement)logicalStructure).GetPageNumber();

								if (!changedElementIds.Contains(pageNumber))
								{
									if (pageNumber > -1)
									{
										if ((logicalStructure as IArtifact).IsActualArtifact())
										{
											artifacts.Add(logicalStructure as IModelElement);
											changedElementIds.Add(pageNumber);
										}
									}
								}
							}
						}
						// send only required tags step 1
						if (tags.Count > 0)
						{
							DocumentFactory.TheEventAggregator.GetEvent<TagCompositePresentationEvent>().Publish(tags);
						}

						//send only required artifact for untagged
						if (artifacts.Count > 0)
						{
							DocumentFactory.TheEventAggregator.GetEvent<UntaggedCompositePresentationEvent>().Publish(artifacts);
						}

						tags.Clear();
						artifacts.Clear();
					}
				}
				catch (Exception ex)
				{
					LogManager.WriteMessage(ex, true);
					if (!saved)
						return false;
				}
				finally
				{
					IsBussy = false;
				}

			}
			else if (DocumentFactory.SaveChanges(isFull) == false)
			{
				// if changedict contain changes(because of undo redo change manager does not contain changes) then call savedoc method.
				MessageBox.Show("Failed to save file. Please make sure the file is not open in any other application.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ApplyChanges", "Finish");
			return true;
		}

		#endregion

		#region HasChanges

		/// <summary>
		/// This value is to know if there are any changes to the document to notify the user to know.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				return ChangesManager.HasChanges;
			}
		}

		/// <summary>
		/// Discard all the changes made to the PDF document that were not been applied.
		/// When the PDF is closed and saved all the chages are already applied at that point the Document r]is dumped for resource management.
		/// </summary>
		public void ClearChanges()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ClearChanges", "Begin");


			if (ChangesManager != null)
			{
				ChangesManager.Clear();
			}
			// The open batch is ended before clearing, so a half-built change set is not left
			// behind.
			if ((UndoService.Current != null) && (UndoService.Current[this] != null))
			{
				UndoService.Current[this].EndChangeSetBatch();
				UndoService.Current[this].Clear();
			}
			// Forces a full collection so the discarded undo and change objects are released at
			// once.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.GetTotalMemory(true);
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PDFDocument", "ClearChanges", "Finish");
		}

		#endregion

		#region Finilizer
		// Dispose the Memory Resources
		~PDFDocument()
		{
			// The undo service is shared: a document opened later has cleared this one's history
			// and holds its own, so the service is cleared only while this is the current document.
			if (DocumentFactory.GetDocument() == this)
			{
				UndoService.Current[this].EndChangeSetBatch();
				UndoService.Current[this].Clear();
				MonitoredUndo.UndoRoot myRoot = MonitoredUndo.UndoService.Current[this] as MonitoredUndo.UndoRoot;
				if (myRoot != null)
				{
					myRoot.OperationHappened -= new MonitoredUndo.UndoRedoOperationHandler(UndoRedoOperationHappened);
				}
				myRoot = null;
				UndoService.Current.Clear();
			}
			CurrentTagRootViewModel = null;
			// The field is set, not the property, so no property change is raised from the
			// finalizer thread.
			_roleMaps = null;
			// Reading BookMarks here can build the list from the model when it has not been read
			// yet.
			if (BookMarks != null)
			{
				BookMarks.ToList().ForEach(b => { b = null; });
				BookMarks.Clear();
			}
			_pages = null;
			if (_languages != null)
				_languages.Clear();
			if (_countries != null)
				_countries.Clear();
			if (TokenSource != null)
			{
				TokenSource.Cancel();
				TokenSource.Dispose();
			}
			TokenSource = null;
			ChangesManager = null;
			CurrentTagRootViewModel = null;
			SelectionFilterHelper = null;
			if (_doc != null)
				_doc.SetObject(null);
			_doc = null;
		}
		#endregion

		public FilterHelper SelectionFilterHelper { get; private set; }

		public SelectionOrderType SelectionOrder { get; set; }

		public SelectionToolType SelectionTool { get; set; }
	}
}
