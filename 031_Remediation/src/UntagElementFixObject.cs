/*
 * Offers a remediation option that removes the tag from a flagged element. The constructor only
 * stores the services and the validation result. Fix asks the services to untag the first flagged
 * element and returns their result; it returns false when there is no element list or the list is
 * empty. The option adds no GUI elements here, offers no default value and uses a fixed
 * description from resources.
 */
using System.Linq;
using CyviDor.Model;
using Validation;

namespace Remediation
{
    internal class UntagElementFixObject : FixObjImpl
    {
        public UntagElementFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "UntagElementFixObject", "Begin" );
            
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "UntagElementFixObject", "Finish" );
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "Fix", "Begin" );
            
            var errElements = ValidationResu.GetElementsWithIssues();
            if (errElements != null)
            {
                // Only the first element is untagged, even when several are flagged.
                IModelElement element = errElements.FirstOrDefault();
                if (element != null)
                {
                    bool status = RemediationServices.UntagElement(element);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "Fix", "Finish" );
                    
                    return status;
                }
            }
			LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "Fix", "Finish" );
            
            return false;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "HasDefaultValue", "Begin" );
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "HasDefaultValue", "Finish" );
           
            return false;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "GetDescription", "Begin" );
            
            string ret = Properties.Resources.UNTAG_ELEMENT;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "UntagElementFixObject", "GetDescription", "Finish" );
            
            return ret;
        }
    }
}
