/*
 * Exposes a widget annotation's field and tooltip attributes, read from and written to the
 * extended-attributes object of the underlying annotation. Each setter writes through only when
 * the value changes and that object exists, then raises a change notification. When the model
 * element is not an IAnnotation, every getter returns an empty string or false.
 */
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using SataLiteResources = GarsaNex.LanteTro.PDF.SataLiteResources.Messages;
using PropertyTools.DataAnnotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
	public class WidgetAnnotationElement : AnnotationElement
	{
		/// <summary>
		/// Taken from the annotation's extended attributes; a non-null attributes object of another
		/// type makes the cast throw.
		/// </summary>
		protected IWidgetAnnotationExtendedAttributes _modelElement;
		#region Constructors
		public WidgetAnnotationElement(IModelElement modelElement, PDFElement parent)
			: base(modelElement, parent)
		{
			if (modelElement is IAnnotation)
			{
				_modelElement = (IWidgetAnnotationExtendedAttributes)((IAnnotation)modelElement).GetExtendedAttributes();
			}
		}
		#endregion

		[Browsable(false)]
		public string ParentAttribute
		{
			get
			{
				string result = string.Empty;
				if(_modelElement !=  null)
				{
					result = _modelElement.GetWidgetAnnotationParentIdentifier();
				}
				return result;
			}
			set
			{
				if (ParentAttribute != value && _modelElement != null)
				{
					_modelElement.SetWidgetAnnotationParentIdentifier(value);
					RaisePropertyChanged(() => ParentAttribute);
				}
			}
		}

		[ReadOnly(true)]
		public string Tooltip
		{
			get
			{
				string result = string.Empty;
				if (_modelElement != null)
				{
					result = _modelElement.GetTooltip();
				}
				return result;
			}
			set
			{
				// The tooltip is only written while a document is loaded.
				if (Tooltip != value && DocumentFactory.GetDocument() != null && _modelElement != null)
				{
					_modelElement.SetTooltip(value);
					// A non-blank tooltip assigns HasTooltip, whose setter stores nothing, and
					// raises its change so bindings re-read the model's HasTooltip. Clearing the
					// tooltip raises no HasTooltip change.
					if (!string.IsNullOrWhiteSpace(value))
					{
						HasTooltip = true;
						RaisePropertyChanged(() => HasTooltip);
					}
					RaisePropertyChanged(() => Tooltip);
				}
			}
		}
		public bool HasTooltip
		{
			get{
				bool result = false;
				if (_modelElement != null)
				{
					result = _modelElement.HasTooltip();
				}

				return result;
			}
			set
			{

			}
		}

		[ReadOnly(true)]
		public string FieldType
		{
			get
			{
				string result = string.Empty;
				if (_modelElement != null)
				{
					result = _modelElement.GetFieldType();
				}
				return result;
			}
			set
			{
				if (FieldType != value && _modelElement != null)
				{
					_modelElement.SetFieldType(value);
					RaisePropertyChanged(() => FieldType);
				}
			}
		}

		[Category("")]
		[Required(AllowEmptyStrings = false)]
		[ReadOnly(true)]
		public string FieldName
		{
			get
			{
				string result = string.Empty;
				if (_modelElement != null)
				{
					result = _modelElement.GetFieldName();
				}

				return result;
			}
			set
			{
				// A blank name never reaches the model; instead ErrorMessage is set from the
				// resource message and its change is raised.
				if (!string.IsNullOrWhiteSpace(value))
				{
					if (FieldName != value && _modelElement != null)
					{
						_modelElement.SetFieldName(value);
						RaisePropertyChanged(() => FieldName);
					}
				}
				else
				{
					ErrorMessage = SataLiteResources.WidgetFieldNameEmpty;
					RaisePropertyChanged(() => ErrorMessage);
				}
			}
		}

		[Category("")]
		public bool HasFieldName
		{
			get
			{
				bool result = false;
				if (_modelElement != null)
				{
					result = _modelElement.HasFieldName();
				}
				return result;
			}
			set
			{

			}
		}

	}
}
