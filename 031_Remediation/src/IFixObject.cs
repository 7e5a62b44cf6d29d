using System.Collections;
using System.Collections.Generic;

namespace Remediation
{
    /// <summary>
    /// A fix offered for a validation result: it describes itself, lists its inputs, takes the
    /// values the user gives and applies the change.
    /// </summary>
    public interface IFixObject
    {
        bool Fix();
        string GetDescription();
        string GetPassedDescription();
        ActionAfterFix GetActionAfterFix();
        List<IFixObject> GetNestedFixObjects();
        List<FixObjectGUIElement> GetFixObjectGuiElements();
        void SetFixParameters(string label, object value);
        Hashtable GetFixParameters();
        bool HasDefaultValue();
    }
}
