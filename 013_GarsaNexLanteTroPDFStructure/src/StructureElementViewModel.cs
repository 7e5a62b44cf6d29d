using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.UI;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Structure
{
	public class StructureElementViewModel : StructureElementAbstractViewModel, ITagViewModel
	{
		#region Field

		RoleMappedElement _modelElement;
		#endregion End Field

        #region Properties

		/// <summary>
		/// Use to create a structure element that does not exist within PDF
		/// e.g.  table cells, some table row groups 
		/// (need to test for tables missing header/footer row groups).
		/// </summary>
		/// <param name="modelElement"></param>
		/// <param name="parent"></param>
		public StructureElementViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(modelElement, parent) 
		{ 
			StructureElement = modelElement as RoleMappedElement;
			// Throws if modelElement is not a RoleMappedElement, since the setter ignores other
			// types and leaves _modelElement null.
			_modelElement.ViewModel = this;
		}

		#region IStructureViewModel Members
		/// <summary>
		/// Used as this StructureElement's name.
		/// </summary>
		public override string Caption
		{
			get { return Type; }
			set 
			{
				// Renames the underlying tag type; the Type setter ignores the value when no
				// element is set.
				Type = value;
				this.RaisePropertyChanged(() => this.Caption);
			}
		}

		/// <summary>
		/// Used as this StructureElement's tool tip.
		/// </summary>
		public override string ToolTip
		{
			get { return Type; }
		}

		/// <summary>
		/// Used as the image to display in the logical structure tree.
		/// </summary>
		public override ImageSource Image
		{
			get
			{
				if (_image == null)
				{
					_image = new Dictionary<string, BitmapImage>();
				}
				//show heading image in logical structure tree for headings (need to map the type afterwards though).
				string Path = "";
				// A heading tag takes the heading icon whatever its role mapping; only
				// non-headings use the mapped standard type.
				if (this._modelElement.ModelElement is ITag && this._modelElement.ModelElement.GetModel().IsHeadingTag((this._modelElement.ModelElement as ITag).GetTagTypeName()))
				{
					Path = "../Images/GenHeading.png";													
				}
				else
				{
					switch (this._modelElement.RoleMappedToType)
					{
						case "TH":
							Path = "../Images/TH16x16.png";						
							break;
						case "TD":
							Path = "../Images/TD16x16.png";
							break;
						case "TR":
							Path = "../Images/TR16x16.png";
							break;
						case "Table":
							Path = "../Images/Table16x16.png";
							break;
						case "Link":
							Path = "../Images/link.png";
							break;
						default:
							Path = "../Images/Tag.png";
							break;
					}
				}

				if (!_image.Keys.Contains(Path))
				{
					_image[Path] = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(Path, System.UriKind.RelativeOrAbsolute));
				}
				return _image[Path];
			}
		}

		/// <summary>
		/// This StructureElement's encapsulated non-view model StructureElement.
		/// </summary>
		public override IStructureElement StructureElement
		{
			get
			{
				return _modelElement;
			}
			set
			{
				if (_modelElement != value && value is RoleMappedElement)
				{
					RoleMappedElement elem = value as RoleMappedElement;
					_modelElement = elem;

                    this.RaisePropertyChanged(() => this.StructureElement);
				}
			}
		}

		#endregion End IStructureViewModel Mebers
        /// <summary>
        /// The encapsulated StructureElement's Type (tag type).
        /// </summary>
        public string Type
		{
			// Unlike the setter, the getter does not check for null and throws when no element is
			// set.
			get { return _modelElement.Type; }
			set
			{
				if (_modelElement != null)
				{
					_modelElement.Type = value;

                    this.RaisePropertyChanged(() => this.Type);
				}
			}
		}

		public string Title
		{
			get { return _modelElement.Title; }
			set
			{
				if (_modelElement != null)//don;t want to throw an exception; just ignore the parameter
				{
                    if (_modelElement.Title != value)
                    {
                        _modelElement.Title = value;
                        this.RaisePropertyChanged(() => this.Title);
                    }
				}
			}
		}

		public string AltText
		{
			get { return _modelElement.AltText; }
			set
			{
				if (_modelElement != null)
				{
                    if (_modelElement.AltText != value)
                    {
                        _modelElement.AltText = value;
                        this.RaisePropertyChanged(() => this.AltText);
                    }
				}
			}
		}

		
		public string ActualText
		{
			get { return _modelElement.ActualText; }
			set
			{
				if (_modelElement != null)
				{
					if (_modelElement.ActualText != value)
                    {
                        _modelElement.ActualText = value;
                        this.RaisePropertyChanged(() => this.ActualText);
                    }
				}
			}
		}

		public string ExpansionText
		{
			get { return _modelElement.ExpansionText; }
			set
			{
				if (_modelElement != null)
				{
                    if (_modelElement.ExpansionText != value)
                    {
                        _modelElement.ExpansionText = value;
                        this.RaisePropertyChanged(() => this.ExpansionText);
                    }
				}
			}
		}

		public string Language
		{
			get { return _modelElement.Language; }
			set
			{
				if (_modelElement != null)
				{
                    if (_modelElement.Language != value)
                    {
                        _modelElement.Language = value;
                        this.RaisePropertyChanged(() => this.Language);
                    }
				}
			}
		}

		public string RoleMappedToType
		{
			get { return _modelElement.RoleMappedToType; }
		}

		#region helpers

		#region logical text

		public override string LogicalText
		{
			get 
			{ 
				string text = null;

				if (this._modelElement != null)
				{
					// Precedence is alt text, then actual text, then expansion text; a flag that
					// is set but has a null value gives "" rather than null.
					if (this._modelElement.HasAltText)
					{
						text = _modelElement.AltText ?? string.Empty;
					}
					else if (this._modelElement.HasActualText)
					{
						text = _modelElement.ActualText ?? string.Empty;
					}
					else if (this._modelElement.HasExpansionText)
					{
						text = _modelElement.ExpansionText ?? string.Empty;
					}
				}
				return text; 
			}
		}

		public override bool HasLogicalText
		{
			get
			{
				bool result = false;
				if (this._modelElement != null)
				{
					// Non-short-circuit | evaluates all three flags; the result matches a
					// short-circuit check, since these are plain property reads.
					result = this._modelElement.HasAltText | this._modelElement.HasActualText | this._modelElement.HasExpansionText;
				}
				return result;
			}
		}

		#endregion logical text

		#region table edit

		public static DelegateCommand ShowTableEditiorCommand { get; private set; }

		private static void ShowTableEditior()
		{
			if (DocumentFactory.TheEventAggregator != null)
			{
				DocumentFactory.ShowTableTools = true;
				DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish("TableToolsRegion");
				TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.RaiseSelectedItemsChanged();
			}			
		}

		/// <summary>
		/// Allowed when the selection is empty or when every selected item is a table or sits
		/// inside one and the same table; any other tag type disables editing.
		/// </summary>
		private static bool CanShowTableEditior()
		{
			bool allOK = true;
			//the post processing table has been removed; in favor simply disabling the buttons once a user selects anything other than a table or items within the table

			//model:::
			List<IStructureViewModel> elements = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();

			IStructureViewModel firstParent = null;    //to compare selected items represented by their first encountered TABLE tags
			IStructureViewModel tableParent = null;

			if (elements != null && elements.Count > 0)
			{
				foreach (IStructureViewModel element in elements)
				{
					ElementType etype = element.StructureElement.ModelElement.GetElementType();
					switch (etype)
					{
						case ElementType.Table:
							tableParent = element;
							break;
						case ElementType.TableBody:
						case ElementType.TableCell:
						case ElementType.TableHead:
						case ElementType.THCell:
						case ElementType.TableRow:
						case ElementType.TDCell:
							// May be null for a table part with no enclosing Table; that item then
							// takes no part in the same-table comparison.
							tableParent = CheckParentIsTable(element);
							break;
						default:
							allOK = false;
							break;
					}

					//if one of the selected items are valid tags continue evaluating this bool
					if (allOK && tableParent != null)
					{
						if (firstParent == null) { firstParent = tableParent; }

						// Example: cells from two different tables give different parents, so
						// editing is refused.
						allOK = firstParent == tableParent;
					}

					//multiple selections need to be in the same table for explicit edit commands
					if(!allOK)
					{
						break;
					}
				}
			}
			return allOK;
		}

		/// <summary>
		/// Recursively iterate through an element and
		/// see if its a table's child.
		/// </summary>
		/// <param name="element"></param>
		/// <returns>The enclosing table, or null if the element is not within a table.</returns>
		private static IStructureViewModel CheckParentIsTable(IStructureViewModel element)
		{
			IStructureViewModel result = null;
			if (element.Parent != null)
			{
				// Returns the nearest Table ancestor, so for nested tables the innermost one is
				// used.
				if (element.Parent.StructureElement.ModelElement.GetElementType() == ElementType.Table)
				{
					return result = element.Parent;
				}
				else
				{
					result = CheckParentIsTable(element.Parent);
				}
			}
			return result;
		}
		#endregion table edit

		#endregion helpers
		#endregion

		#region tagviewmodel properties

		public override bool IsSelected
		{
			get
			{
				return base.IsSelected;
			}
			set
			{
				//This app doesn't restrict selection like old RMP 4/25/2018. Except once table filtering created a table.
				base.IsSelected = value;
			}
		}

		#endregion end tagviewmodel properties
	}
}
