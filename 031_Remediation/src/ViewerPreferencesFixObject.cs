/*
 * Offers a document-level remediation option that asks the services to set the
 * display-document-title viewer preference. Unlike the element fixes, Fix reads neither the
 * validation result's elements nor any fix parameters, so nothing here reads the stored result.
 * The description is a fixed resource string, and no default value is offered.
 */
using Validation;

namespace Remediation
{
    internal class ViewerPreferencesFixObject : FixObjImpl
    {
        public ViewerPreferencesFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "ViewerPreferencesFixObject", "Begin" );
            
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "ViewerPreferencesFixObject", "Finish" );
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "Fix", "Begin" );
            
            // Returns whatever the services report; no check runs first, so each call invokes the
            // service.
            bool status = RemediationServices.SetDisplayDocTitle();
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "Fix", "Finish" );
            
            return status;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "HasDefaultValue", "Begin" );
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "HasDefaultValue", "Finish" );
            
            return false;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "GetDescription", "Begin" );
            
            string ret = Properties.Resources.VIEWER_PREFERENCES_DESC; 
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ViewerPreferencesFixObject", "GetDescription", "Finish" );
            
            return ret;
        }
    }
}
