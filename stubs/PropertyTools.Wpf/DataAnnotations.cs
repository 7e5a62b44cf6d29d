// Replaces the PropertyTools.DataAnnotations attributes that the view models put on their properties.
// PropertyControl (Controls.cs) reads them when it builds its editors.
using System;

namespace PropertyTools.DataAnnotations
{
    public enum HeaderPlacement
    {
        Left,
        Above,
        Collapsed,
        Combined
    }

    /// <summary>Order of the property in the editor (lower first).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SortIndexAttribute : Attribute
    {
        public SortIndexAttribute(int index) { SortIndex = index; }
        public int SortIndex { get; }
    }

    /// <summary>The editor row is visible only while the named bool property is true.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VisibleByAttribute : Attribute
    {
        public VisibleByAttribute(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    /// <summary>The editor is enabled only while the named bool property is true.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EnableByAttribute : Attribute
    {
        public EnableByAttribute(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    /// <summary>The editor is a list whose choices come from the named property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ItemsSourcePropertyAttribute : Attribute
    {
        public ItemsSourcePropertyAttribute(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    /// <summary>Height of the editor (a multi-line text box when above one line).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HeightAttribute : Attribute
    {
        public HeightAttribute(double height, double minimumHeight = double.NaN, double maximumHeight = double.NaN)
        {
            Height = height;
            MinimumHeight = minimumHeight;
            MaximumHeight = maximumHeight;
        }

        public double Height { get; }
        public double MinimumHeight { get; }
        public double MaximumHeight { get; }
    }

    /// <summary>Where the label of the property stands relative to its editor.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HeaderPlacementAttribute : Attribute
    {
        public HeaderPlacementAttribute(HeaderPlacement headerPlacement) { HeaderPlacement = headerPlacement; }
        public HeaderPlacement HeaderPlacement { get; }
    }
}
