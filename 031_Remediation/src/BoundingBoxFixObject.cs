/*
 * Recomputes the bounding box of the first element with issues and writes it back to that tag. It
 * takes no user input. Fix builds a PDFRect, lets InternalModelUtil.CalculateBBoxUnion fill it
 * from the element, and passes the rectangle's string form to
 * RemediationServices.SetBoundingBoxForTag. When the list is null or empty, Fix returns false.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class BoundingBoxFixObject : FixObjImpl
    {
        public BoundingBoxFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "BoundingBoxFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "BoundingBoxFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "Fix", "Begin");
            List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
            if (elementsWithIssues != null)
            {
                IModelElement element = elementsWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // Starts as a default rectangle, which CalculateBBoxUnion fills through its
                    // ref parameter.
                    InternalModelUtil.PDFRect pdfBBox = new InternalModelUtil.PDFRect();
                    // The element is handed over through an as-cast to IEnumerableModelElement,
                    // which yields null for an element that does not implement it.
                    InternalModelUtil.CalculateBBoxUnion(element as IEnumerableModelElement, ref pdfBBox, true);
                    ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "Fix", "Finish");
                    // The service receives the rectangle as text from PDFRect.ToString, and its
                    // result is returned directly. The Finish log entry is written before this
                    // call.
                    return RemediationServices.SetBoundingBoxForTag(element as ITag, pdfBBox.ToString());
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "Fix", "Finish");
            return false;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "GetDescription", "Begin");
            string strReturn = Resources.CALCULATE_BBOX;
            ActionLogger.GetInstance.Log("Remediation", "BoundingBoxFixObject", "GetDescription", "Finish");
            return strReturn;
        }
    }
}
