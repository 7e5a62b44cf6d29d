/*
 * Offers a fix that converts the first flagged element to a tag type supplied only through fix
 * parameters. No GUI element is built and nothing seeds TAG_TYPE, so HasDefaultValue is false and
 * Fix fails until a caller has provided that parameter. GetDescription and Fix both refresh
 * _tagName from _fixParameters first. This keeps the description text and the conversion in step
 * with the current parameter value.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Remediation
{
    internal class ConvertTagToFixObject : FixObjImpl
    {
        /// <summary>
        /// Tag type read from the TAG_TYPE parameter. It stays empty until that key is present.
        /// </summary>
        private string _tagName = string.Empty;

        public ConvertTagToFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "ConvertTagToFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "ConvertTagToFixObject", "Finish");
        }
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "GetDescription", "Begin");
            // Refreshes _tagName first so the description names the current target. With no
            // TAG_TYPE parameter yet, the format receives an empty string.
            SetFixParameters();
            string fixDescription = string.Format(Properties.Resources.CONVERT_TAG_TO, _tagName);
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Properties.Resources.TAG_TYPE))
            {
                _tagName = _fixParameters[Properties.Resources.TAG_TYPE].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "HasDefaultValue", "Finish");
            // False because this class neither seeds TAG_TYPE nor builds a GUI element that
            // carries a default.
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "Fix", "Begin");
            SetFixParameters();
            // Rejects an empty target before touching the model. This is the result whenever
            // TAG_TYPE was never set.
            if (string.IsNullOrEmpty(_tagName))
            {
                ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "Fix", "Finish");
                return false;
            }
            List<IModelElement> listElementWithIssues = ValidationResu.GetElementsWithIssues();

            if (listElementWithIssues != null)
            {
                IModelElement element = listElementWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // The first flagged element is cast with as and converted itself. The
                    // service's success flag becomes the return value.
                    bool result = RemediationServices.ConvertTag(element as ITag, _tagName);
                    ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "Fix", "Finish");
                    return result;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagToFixObject", "Fix", "Finish");
            return false;
        }
    }
}
