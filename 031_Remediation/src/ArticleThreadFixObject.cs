/*
 * Reorders article thread beads for the elements with issues, gated by a checkbox. The constructor
 * adds an unchecked checkbox labelled with the ARTICLE_THREADS resource and passes that same label
 * with false to the inherited SetFixParameters. Fix parses the value under that label into _fixIt.
 * The service ArrangArticleThreadBead is called, with the elements and the bead, only when _fixIt
 * is true, the element list exists and AdditionalInfo holds an IBead.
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
    internal class ArticleThreadFixObject : FixObjImpl
    {

        /// <summary>
        /// True only after the stored checkbox value parses as true. It starts false, so the fix
        /// does nothing unless the box is checked.
        /// </summary>
        private bool _fixIt;
        /// <summary>
        /// Shared by the checkbox default and the seeded parameter so both start unchecked.
        /// </summary>
        private bool _defaultValue = false;

        public ArticleThreadFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "ArticleThreadFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "ArticleThreadFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "InitializeFixObjectGUI", "Begin");
            var ArticleElement = new FixObjectGUIElement()
            {
                Label = Resources.ARTICLE_THREADS,
                GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX,
                DefaultValue = _defaultValue
            };
            _fixObjectGuiElements.Add(ArticleElement);
            // Passes the same key and default value that the parameterless SetFixParameters later
            // looks up.
            SetFixParameters(Resources.ARTICLE_THREADS, _defaultValue);
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "HasDefaultValue", "Finish");
            // Reports a default value, which matches the false default given to the checkbox.
            return true;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Resources.ARTICLE_THREADS))
            {
                // bool.Parse accepts "True" or "False" in any letter case, with surrounding
                // whitespace, and throws FormatException on any other string.
                _fixIt = bool.Parse(_fixParameters[Resources.ARTICLE_THREADS].ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "SetFixParameters", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "GetDescription", "Begin");
            string strReturn = Resources.REARRANGE_ARTICLE_THREADS;
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "GetDescription", "Finish");
            return strReturn;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "Fix", "Begin");
            bool bReturn = false;
            SetFixParameters();
            List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
            // The as-cast gives null when AdditionalInfo is not an IBead, and that blocks the fix
            // below.
            IBead bead = ValidationResu.AdditionalInfo as IBead;

            // All three conditions must hold, or the fix returns false without calling the
            // service. Inside, Cast<ITag> throws InvalidCastException if any element with issues
            // is not an ITag.
            if (_fixIt && elementsWithIssues != null && bead != null)
            {
                //Rearrange the threads in order
                bReturn = RemediationServices.ArrangArticleThreadBead(elementsWithIssues.Cast<ITag>().ToList(), bead);
            }
            ActionLogger.GetInstance.Log("Remediation", "ArticleThreadFixObject", "Fix", "Finish");
            return bReturn;
        }
    }
}
