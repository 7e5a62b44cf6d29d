/*
 * Builds a remediation option that sets the destination of a flagged link annotation. The
 * constructor takes the destination from the validation result's extra data, if any, and stores it
 * both in _url and in the fix parameters under the URL destination key. It then registers one
 * link-destination GUI element, whose default comes from GetLink. Fix reads that parameter back,
 * so a value changed there replaces the constructor's value, and passes it with the first flagged
 * element to the remediation services.
 */
using System.Linq;
using CyviDor.Model;
using Validation;

namespace Remediation
{
    internal class URLDestinationFixObject : FixObjImpl
    {
        /// <summary>
        /// Held as object because it is later replaced by the raw fix parameter value; null means
        /// no destination is known and makes Fix return false.
        /// </summary>
        private object _url;
        private bool _hasDefaultValue = false;
    
        public URLDestinationFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "URLDestinationFixObject", "Begin" );
            
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            if (ValidationResu.AdditionalInfo != null)
            {
                _url = ValidationResu.AdditionalInfo.ToString();
                // Seeds the fix parameters, so that Fix, which reads them back, keeps this value
                // when nothing else is entered.
                SetFixParameters(Properties.Resources.URL_DESTINATION, _url);
            }
            // Runs after the parameters are seeded; the GUI default comes from the flagged
            // element, not from _url.
            InitializeFixObjectGUI();
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "URLDestinationFixObject", "Finish" );
        }

        protected IAnnotation GetLink()
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "GetLink", "Begin" );
            
            // Only the first flagged element is examined.
            IModelElement elem = ValidationResu.GetElementsWithIssues().FirstOrDefault();
            
            if (elem.GetElementType() != ElementType.Link)
            {
                // The as cast gives null when the element does not implement IAnnotation.
                IAnnotation iAnnot = elem as IAnnotation;
                
                LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "GetLink", "Finish" );
                return iAnnot;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "GetLink", "Finish" );
            
            return null;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "HasDefaultValue", "Begin" );
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "HasDefaultValue", "Finish" );
            
            return _hasDefaultValue;
        }

        protected void InitializeFixObjectGUI()
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "InitializeFixObjectGUI", "Begin" );
            
            FixObjectGUIElement guiElement = new FixObjectGUIElement
            {
                Label = Properties.Resources.URL_DESTINATION,
                GUIType = GUIElementType.GUI_ELEMENT_LINK_DESTINATION,
                DefaultValue = GetLink()
            };
            _fixObjectGuiElements.Add(guiElement);
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "InitializeFixObjectGUI", "Finish" );
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "GetDescription", "Begin" );
            
            string str = Properties.Resources.PROVIDE_LINK_DESTINATION;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "GetDescription", "Finish" );
            
            return str;
        }

        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "SetFixParameters", "Begin" );
            
            // Without the key, _url keeps the value set in the constructor.
            if (_fixParameters.ContainsKey(Properties.Resources.URL_DESTINATION))
            {
                _url = _fixParameters[Properties.Resources.URL_DESTINATION];
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "SetFixParameters", "Finish" );
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "Fix", "Begin" );
            
            // Pulls the current parameter value into _url before the null check below.
            SetFixParameters();
            
            // Returns false without calling the services when neither the validation result nor
            // the parameters supplied a destination.
            if (_url == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "Fix", "Finish" );
                
                return false;
            }

            var errElements = ValidationResu.GetElementsWithIssues();
            if (errElements != null)
            {
                // Only the first flagged element is targeted; an empty list falls through and
                // returns false.
                IModelElement element = errElements.FirstOrDefault();
                if (element != null)
                {
                    // The element goes through an as cast, so an element that is not an annotation
                    // arrives as null.
                    bool status = RemediationServices.SetAnnotationTarget(element as IAnnotation, _url);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "Fix", "Finish" );
                    
                    return status;
                }
            }
			LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "URLDestinationFixObject", "Fix", "Finish" );
            
            return false;
        }
    }
}
