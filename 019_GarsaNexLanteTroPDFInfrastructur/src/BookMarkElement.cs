/*
 * Wraps a bookmark model object as an editable property-grid element, exposing its title, type,
 * child bookmarks and link target. The target is either a named destination chosen from the
 * document's list or a local destination with page, fit type, coordinates and zoom. TargetLink
 * switches between the two kinds, clearing the old values and filling in defaults. Most getters
 * read through to the model on every call, and setters act only when a document is open: they
 * record undo changes through MonitoredUndo, write the model, then raise change notifications so
 * the dependent visibility flags are re-evaluated. The insert and remove methods keep the bookmark
 * model tree and the document's BookMarks collection in step.
 */
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Validation;
using IDestination = CyviDor.Model.IDestination;
using INamedDestination = CyviDor.Model.INamedDestination;
using System.Text.RegularExpressions;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
  /// <summary>
  /// Represents an element that represent a link to the destination.
  /// </summary>
  public class BookMarkElement : PDFElement
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public BookMarkElement() : base(Create())
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement", 
				"BookMarkElement", "Begin");
			_modelElement = ModelElement as IBookmark;
			// Create() supplies the model from the open document, or null when none is open; with
			// null, this assignment is ignored by the setter's own checks. _IsCreate is still
			// false here, so the full switch path runs: ResetValues, undo recording, and a new
			// local destination at page 1 with Fit.
			TargetLink = Enums.Destination_LocalURL;
			_IsCreate = false;
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"BookMarkElement", "Finish");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelElement"></param>
		public BookMarkElement(IModelElement modelElement) : base(modelElement)
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"BookMarkElement", "Begin");
			// The model must be an IBookmark, because the destination check below calls into the
			// cast result and any other element type fails there.
			_modelElement = modelElement as IBookmark;
			// While _IsCreate is true, TargetLink skips ResetValues and undo recording, so it only
			// mirrors the destination the model already holds; loading an existing bookmark
			// neither wipes that destination nor adds undo entries.
			_IsCreate = true;
			// The named case is checked first, so an object of both kinds counts as named; a
			// destination of neither kind, or none, leaves TargetLink null.
			if (_modelElement.GetDestination() is INamedDestination)
			{
				// The model already holds this destination, so inside the setter
				// NamedDestinationTarget is non-null and the first list entry is not substituted.
				TargetLink = Enums.Target_NamedDestination;
			}
			else if (_modelElement.GetDestination() is IDestination)
			{
				TargetLink = Enums.Destination_LocalURL;
			}

			// Cleared so that all later property edits record undo entries.
			_IsCreate = false;
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"BookMarkElement", "Finish");
		}
		#endregion

		#region Fields
		/// <summary>
		/// If we create the element model from bookmarks panel, always we risk to call commands again.
		/// </summary>
		private bool _IsCreate;
		/// <summary>
		/// Model element.
		/// </summary>
		protected IBookmark _modelElement;

		/// <summary>
		/// Backing caches that the getters overwrite on every read, so each setter's change test
		/// compares against the value last read, not a fresh model value.
		/// </summary>
		private string _targetLink;
		private NamedDestinationElement _namedDestinationTarget;
		private DestinationElement _destinationTarget;
		private string _fitType;
		private int _pageNo;
		private int? _top;
		private int? _left;
		private int? _bottom;
		private int? _right;
		private float? _zoom;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the title (label) for a bookmark.
		/// </summary>
		[HeaderPlacement(HeaderPlacement.Left), Height(50)]
		public string Label 
		{
			get 
			{
				// Returns an empty title when there is no model.
				string Label = string.Empty;
				if (_modelElement != null)
				{
					Label = _modelElement.GetTitle();
				}
				return Label;
			}
			set 
			{
				if (Label != value)
				{
					if (_modelElement != null)
					{
						// With no open document the edit is silently dropped and no notification
						// is raised.
						if (DocumentFactory.GetDocument() != null)
						{
							// The undo record is taken before the write and keeps the raw value,
							// while the model gets the text with each whitespace run collapsed to
							// one space, e.g. "Chapter\t 1\n" becomes "Chapter 1 ".
							MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Label", Label, value);
							string LabelAux = System.Text.RegularExpressions.Regex.Replace(value, @"\s+", " ");						
							_modelElement.SetTitle(LabelAux);
							RaisePropertyChanged(()=> this.Label);
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets the type for a bookmark.
		/// </summary>
		[ReadOnly(true)]	
		public string Type 
		{
			get
			{
				string Type = string.Empty;
				if (_modelElement != null)
				{
					Type = _modelElement.GetBookmarkType();
				}
				return Type;
			}
			set
			{
				if (Type != value) 
				{
					if (_modelElement != null)
					{
						if (DocumentFactory.GetDocument() != null)
						{
							// Same pattern as Label but stores the value unchanged; the grid shows
							// this property read-only.
							MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Type", Type, value);
							_modelElement.SetBookmarkType(value);
							RaisePropertyChanged(() => this.Type);
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets a the list of possible target links.
        /// </summary>
        [Browsable(false)]	
		public IList<string> TargetLinkList
		{
			get
			{
				// The grid offers these strings as TargetLink choices; only values equal to
				// Enums.Target_NamedDestination or Enums.Destination_LocalURL select a branch in
				// the setter.
				return Utilities.GetEnumResourceList(typeof(Destination));
			}
		}
        /// <summary>
        /// Gets or sets the Target link value.
        /// </summary>
        [Category("Target")]
        [ItemsSourceProperty("TargetLinkList")]	
		[DisplayName("Target")]
		[SortIndex(1)]
		public string TargetLink 
		{
			get 
			{
				return _targetLink;
			}
			set 
			{
				if (_targetLink != value)
				{	
					if (DocumentFactory.GetDocument() != null)
					{	
						if (_modelElement != null)
						{
							if (value == Enums.Target_NamedDestination)
							{
								// Switching to a named destination when the document has none is
								// refused: ErrorMessage is set and TargetLink is re-announced
								// unchanged, so a bound editor shows the old value again.
								if (NamedDestinationList == null || (NamedDestinationList != null && NamedDestinationList.Count == 0))
								{
									ErrorMessage = Messages.NoNamedDestination;
									RaisePropertyChanged(() => ErrorMessage);
									RaisePropertyChanged(() => this.TargetLink);
									return;
								}
							}
							// The reset, the switch and the default target share one undo batch.
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false))
							{
								if (!_IsCreate)
								{
									// ResetValues runs while the old target is still attached, so
									// coordinate zeroing goes through the old destination before
									// both targets are cleared. Construction skips it so an
									// existing target survives.
									ResetValues();
									MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "TargetLink", this.TargetLink, value);
								}
								
								_targetLink = value;

								// After a reset both targets are null, so a default is filled in:
								// the first named destination, or a new local destination. During
								// construction the model's existing destination keeps the getter
								// non-null and nothing is replaced.
								if (value == Enums.Target_NamedDestination && NamedDestinationTarget == null)
								{
									if (NamedDestinationList != null && NamedDestinationList.Count > 0)
									{
										NamedDestinationTarget = NamedDestinationList.FirstOrDefault();
									}									
								}
								else if (value == Enums.Destination_LocalURL && DestinationTarget == null)
								{
									// Assigning the new element attaches it to the model first;
									// FitTypes and PageNo then edit it through the
									// DestinationTarget getter, which now finds it.
									DestinationTarget = new DestinationElement();
									FitTypes = Validation.FitTypes.FIT;
									PageNo = 1;
								}
								// PageNo and both selection flags derive from the new target and
								// drive the VisibleBy attributes, so they are re-announced
								// together.
								RaisePropertyChanged(() => this.TargetLink);
                                RaisePropertyChanged(() => this.PageNo);
								RaisePropertyChanged(() => this.IsDestinationSelected);
								RaisePropertyChanged(() => this.IsNamedDestinationSelected);
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets the document's named destinations list.
        /// </summary>
        [Browsable(false)]	
		public IList<NamedDestinationElement> NamedDestinationList 
		{
			get 
			{
				// A new list is built from the document on every read, so this needs an open
				// document; the setters here check for one before reading it.
				return DocumentFactory.GetDocument().NamedDestination.ToList();
			}
		}		
        /// <summary>
        /// Gets or sets the named destination for a bookmark.
        /// </summary>
        [VisibleBy("IsNamedDestinationSelected")]
        [Category("Target")]		
		[ItemsSourceProperty("NamedDestinationList")]
		[SortIndex(2)]
		public NamedDestinationElement NamedDestinationTarget 
		{
			get 
			{
				// The model is read each time. An existing NamedDestinationElement is returned as
				// is, a bare INamedDestination is wrapped in a new element, and otherwise the
				// cached field is returned, which is null once the target has been cleared.
				if (_modelElement != null)
				{
					if (_modelElement.GetDestination() is NamedDestinationElement)
					{
						_namedDestinationTarget = _modelElement.GetDestination() as NamedDestinationElement;
					}
					else if (_modelElement.GetDestination() is INamedDestination)
					{
						_namedDestinationTarget = new NamedDestinationElement(_modelElement.GetDestination() as IModelElement);
					}
				}
				return _namedDestinationTarget;
			}
			set 
			{
				if (_modelElement != null)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						// No undo entry is recorded during construction.
						if (!_IsCreate)
						{
							MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "NamedDestinationTarget", NamedDestinationTarget, value);
						}
						_namedDestinationTarget = value;
						// Attaches the choice to the bookmark model; null detaches any
						// destination.
						ValidateNamedDestination(value);
						// The read-only named mirrors and their visibility flags all derive from
						// this target, so each is re-announced; the local-destination flags are
						// also refreshed because the model's destination has changed.
						RaisePropertyChanged(() => this.FitTypesNamedDes);
						RaisePropertyChanged(() => this.IsFitHNamedSelected);
						RaisePropertyChanged(() => this.IsFitVNamedSelected);
						RaisePropertyChanged(() => this.IsFitRNamedSelected);
						RaisePropertyChanged(() => this.IsXYZNamedSelected);
						RaisePropertyChanged(() => this.IsTopNamed);
						RaisePropertyChanged(() => this.IsLeftNamed);
						RaisePropertyChanged(() => this.IsFitHSelected);
						RaisePropertyChanged(() => this.IsFitVSelected);
						RaisePropertyChanged(() => this.IsFitRSelected);
						RaisePropertyChanged(() => this.IsXYZSelected);
						RaisePropertyChanged(() => this.IsTop);
						RaisePropertyChanged(() => this.IsLeft);
						RaisePropertyChanged(() => this.NamedDestinationTarget);						
						RaisePropertyChanged(() => this.PageNoNamedDes);
						RaisePropertyChanged(() => this.LeftNamedDes);
						RaisePropertyChanged(() => this.TopNamedDes);
						RaisePropertyChanged(() => this.RightNamedDes);
						RaisePropertyChanged(() => this.BottomNamedDes);
						RaisePropertyChanged(() => this.ZoomNamedDes);
					}
				}
			}
		}
		private void ValidateNamedDestination(NamedDestinationElement value)
		{
            // Writes the wrapper's model object into the bookmark, or null to clear its
            // destination.
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ValidateNamedDestination", "Begin");
			if (value != null)
			{
				_modelElement.SetDestination(value.ModelElement);
            }
            else
			{
				_modelElement.SetDestination(value);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ValidateNamedDestination", "Finish");
		}
        /// <summary>
        /// Gets or sets the local destination for a bookmark.
        /// </summary>
        [Browsable(false)]	
		public DestinationElement DestinationTarget 
		{
			get 
			{
				// While the model holds a plain local destination, every read builds a new wrapper
				// and refreshes the cached field. Named destinations are excluded, so with a named
				// destination or none the cached field is returned.
				if (_modelElement != null && _modelElement.GetDestination() is IDestination && !(_modelElement.GetDestination() is INamedDestination))
				{
					_destinationTarget = new DestinationElement(_modelElement.GetDestination() as IModelElement);
                }
                return _destinationTarget;
			}
			set 
			{
				if (_modelElement != null)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (!_IsCreate)
						{
							MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "DestinationTarget", DestinationTarget, value);
						}
						// Before attaching, coordinates are copied from this bookmark's Left, Top,
						// Right and Bottom, which read the currently attached destination. Each
						// fit type gets only the coordinates it uses: FitH and FitBH take Top,
						// FitV and FitBV take Left, XYZ takes Left and Top, FitR takes all four,
						// other types take none, and Zoom is never copied.
						if (value != null)
						{
							if (value.FitType == "XYZ")
							{
								((IDestination)value.ModelElement).SetLeft(Left);
								((IDestination)value.ModelElement).SetTop(Top);
							}
							else if (value.FitType == "FitH")
							{
								((IDestination)value.ModelElement).SetTop(Top);
							}
							else if (value.FitType == "FitV")
							{
								((IDestination)value.ModelElement).SetLeft(Left);
							}
							else if (value.FitType == "FitR")
							{
								((IDestination)value.ModelElement).SetLeft(Left);
								((IDestination)value.ModelElement).SetTop(Top);
								((IDestination)value.ModelElement).SetRight(Right);
								((IDestination)value.ModelElement).SetBottom(Bottom);
							}
							else if (value.FitType == "FitBH")
							{
								((IDestination)value.ModelElement).SetTop(Top);
							}
							else if (value.FitType == "FitBV")
							{
								((IDestination)value.ModelElement).SetLeft(Left);
							}
						}
						_destinationTarget = value;
						// The field is set first, then the model is updated; null clears the
						// bookmark's destination.
						ValidateDestination(value);
						RaisePropertyChanged(() => this.DestinationTarget);
					}
				}
			}
		}
		private void ValidateDestination(DestinationElement value)
		{
            // Writes the wrapper's model object into the bookmark, or null to clear it, mirroring
            // ValidateNamedDestination.
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ValidateDestination", "Begin");
			if (value != null)
			{
				_modelElement.SetDestination(value.ModelElement);
			}
			else
			{
				_modelElement.SetDestination(value);
			}
			ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ValidateDestination", "Finish");
        }	
        /// <summary>
        /// Gets a list of Fit types.
        /// </summary>
        [Browsable(false)]	
		public IList<string> FitTypesList
		{
			get
			{
				// Lists the FitType enum's value names via ToString, ordered as Enum.GetValues
				// returns them, by underlying value.
				List<string> FitTypesList = new List<string>();
				foreach (Enum enumValue in Enum.GetValues(typeof(FitType)).Cast<Enum>())
				{
					FitTypesList.Add(enumValue.ToString());
				}
				return FitTypesList;
			}
		}
        /// <summary>
        /// Gets or sets the fit type for a destination.
        /// </summary>
        [VisibleBy("IsDestinationSelected")]
        [Category("Target")]
        [ItemsSourceProperty("FitTypesList")]
        [SortIndex(2)]
		public string FitTypes 
		{
			get 
			{
				// Mirrors the attached local destination's fit type, or returns empty when none is
				// attached. If the model is null but a cached destination exists, the last cached
				// string is returned.
				if (_modelElement != null && DestinationTarget != null)
				{
					_fitType = DestinationTarget.FitType;
				}
				else if (DestinationTarget == null)
				{
					_fitType = string.Empty;
				}
				return _fitType;
			}
			set 
			{
				// The change test uses the cached field from the last read.
				if (_fitType != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{	
						if (_modelElement != null && DestinationTarget != null)
						{
							// Writing FitType goes to a wrapper that the getter has just built and
							// cached in _destinationTarget. Assigning that cached wrapper back
							// through the DestinationTarget setter records undo, copies the
							// coordinates the new fit type uses and reattaches it to the model,
							// all inside one batch.
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "FitTypes", false))
							{
								_fitType = value;
								DestinationTarget.FitType = value;
								DestinationTarget = _destinationTarget;
							}
							// The flags are re-announced so that the Top, Left, Bottom, Right and
							// Zoom editors appear or disappear to match the new fit type.
							RaisePropertyChanged(() => this.FitTypes);
							RaisePropertyChanged(() => this.IsFitHSelected);
							RaisePropertyChanged(() => this.IsFitVSelected);
							RaisePropertyChanged(() => this.IsFitRSelected);
							RaisePropertyChanged(() => this.IsXYZSelected);
							RaisePropertyChanged(() => this.IsTop);
							RaisePropertyChanged(() => this.IsLeft);
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsDestinationSelected")]
        [SortIndex(3)]
		public int PageNo
		{
			get 
			{
				// 0 means no local destination is attached; a new local target starts at page 1.
				if (_modelElement != null && DestinationTarget != null)
				{
					_pageNo = DestinationTarget.Page;
				}
				else
				{
					_pageNo = 0;
				}
				return _pageNo;
			}
			set 
			{
				if (_pageNo != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							// Same write-back pattern as FitTypes: edit the fresh wrapper, then
							// reassign it so the model and the undo stack see the change.
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "PageNo", false))
							{
								_pageNo = value;
								DestinationTarget.Page = value;
								DestinationTarget = _destinationTarget;
							}

							RaisePropertyChanged(()=> this.PageNo);
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets or sets the Top value for a bookmark.
        /// </summary>		
        [Category("Target")]
        [DisplayName("Top")]
        [VisibleBy("IsTop")]
        [SortIndex(4)]
		public int? Top 
		{
			get 
			{
				// Returns 0 rather than null when no destination is attached, while an attached
				// destination may itself report null.
				if (_modelElement != null && DestinationTarget != null)
				{
					_top = DestinationTarget.Top;	
				}
				else
				{
					_top = 0;
				}
				return _top;
			}
			set 
			{
				if (_top != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							// Same write-back pattern as PageNo; the value is only applied when a
							// local destination exists.
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "Top", false))
							{
								_top = value;
								DestinationTarget.Top = value;																
								DestinationTarget = _destinationTarget;
							}

                            RaisePropertyChanged(() => this.Top);
						}
                    }
                }
			}
		}
        /// <summary>
        /// Gets or sets the left value for a bookmark.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsLeft")]
		[DisplayName("Left")]
		[SortIndex(4)]
		public int? Left 
		{
			get 
			{
				// Same read-through as Top; IsLeft shows this field for FitV, FitBV, FitR and XYZ.
				if (_modelElement != null && DestinationTarget != null)
				{
					_left = DestinationTarget.Left;
				}
				else
				{
					_left = 0;
				}
				return _left;
			}
			set 
			{
				if (_left != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "Left", false))
							{
								_left = value;
								DestinationTarget.Left = value;
								DestinationTarget = _destinationTarget;
							}
							RaisePropertyChanged(() => this.Left);
						}
                    }
                }
			}
		}
        /// <summary>
        /// Gets or sets the bottom value for a bookmark.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsFitRSelected")]
		[DisplayName("Bottom")]
		[SortIndex(6)]
		public int? Bottom 
		{
			get 
			{
				if (_modelElement != null && DestinationTarget != null)
				{
					// Only FitR uses Bottom, which is why IsFitRSelected controls its visibility.
					_bottom = DestinationTarget.Bottom;
				}
				else
				{
					_bottom = 0;
				}
				return _bottom;
			}
			set 
			{
				if (_bottom != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "Bottom", false))
							{
								_bottom = value;
								DestinationTarget.Bottom = value;
								DestinationTarget = _destinationTarget;
							}
							RaisePropertyChanged(() => this.Bottom);
						}
                    }
                }
			}
		}
        /// <summary>
        /// Gets or sets the right value for a bookmark.
        /// </summary>
		[Category("Target")]
        [VisibleBy("IsFitRSelected")]
		[DisplayName("Right")]
		[SortIndex(7)]
		public int? Right 
		{
			get 
			{
				if (_modelElement != null && DestinationTarget != null)
				{
					// Like Bottom, shown only for FitR; when nothing is attached it reads 0.
					_right = DestinationTarget.Right;
				}
				else
				{
					_right = 0;
				}
				return _right;
			}
			set 
			{
				if (_right != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "Right", false))
							{
								_right = value;
								DestinationTarget.Right = value;
								DestinationTarget = _destinationTarget;
							}
							RaisePropertyChanged(() => this.Right);
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets or sets the zoom value for a bookmark.
        /// </summary>
        [Category("Target")]
		[ReadOnly(false)]
        [VisibleBy("IsXYZSelected")]
		[SortIndex(8)]
		public float? Zoom 
		{
			get 
			{
				if (_modelElement != null && DestinationTarget != null)
				{
					// Shown only for XYZ; when nothing is attached it reads 0.
					_zoom = DestinationTarget.Zoom;
				}
				else
				{
					_zoom = 0f;
				}
				return _zoom;
			}
			set 
			{
				if (_zoom != value)
				{
					if (DocumentFactory.GetDocument() != null)
					{
						if (_modelElement != null && DestinationTarget != null)
						{
							using (new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "Zoom", false))
							{
								_zoom = value;
								DestinationTarget.Zoom = value;
								DestinationTarget = _destinationTarget;
							}
							RaisePropertyChanged(() => this.Zoom);
						}
					}
				}
			}
		}
        /// <summary>
        /// Gets a boolean if the destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsDestinationSelected	
		{
			get
			{
				// Both selection flags are false while TargetLink is null, e.g. for a model whose
				// destination is neither kind.
				return TargetLink == Enums.Destination_LocalURL;
			}
		}
        /// <summary>
        /// Gets a boolean if the named destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsNamedDestinationSelected
		{
			get
			{
				return TargetLink == Enums.Target_NamedDestination;
			}
		}
        /// <summary>
        /// Gets a boolean if the FitH is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitHSelected
		{
			get
			{
				// FitH and FitBH both position by a top coordinate only, so they share one flag.
				return FitTypes == Validation.FitTypes.FITH || FitTypes == Validation.FitTypes.FITBH;
			}
		}
        /// <summary>
        /// Gets a boolean if the FitH for a named destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitHNamedSelected
		{
			get
			{
				// Same test as IsFitHSelected, applied to the read-only named destination's fit
				// type.
				return FitTypesNamedDes == Validation.FitTypes.FITH || FitTypesNamedDes == Validation.FitTypes.FITBH;
			}
		}
        /// <summary>
        /// Gets a boolean if the FitV is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitVSelected
		{
			get
			{
				// FitV and FitBV both position by a left coordinate only.
				return FitTypes == Validation.FitTypes.FITV || FitTypes == Validation.FitTypes.FITBV;
			}
		}

        /// <summary>
        /// Gets a boolean if the FitV for a named destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitVNamedSelected
		{
			get
			{
				return FitTypesNamedDes == Validation.FitTypes.FITV || FitTypesNamedDes == Validation.FitTypes.FITBV;
			}
		}
        /// <summary>
        /// Gets a boolean if the FitR is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitRSelected
		{
			get
			{
				// FitR is the only type that uses all four edges.
				return FitTypes == Validation.FitTypes.FITR;
			}
		}
        /// <summary>
        /// Gets a boolean if the FitR for a named destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsFitRNamedSelected
		{
			get
			{
				return FitTypesNamedDes == Validation.FitTypes.FITR;
			}
		}
        /// <summary>
        /// Gets a boolean if the XYZ is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsXYZSelected
		{
			get
			{
				// XYZ uses left, top and zoom.
				return FitTypes == Validation.FitTypes.XYZ;
			}
		}
        /// <summary>
        /// Gets a boolean if the XYZ for a named destination is seleted.
        /// </summary>
        [Browsable(false)]	
		public bool IsXYZNamedSelected
		{
			get
			{
				return FitTypesNamedDes == Validation.FitTypes.XYZ;
			}
		}
        /// <summary>
        /// Gets a boolean if a Top field is enable.
        /// </summary>
        [Browsable(false)]	
		public bool IsTop
		{
			get
			{
				// Top is editable for horizontal fits, FitR and XYZ; for example, FitV shows Left
				// but not Top.
				return IsFitHSelected || IsFitRSelected || IsXYZSelected;
			}
		}
        /// <summary>
        /// Gets a boolean if a Top for a named destination field is enable.
        /// </summary>
        [Browsable(false)]	
		public bool IsTopNamed
		{
			get
			{
				// Named-destination counterpart of IsTop, used for the read-only TopNamedDes
				// field.
				return IsFitHNamedSelected || IsFitRNamedSelected || IsXYZNamedSelected;
			}
		}
        /// <summary>
        /// Gets a boolean if a Left field is enable.
        /// </summary>
        [Browsable(false)]	
		public bool IsLeft 
		{
			get
			{
				// Left is editable for vertical fits, FitR and XYZ.
				return IsFitVSelected || IsFitRSelected || IsXYZSelected;
			}
		}
        /// <summary>
        /// Gets a boolean if a Left for a named destination field is enable.
        /// </summary>
        [Browsable(false)]	
		public bool IsLeftNamed 
		{
			get
			{
				// Named-destination counterpart of IsLeft, used for the read-only LeftNamedDes
				// field.
				return IsFitVNamedSelected || IsFitRNamedSelected || IsXYZNamedSelected;
			}
		}
        /// <summary>
        /// Reset fields to default values.
        /// </summary>
		private void ResetValues()
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ResetValues", "Begin");
			// Each assignment goes through its property setter, so with a local destination
			// attached the zeros are written into it and recorded for undo; with none attached
			// they are skipped. Coordinates must be zeroed before the targets are dropped, because
			// those setters need DestinationTarget.
			PageNo = 0;
			Top = 0;
			Left = 0;
			Bottom = 0;
			Right = 0;
			Zoom = 0f;
			// Clearing each target also sets the bookmark's destination to null.
			NamedDestinationTarget = null;
            DestinationTarget = null;
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"ResetValues", "Finish");
		}
        /// <summary>
        /// Gets the fit types for a named destination.
        /// </summary>
        [ReadOnly(true)]
        [VisibleBy("IsNamedDestinationSelected")]
		[Category("Target")]
		[DisplayName("Fit types")]
		[SortIndex(3)]
		public string FitTypesNamedDes
		{
			get 
			{
				// This and the following read-only properties mirror the named destination's
				// settings and fall back to empty or 0 when none is selected.
				string FitType = string.Empty;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					FitType = NamedDestinationTarget.FitType;
				}

				return FitType;
			}
		}
        /// <summary>
        /// Gets the page number for a named destination.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsNamedDestinationSelected")]
		[DisplayName("Page no")]
		[SortIndex(4)]
		public int PageNoNamedDes
		{
			get 
			{
				// Defaults to 0 when no named destination is selected.
				int PageNo = 0;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					PageNo = NamedDestinationTarget.Page;
				}

				return PageNo;
			}
		}
        /// <summary>
        /// Gets the top value for a named destination.
        /// </summary>
        [Category("Target")]
		[ReadOnly(true)]	
		[DisplayName("Top")]
        [VisibleBy("IsTopNamed")]
        [SortIndex(5)]
		public int? TopNamedDes
		{
			get
			{
				// Defaults to 0 rather than null with no named destination, though the destination
				// itself may report null.
				int? Top = 0;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					Top = NamedDestinationTarget.Top;
				}

				return Top;
			}
		}
        /// <summary>
        /// Gets the left value for a named destination.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]            
        [VisibleBy("IsLeftNamed")]
		[DisplayName("Left")]
		[SortIndex(6)]
		public int? LeftNamedDes
		{
			get
			{
				int? Left = 0;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					Left = NamedDestinationTarget.Left;
				}

				return Left;
			}
		}
        /// <summary>
        /// Gets the bottom value for a named destination.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsFitRNamedSelected")]
        [DisplayName("Bottom")]
		[SortIndex(7)]
		public int? BottomNamedDes
		{
			get
			{
				// Bottom and Right mirror a FitR named destination; both default to 0.
				int? Bottom = 0;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					Bottom = NamedDestinationTarget.Bottom;
				}

				return Bottom;
			}
		}
        /// <summary>
        /// Gets the right value for a named destination.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsFitRNamedSelected")]
        [DisplayName("Right")]
		[SortIndex(8)]
		public int? RightNamedDes
		{
			get
			{
				int? Right = 0;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					Right = NamedDestinationTarget.Right;
				}

				return Right;
			}
		}
        /// <summary>
        /// Gets the zoom value for a named destination.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsXYZNamedSelected")]
		[SortIndex(9)]
		[DisplayName("Zoom")]
		public float? ZoomNamedDes
		{
			get
			{
				// Defaults to 0 with no named destination; shown only when its fit type is XYZ.
				float? Zoom = 0f;
				if (_modelElement != null && NamedDestinationTarget != null)
				{
					Zoom = NamedDestinationTarget.Zoom;
				}

				return Zoom;
			}
		}
        /// <summary>
        /// Gets a list of children for a model element.
        /// </summary>
        [Browsable(false)]	
		public ObservableCollection<BookMarkElement> Children 
		{
			get
			{
				// Every read builds a new collection of new wrappers, so adding to or removing
				// from it leaves the model unchanged; InsertChildAt and RemoveChild change the
				// model and re-announce Children instead.
				ObservableCollection<BookMarkElement> Children = new ObservableCollection<BookMarkElement>();
				if (_modelElement != null)
				{
					foreach (IBookmark childModel in _modelElement)
					{
						// Each child goes through the model constructor, so its TargetLink
						// reflects its stored destination without recording undo.
						Children.Add(new BookMarkElement(childModel));	
					}
				}
				return Children;
			}
        }
        /// <summary>
        /// Gets an error message.
        /// </summary>
        [Browsable(false)]	
		public string ErrorMessage { get; private set; }
		#endregion		

		#region Methods
		/// <summary>
		/// Delete a model element.
		/// </summary>
		public void Delete()
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Delete", "Begin");
			// Removal happens only when the parent is a container; the document's BookMarks
			// collection is not touched here, unlike Remove.
			if (ModelParent != null && ModelParent is IModelElementContainer)
			{
				((IModelElementContainer)ModelParent).RemoveChildElement(ModelElement);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Delete", "Finish");
        }
        /// <summary>
        /// Appends a child model element.
        /// </summary>
        /// <param name="child"></param>
        public void AppendChildElement(IModelElement child)
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"AppendChildElement", "Begin");
			// Writes straight to the model without raising Children, so a bound tree shows the
			// child only after Children is read again.
			_modelElement.AppendChildElement(child);
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"AppendChildElement", "Finish");
        }
        /// <summary>
        /// Creates a bookmark if document is not null.
        /// </summary>
        /// <returns></returns>
		private static IBookmark Create()
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Create", "Begin");
			// With no document open the constructor receives null, and every setter that checks
			// the model then ignores edits.
			if (DocumentFactory.GetDocument() == null) 
			{ 
                ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
					"Create", "Finish");
                return null;
            }
            // The cast expects the document model's factory to return an IBookmark for
            // ElementType.Bookmark.
            IBookmark bookM = (IBookmark)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Bookmark, true);

            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Create", "Finish");

            return bookM;
		}	
		/// <summary>
		/// Insert a bookmark child at index position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="child"></param>
		public virtual void InsertChildAt(int index, BookMarkElement child)
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"InsertChildAt", "Begin");
			// The index is clamped to the range 0 to the child count; e.g. with 3 children, -2
			// becomes 0 and 7 becomes 3, which appends.
			index = index < 0 ? 0 : index;
			index = index > _modelElement.GetChildrenCount() ? _modelElement.GetChildrenCount() : index;
			_modelElement.InsertChildElementAt(index, child.ModelElement);
			RaisePropertyChanged(() => this.Children);
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"InsertChildAt", "Finish");
		}
        /// <summary>
        /// Removes a bookmark child.
        /// </summary>
        /// <param name="child"></param>
        public virtual void RemoveChild(BookMarkElement child)
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"RemoveChild", "Begin");
			// Removes the child from the model, then re-announces Children so a bound tree
			// rebuilds its wrappers.
			_modelElement.RemoveChildElement(child.ModelElement);
			RaisePropertyChanged(() => this.Children);
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"RemoveChild", "Finish");
		}
        /// <summary>
        /// Removes a bookmark from document.
        /// </summary>
		public void Remove()
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Remove", "Begin");
			if (DocumentFactory.GetDocument() != null)
			{
				PDFDocument document = DocumentFactory.GetDocument();
				// Only the top-level bookmark list and the document's BookMarks collection are
				// changed, both for the same bookmark.
				document.ModelDocument.GetBookmarks().RemoveChildElement(this._modelElement);
				document.BookMarks.Remove(this);	
			}
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"Remove", "Finish");
		}
        /// <summary>
        /// Inserts a bookmark at index position.
        /// </summary>
        /// <param name="index"></param>
		public void InsertAt(int index)
		{
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"InsertAt", "Begin");
			if (DocumentFactory.GetDocument() != null)
			{
				PDFDocument document = DocumentFactory.GetDocument();
				// The same index is used for the model list and the BookMarks collection, so the
				// two must share one order; unlike InsertChildAt, the index is not clamped.
				document.ModelDocument.GetBookmarks().InsertChildElementAt(index, this._modelElement);
				document.BookMarks.Insert(index, this);
			}
            ActionLogger.GetInstance.Log("Infrastructure", "BookMarkElement",
				"InsertAt", "Finish");
		}
		#endregion
	}
}
