// Replaces the Flobbster.Windows.Forms property bag (written from its callers in 007): a bag of
// PropertySpec entries that a WinForms PropertyGrid shows as properties, whose values are read and
// written through the bag's GetValue and SetValue events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Flobbster.Windows.Forms
{
	/// <summary>One property of a bag: its shown name, type, category and description.</summary>
	public class PropertySpec
	{
		public PropertySpec(string name, Type type, string category, string description)
		{
			Name = name;
			// The assembly-qualified name lets Type.GetType in PropertyType resolve the type again
			// even when it lives outside this assembly; a null type throws here.
			TypeName = type.AssemblyQualifiedName;
			Category = category;
			Description = description;
		}

		public string Name { get; set; }
		public string TypeName { get; set; }
		public string Category { get; set; }
		public string Description { get; set; }
	}

	/// <summary>The property being read or written, and its value.</summary>
	public class PropertySpecEventArgs : EventArgs
	{
		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			Property = property;
			Value = val;
		}

		public PropertySpec Property { get; private set; }
		/// <summary>
		/// Starts as the value being written, or as null for a read; a GetValue handler fills it
		/// in.
		/// </summary>
		public object Value { get; set; }
	}

	/// <summary>Shows its specs to a PropertyGrid (through ICustomTypeDescriptor) and asks its
	/// handlers for their values.</summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		public PropertyBag()
		{
			Properties = new List<PropertySpec>();
		}

		/// <summary>
		/// Specs may be added or removed at any time; descriptors are rebuilt from this list on
		/// each GetProperties call, so changes appear when the grid next asks.
		/// </summary>
		public List<PropertySpec> Properties { get; private set; }

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		/// <summary>
		/// With no handler attached nothing is raised, so reads return null and writes are dropped.
		/// </summary>
		protected virtual void OnGetValue(PropertySpecEventArgs e) { GetValue?.Invoke(this, e); }
		protected virtual void OnSetValue(PropertySpecEventArgs e) { SetValue?.Invoke(this, e); }

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private readonly PropertyBag _bag;
			private readonly PropertySpec _item;

			public PropertySpecDescriptor(PropertySpec item, PropertyBag bag)
				: base(item.Name, new Attribute[] { new CategoryAttribute(item.Category), new DescriptionAttribute(item.Description) })
			{
				_bag = bag;
				_item = item;
			}

			public override Type ComponentType { get { return typeof(PropertyBag); } }
			/// <summary>
			/// Every property is editable; the grid sends each edit to SetValue.
			/// </summary>
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return Type.GetType(_item.TypeName); } }
			/// <summary>
			/// No reset, and values never count as changed from a default, so the grid offers no
			/// Reset and never shows values in bold.
			/// </summary>
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			/// <summary>
			/// The component argument is ignored: each read raises the bag's GetValue event with a
			/// null value and returns whatever the handlers left in e.Value.
			/// </summary>
			public override object GetValue(object component)
			{
				var e = new PropertySpecEventArgs(_item, null);
				_bag.OnGetValue(e);
				return e.Value;
			}

			public override void SetValue(object component, object value)
			{
				// If no handler stores the value, the next read gets the handler's old value, not
				// this one.
				_bag.OnSetValue(new PropertySpecEventArgs(_item, value));
			}
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			// One descriptor per spec, in list order; the attribute filter is ignored.
			return new PropertyDescriptorCollection(Properties.Select(p => (PropertyDescriptor)new PropertySpecDescriptor(p, this)).ToArray());
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]); }
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		/// <summary>
		/// Reports the bag as the owner of every property, so the descriptors' component is always
		/// this bag.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
