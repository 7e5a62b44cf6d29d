using LoggerLibrary;
using System.Linq;
using System.Text;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;

namespace Validation
{
    /// <summary>
    /// NamedAction encapsulates a Named action instance in a PDF.
    /// </summary>
    class NamedActionImpl : ActionImpl, INamedAction
    {
        /// <summary>
        /// Stays empty when the action has no dictionary or its N entry is not a name, so callers
        /// get an empty string rather than null.
        /// </summary>
        private string _Name = string.Empty;

        /// <summary>
        /// Default constructor for NamedActionImpl which sets the name.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="action"></param>
        /// <param name="trigger"></param>
        /// <param name="actionUtilities"></param>
        public NamedActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities)
            : base(element, action, trigger, actionUtilities)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(NamedActionImpl), "Begin");

            // Only a dictionary can carry the N entry; for any other object the name is left empty
            // and no "Invalid named action" error is recorded here.
            if (CosLayer.CosObjGetType(_Action) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)     // Some PDFs do not have a dictionary for the named action.
            {
                setName(actionUtilities);
            }
            // Set after the name lookup, so the action type is "Named" whether or not a name was
            // found.
            _ActionType = ASLayer.ASAtomFromString("Named");
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(NamedActionImpl), "Finish");
        }
        /// <summary>
        /// Sets the actions name from the actions dictionary.
        /// </summary>
        /// <param name="actionUtilities"></param>
        private void setName(ActionUtilities actionUtilities)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(setName), "Begin");

            OPAQUE_64_BITS nameObj = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("N"));
            // A missing or non-name N entry leaves the name empty, which the check below then
            // reports as an error.
            if (CosLayer.CosObjGetType(nameObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosName)
            {
                ushort nameAtom = CosLayer.CosNameValue(nameObj);
                _Name = actionUtilities.GetString(nameAtom);
            }
            // Covers both an unset name and a lookup that returned null or an empty string, giving
            // a single error entry either way.
            if (_Name == string.Empty || _Name == null)
            {
                _Errors.Add("Invalid named action");
            }
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(setName), "Finish");
        }

        /// <summary>
        /// Returns the name of the action.
        /// </summary>
        /// <returns></returns>
        public string GetActionName()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(GetActionName), "Begin");
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(GetActionName), "Finish");
            return _Name;
        }

        /// <summary>
        /// Returns the navigation destination of the action as string.
        /// </summary>
        /// <returns></returns>
        public string GetNavigationDestinationAsString()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(GetNavigationDestinationAsString), "Begin");

            // A named action has no explicit destination, so its name stands in as the navigation
            // target.
            string retVal = GetActionName();

            ActionLogger.GetInstance.Log("Validation", nameof(NamedActionImpl), nameof(GetNavigationDestinationAsString), "Finish");

            return retVal;
        }
    }
}
