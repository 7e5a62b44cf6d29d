/*
 * A tree view model for one leaf element of the PDF structure tree. It wraps a BasicElement model
 * and links the model back to itself on construction. Its caption and tooltip come from the
 * element's Type, and it has no children, so removing a child always fails. It adjusts the base
 * drag-drop and context-menu behaviour for a leaf.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PropertyTools;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System;
using System.Windows.Media.Imaging;
using LoggerLibrary;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
	public class BasicElementViewModel : StructureElementAbstractViewModel
	{
		/// <summary>
		/// Backing model, set only through the StructureElement setter, which accepts only
		/// BasicElement values.
		/// </summary>
		private BasicElement _element;

		public override string ToString()
		{
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "ToString", "Begin");
			var result = string.Format("{0} basic element", string.IsNullOrEmpty(Caption) ? string.Empty : Caption);
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "ToString", "Finish");
			return result;
		}

		/// <summary>
		/// The model's ViewModel field is set to this instance, so the model can reach the node
		/// that displays it.
		/// </summary>
		public BasicElementViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(modelElement, parent)
		{
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "BasicElementViewModel", "Begin");
			StructureElement = modelElement as BasicElement;
			(StructureElement as BasicElement).ViewModel = this;
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "BasicElementViewModel", "Finish");
		}

		/// <summary>
		/// A basic element is a leaf: the getter returns null and the setter discards any value.
		/// </summary>
		public override System.Collections.ObjectModel.ObservableCollection<IStructureViewModel> Children
		{
			get { return null; }
			set
			{
			}
		}

		/// <summary>
		/// Caption is derived from the element's Type and is read-only; assigning it throws.
		/// </summary>
		public override string Caption
		{
			get
			{
				return _element.Type.ToString();
			}
			set
			{
				throw new InvalidOperationException();
			}
		}

		public override string ToolTip
		{
			get
			{
				return _element.Type.ToString();
			}
		}

		/// <summary>
		/// _image is a per-path bitmap cache from the base class, so the tag icon is created once
		/// and then reused.
		/// </summary>
		public override ImageSource Image
		{
			get
			{
				if (_image == null)
				{
					_image = new Dictionary<string, BitmapImage>();
				}
				var path = "../Images/Tag.png";
				if (_image.Keys.Contains(path) == false)
				{
					_image[path] = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
				}
				return _image[path];
			}
		}

		public override IStructureElement StructureElement
		{
			get
			{
				return _element;
			}
			set
			{
				// Assigning the same instance, or a non-BasicElement, changes nothing and raises
				// no notification.
				if (_element != value && value is BasicElement)
				{
					_element = value as BasicElement;
					RaisePropertyChanged(() => StructureElement);
				}
			}
		}

		public override void Drop(object node, DropPosition mode, bool copy)
		{
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "Drop", "Begin");
			// An Undefined drop position is treated as Inside before the base class handles the
			// drop.
			mode = mode == DropPosition.Undefined ? DropPosition.Inside : mode;
			base.Drop(node, mode, copy);
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "Drop", "Finish");
		}

		public override bool RemoveChild(IStructureViewModel structureElementViewModel)
		{
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "RemoveChild", "Begin");
			ActionLogger.GetInstance.Log("Structure", "BasicElementViewModel", "RemoveChild", "Finish");
			// There are no children, so nothing can be removed.
			return false;
		}

		/// <summary>
		/// The menu is built from the base list on first access and cached in _operations. Paste
		/// loses its submenu and becomes paste-as-sibling bound to Ctrl+V. The first TagSimilar,
		/// Merge, Copy and Cleanup entries are removed.
		/// </summary>
		public override List<Operation> MenuOptions
		{
			get
			{
				if (_operations == null)
				{
					_operations = base.MenuOptions;
					var po = _operations.Where(oo => oo.Text == "Paste").FirstOrDefault();
					if (po != null)
					{
						po.Children.Clear();
						po.Command = PasteAsSiblingCommand;
						po.Key = Key.V;
						po.Modifiers = ModifierKeys.Control;
						po.AccessKey = "V";
						po.Shortcut = "(Ctrl+V)";
					}
					po = _operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
					if (po != null) { _operations.Remove(po); }
					po = _operations.Where(oo => oo.Text == "Merge").FirstOrDefault();
					if (po != null) { _operations.Remove(po); }
					po = _operations.Where(oo => oo.Text == "Copy").FirstOrDefault();
					if (po != null) { _operations.Remove(po); }
					po = _operations.Where(oo => oo.Text == SataLiteResources.Operations.Cleanup).FirstOrDefault();
					if (po != null) { po.Children.Clear(); _operations.Remove(po); }
				}
				return _operations;
			}
		}
	}
}
