/*
 * Wraps document-model elements as a tree of structure elements whose properties carry attributes
 * for a property grid. The static CreateStructureElement factory picks the concrete wrapper for
 * each model element. Children calls that factory for every child of the wrapped container, so the
 * tree is built one level per read. Type names come from the standard lists of TextElement and
 * RoleMappedElement. They also come from the role maps of the document returned by
 * DocumentFactory.GetDocument, which is shared state read on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.ComponentModel;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
	/// <summary>
	/// Represents a structure element, which may have children
	/// </summary>
	public abstract class StructureElement : PDFElement, IStructureElement
	{
		/// <summary>
		/// Holds the model element cast to a container; it is null when the model element is not
		/// one.
		/// </summary>
		private IModelElementContainer _modelElement;


		/// <summary>
		/// The model element goes to the base class, while the parent given here is stored on the
		/// element.
		/// </summary>
		public StructureElement(IModelElement modelElement, PDFElement parent)
			: base(modelElement)
		{
			_modelElement = modelElement as IModelElementContainer;
			this.Parent = parent;
		}

		[Browsable(false)]
		public IStructureElement StructureParent
		{
			get
			{
				return Parent as IStructureElement;
			}
			set
			{
				// Values that are not a PDFElement, null included, are ignored, so this setter
				// cannot clear the parent.
				if (_parent != value && value is PDFElement)
				{
					_parent = value as PDFElement;
					RaisePropertyChanged(() => StructureParent);
				}
			}
		}

		[Browsable(false)]
		public virtual ObservableCollection<IStructureElement> Children
		{
			get
			{
				// A new collection with new wrappers is built on every read, so two reads return
				// different instances. Null entries and entries the factory cannot classify are
				// left out.
				ObservableCollection<IStructureElement> items = new ObservableCollection<IStructureElement>();
				if (ModelElement != null)
				{
					IModelElementContainer container = ModelElement as IModelElementContainer;
					if (container != null && container.HasChildren())
					{
						foreach (IModelElement entry in container)
						{
							if (entry != null)
							{
								IStructureElement element = StructureElement.CreateStructureElement(entry, this);
								if (element != null)
								{
									items.Add(element);
								}
							}
						}
					}
				}
				return items;
			}
			set
			{
			}
		}

		[Browsable(false)]
		public IList<String> Types
		{
			get
			{
				// "Text" is taken out of the standard names. Role-map sources whose target is not
				// blank are added, and the list is sorted alphabetically with duplicates kept.
				List<String> types = new List<string>(GetStandardTypeNames());
				types.Remove("Text");
				if (DocumentFactory.GetDocument() != null)
				{
					types.AddRange(
						DocumentFactory.GetDocument()
						.RoleMaps.Where(r => !string.IsNullOrWhiteSpace(r.To))
						.Select(r => r.From)
						.ToList()
						);
				}
			
				return types.OrderBy(l => l).ToList<string>();
			}
		}

		[System.ComponentModel.DataAnnotations.Editable(false)]
		[ReadOnly(true)]
		[Category("")]
		public virtual string Type
		{
			get
			{
				// Empty string when there is no model element.
				String type = string.Empty;
				if (ModelElement != null)
				{
					type = ModelElement.GetModelElementTypeName();
				}
				return type;
			}
			set
			{
				if (Type != value && ModelElement != null)
				{
					RaisePropertyChanged(() => Type);
				}
			}
		}

		/// <summary>
		/// The Factory method to create a structure element.
		/// </summary>
		/// <param name="item">The IModelElement from which this element is to be created</param>
		/// <param name="parent">The parent element of the element to be created</param>
		/// <returns>The IStructureElement created</returns>
		public static IStructureElement CreateStructureElement(IModelElement item, IStructureElement parent)
		{
			IStructureElement element = null;
			// The checks run in order: text elements first, then basic elements, then tags, which
			// split into grouping and role-mapped elements. A model element matching none of them
			// yields null.
			if (TextElement.IsModelElementTextElement(item.GetModelElementTypeName()))
			{
				element = new TextElement(item, parent as PDFElement);
			}
			else if (BasicElement.IsBasicElement(item))
			{
				element = BasicElement.CreateBasicElement(item, parent as PDFElement);
			}
			else if (item is ITag)
			{
					if (GroupingElement.IsXelementGroupingElement(((ITag)item).GetTagTypeName()))
					{
						element = new GroupingElement(item, parent);
					}
					else
					{
						element = RoleMappedElement.CreateRoleMappedElement(item, parent);
					}
			}
			return element;


		}

		protected internal static IList<String> GetStandardTypeNames()
		{
			IList<String> typeNames = new List<String>();
			// Text element names come first, then role-mapped names; the list is rebuilt on each
			// call.
			TextElement.GetStandardTypeNames().ToList().ForEach(name => typeNames.Add(name));
			RoleMappedElement.GetStandardTypeNames().ToList().ForEach(name => typeNames.Add(name));
			return typeNames;
		}
		/// <summary>
		/// Converts an element type name to it's standardized PDF format if one has been defined.
		/// </summary>
		public static string GetStandardName(string name)
		{
			string stdName = null;
			// A standard name is returned unchanged. Any other name is looked up in the document's
			// role-mapped types, and null comes back when there is no document or no mapping.
			if (GetStandardTypeNames().Contains(name))
			{
				stdName = name;
			}
			else
			{
				PDFDocument document = DocumentFactory.GetDocument();
				if (document != null && document.RoleMapedTypes.Keys.Contains(name))
				{
					stdName = document.RoleMapedTypes[name];
				}
			}
			return stdName;
		}
	}
}
