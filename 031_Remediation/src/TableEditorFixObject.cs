/*
 * Shows a table editor for the table that contains the first flagged element. The constructor runs
 * InitializeFixObjectGUI, which calls GetParentTable and stores the table tag it finds, or null,
 * as the default value of a GUI_ELEMENT_TABLE_EDITOR element. Fix changes nothing and always
 * returns true, so any edits come from whatever handles that element.
 */
using CyviDor.Model;
using System.Linq;
using Validation;

namespace Remediation
{
    public class TableEditorFixObject : FixObjImpl
    {
        private ITag _table;

        public TableEditorFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "TableEditorFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "TableEditorFixObject", "Finish");
        }

        protected ITag GetParentTable()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "GetParentTable", "Begin");

            // GetElementsWithIssues must return a non-empty list, and every parent up to a Table
            // or Tags element must exist. Otherwise the loop below throws a
            // NullReferenceException, and because the constructor calls this method, construction
            // fails too.
            var element = ValidationResu.GetElementsWithIssues().FirstOrDefault();

            // find TABLE tag
            while (element.GetElementType() != ElementType.Table &&
                element.GetElementType() != ElementType.Tags)
                element = element.GetParent();

            // The walk stops at a Table or at a Tags element. A cell inside a table climbs to the
            // Table and returns it, while an element outside any table reaches Tags and yields
            // null.
            if (element.GetElementType() != ElementType.Tags)
            {
                var ret = element as ITag;
                LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "GetParentTable", "Finish");
                return ret;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "GetParentTable", "Finish");
            return null;
        }

        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement fObj2 = new FixObjectGUIElement();
            fObj2.Label = Properties.Resources.TAG_TYPE;
            fObj2.GUIType = GUIElementType.GUI_ELEMENT_TABLE_EDITOR;
            // The located table reaches the editor through DefaultValue; null here means no
            // enclosing table was found.
            fObj2.DefaultValue = GetParentTable();
            _fixObjectGuiElements.Add(fObj2);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.SHOW_TABLE_EDITOR;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "GetDescription", "Finish");
            return ret;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "Fix", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableEditorFixObject", "Fix", "Finish");

            return true;
        }
    }
}
