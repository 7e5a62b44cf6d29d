/*
 * Sets a page's tab order to follow its structure. Fix takes the first element from the validation
 * result's elements with issues, casts it to IPage and passes it to the remediation service,
 * returning that service's outcome. There are no input fields and no default value. Fix returns
 * false when the list is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    public class TabOrderFixObject : FixObjImpl
    {              

        public TabOrderFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "TabOrderFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "TabOrderFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PAGE_TAB_ORDER_DESC;

            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "Fix", "Begin");

            // Only the first element is used; any further entries in the list are ignored.
            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The as cast yields null for an element that is not an IPage, and that null
                    // goes to the service as is.
                    bool fixSuccessful = RemediationServices.SetTabOrderForPageToStructure(element as IPage);

                    ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "Fix", "Finish");

                    return fixSuccessful;
                }
            }

            // Reached when there is no list or no first element; Finish is still logged, so each
            // Begin has a matching Finish on every path.
            ActionLogger.GetInstance.Log("Remediation", "TabOrderFixObject", "Fix", "Finish");

            return false;
        }
    }
}
