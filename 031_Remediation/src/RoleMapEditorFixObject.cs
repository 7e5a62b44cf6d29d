/*
 * Offers a role map editor to the user instead of changing the document itself. The constructor
 * adds one GUI element of type GUI_ELEMENT_ROLEMAP_EDITOR, labelled with TAG_TYPE and without a
 * default value. Fix makes no call to the remediation services and always returns true. Any role
 * map changes therefore come from whatever handles that editor element, not from this class.
 */
using Validation;

namespace Remediation
{
     class RoleMapEditorFixObject : FixObjImpl
    {
         public RoleMapEditorFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "RoleMapEditorFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
             InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "RoleMapEditorFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
         {
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "InitializeFixObjectGUI", "Begin");

             FixObjectGUIElement fObj2 = new FixObjectGUIElement();
             fObj2.Label = Properties.Resources.TAG_TYPE;
             fObj2.GUIType = GUIElementType.GUI_ELEMENT_ROLEMAP_EDITOR;
             // DefaultValue is left unset, unlike the checkbox fixes, and no fix parameter is
             // registered for this element.
             _fixObjectGuiElements.Add(fObj2);

             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "InitializeFixObjectGUI", "Finish");
         }

         public override bool HasDefaultValue()
         {
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "HasDefaultValue", "Begin");
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "HasDefaultValue", "Finish");
             return false;
         }

         public override string GetDescription()
         {
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "GetDescription", "Begin");
             string ret = Properties.Resources.SHOW_ROLEMAP_EDITOR;
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "GetDescription", "Finish");
             return ret;
         }

         public override bool Fix()
         {
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "Fix", "Begin");
             LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RoleMapEditorFixObject", "Fix", "Finish");
             // Success is reported unconditionally, so this result cannot tell a caller whether
             // the editor changed anything.
             return true;
         }
    }
}
