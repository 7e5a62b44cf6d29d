/*
 * Wraps a URI action read through the PDF SDK. It fetches the action's target and map flag once at
 * construction and exposes them through the URI and navigation action interfaces.
 */
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
    public class URIActionImpl : ActionImpl, IURIAction, INavigationAction
    {
        private string _URI;
        private bool _IsMap;

        /// <summary>
        /// The base constructor runs first, so _Action can be read here. The URI and map flag are
        /// stored as snapshots, and the getters return these stored values.
        /// </summary>
        public URIActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities) : base(element, action, trigger, actionUtilities)
        { 
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "URIActionImpl", "Begin");
            _URI = actionUtilities.GetActionURI(_Action);

            _IsMap = actionUtilities.GetIsMap(_Action);

            // Marks the action type as URI for code that inspects _ActionType.
            _ActionType = ASLayer.ASAtomFromString("URI");
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "URIActionImpl", "Finish");
        }

        public string GetURI()
        {
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "GetURI", "Begin");
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "GetURI", "Finish");
            return _URI;
        }

        public bool IsMap()
        {
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "IsMap", "Begin");
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "IsMap", "Finish");
            return _IsMap;
        }

        /// <summary>
        /// For this action, the navigation destination is simply the URI text.
        /// </summary>
        public string GetNavigationDestinationAsString()
        {
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "GetNavigationDestinationAsString", "Begin");
            string output = GetURI();
            ActionLogger.GetInstance.Log("Validation", "URIActionImpl", "GetNavigationDestinationAsString", "Finish");
            return output;
        }
    }
}
