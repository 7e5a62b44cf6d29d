using System.Collections.ObjectModel;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Structure
{
	/// <summary>
	/// Wraps a BasicElement and links back to it through the element's ViewModel; the node is
	/// always a leaf shown with the generic tag icon.
	/// </summary>
	public class BasicElementViewModel : StructureElementAbstractViewModel
	{
		#region fields

		private BasicElement _element;

		#endregion

		#region Properties

		public override string ToString()
		{
			return string.Format("{0} basic element", string.IsNullOrEmpty(Caption) ? string.Empty : Caption);
		}

		#endregion

		/// <summary>
		/// Use to create basic structure element.
		/// </summary>
		/// <param name="modelElement"></param>
		/// <param name="parent"></param>
		public BasicElementViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(modelElement, parent)
		{
			// The base constructor has already set StructureElement, so this repeats that
			// assignment; the cast below throws if modelElement is not a BasicElement.
			StructureElement = modelElement as BasicElement;
			((BasicElement)StructureElement).ViewModel = this;
		}

		#region IStructureViewModel Members

		/// <summary>
		/// Basic elements do not have children.
		/// </summary>
		public override ObservableCollection<IStructureViewModel> Children
		{
			get
			{
				// Null rather than an empty collection: HasChildren, ToString and GetPageElements
				// all test for null before counting.
				return null;
			}
			set 
			{ 
			}
		}

		/// <summary>
		/// Not setable.  The caption is always the underlying strucure element type.
		/// </summary>
		public override string Caption
		{
			// Throws if no BasicElement was ever assigned, because the StructureElement setter
			// ignores any other type.
			get  { return _element.Type.ToString(); }
			set { }
		}

		/// <summary>
		/// Not setable.  The tool tip is always the underlying strucure element type.
		/// </summary>
		public override string ToolTip
		{
			get { return _element.Type.ToString(); }
		}

		public override System.Windows.Media.ImageSource Image
		{
			get
			{
				// The icon cache is a static shared with every tree node, so each path's bitmap is
				// created at most once.
				if (_image == null)
				{
					_image = new System.Collections.Generic.Dictionary<string, System.Windows.Media.Imaging.BitmapImage>();
				}
				string Path = "../Images/Tag.png";
				if (!_image.Keys.Contains(Path))
				{
					_image[Path] = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(Path, System.UriKind.RelativeOrAbsolute));
				}
				return _image[Path];

			}
		}

		/// <summary>
		/// Returns the encapsulated structure element.
		/// </summary>
		public override IStructureElement StructureElement
		{
			get
			{
				return _element;
			}
			set
			{
				// Only BasicElement values are accepted; any other type leaves the current element
				// in place and raises no notification.
				if (_element != value && value is BasicElement)
				{
					_element = value as BasicElement;
                    this.RaisePropertyChanged(() => this.StructureElement);
				}
			}
		}

		#endregion End IStructureViewModel Mebers
	}
}
