/*
 * Sets the destination of a bookmark flagged by validation. A value already in AdditionalInfo
 * becomes the initial URL and is seeded as the fix parameter under the BOOKMARK_DESTINATION label.
 * The constructor then adds a bookmark-destination GUI element whose default value is the bookmark
 * object, not the URL. Fix re-reads the URL from the fix parameters, so a value stored there
 * replaces the seeded one, and passes it with the first element with issues to SetBookmarkTarget.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class BookmarkDestinationFixObject : FixObjImpl
    {
        /// <summary>
        /// Empty until a destination is known. Fix refuses to run while this is null or empty.
        /// </summary>
        private string _url = string.Empty;

        public BookmarkDestinationFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "BookmarkDestinationFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // AdditionalInfo is converted with ToString, so the text form of whatever object is
            // stored there becomes the initial destination.
            if (ValidationResu.AdditionalInfo != null)
            {
                _url = ValidationResu.AdditionalInfo.ToString();
                SetFixParameters(Resources.BOOKMARK_DESTINATION, _url);
            }
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "BookmarkDestinationFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "InitializeFixObjectGUI", "Begin");
            // The default value is an IBookmark or null from GetBookmark, not a string.
            var URLElement = new FixObjectGUIElement()
            {
                Label = Resources.BOOKMARK_DESTINATION,
                GUIType = GUIElementType.GUI_ELEMENT_BOOKMARK_DESTINATION,
                DefaultValue = GetBookmark()
            };
            _fixObjectGuiElements.Add(URLElement);
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "InitializeFixObjectGUI", "Finish");
        }

        /// <summary>
        /// Returns the first element with issues only when its element type is Bookmark. When there
        /// is no such element, or it has another type, it returns null.
        /// </summary>
        protected IBookmark GetBookmark()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "GetBookmark", "Begin");
            IModelElement element = ValidationResu.GetElementsWithIssues().FirstOrDefault();
            if (element != null && element.GetElementType() == ElementType.Bookmark)
            {
                ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "GetBookmark", "Finish");
                return element as IBookmark;
            }
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "GetBookmark", "Finish");
            return null;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "GetDescription", "Begin");
            string strReturn = Resources.PROVIDE_BOOKMARK_DESTINATION;
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "GetDescription", "Finish");
            return strReturn;
        }


        /// <summary>
        /// Overwrites _url only when the key exists; otherwise the value taken from AdditionalInfo
        /// in the constructor remains.
        /// </summary>
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Resources.BOOKMARK_DESTINATION))
            {
                _url = _fixParameters[Resources.BOOKMARK_DESTINATION].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "Fix", "Begin");
            SetFixParameters();
            // An empty destination fails the fix before any element is looked at.
            if (string.IsNullOrEmpty(_url))
            {
                ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "Fix", "Finish");
                return false;
            }
            List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
            if (elementsWithIssues != null)
            {
                IModelElement element = elementsWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // The as-cast passes null to the service when the first element is not an
                    // IBookmark. The service's result is returned as the fix result.
                    bool bReturn = RemediationServices.SetBookmarkTarget(element as IBookmark, _url);
                    ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "Fix", "Finish");
                    return bReturn;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "BookmarkDestinationFixObject", "Fix", "Finish");
            return false;
        }
    }
}
