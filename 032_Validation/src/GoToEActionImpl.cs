/*
 * Represents a GoToE action: it reuses GoToActionImpl's destination lookup, then always adds an
 * error, so IsValidAction returns false, and replaces the action type with GoToE.
 */
using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	internal class GoToEActionImpl:GoToActionImpl,IGoToEAction
	{
		public GoToEActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities):base(element, action, trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","GoToEActionImpl", "GoToEActionImpl","Begin");
			_Errors.Add("CommonLook is unable to validate GoToE actions");
			_ActionType=ASLayer.ASAtomFromString("GoToE");
			ActionLogger.GetInstance.Log("Validation","GoToEActionImpl", "GoToEActionImpl","Finish");
		}

	}
}
