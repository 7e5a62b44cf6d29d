/*
 * Plain data record describing one input control of a fix: its label, control kind, default and
 * limit values, and whether it is read-only.
 */
namespace Remediation
{
    public class FixObjectGUIElement
    {
        public string Label { get; set; }
        public GUIElementType GUIType { get; set; }
        public DropDownType GuiDropDownType { get; set; }
        public object DefaultValue { get; set; }
        public bool IsReadOnly { get; set; }
        public object MaxValue { get; set; }
        public object MinValue { get; set; }
    }
}
