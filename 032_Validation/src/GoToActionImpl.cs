/*
 * Represents a GoTo action and the destination it points to, built either from a Cos action object
 * or from a bookmark. Both constructors look the destination up through
 * ActionUtilities.GetActionDestination. The bookmark path records an error when nothing is found,
 * and IsValidAction treats any entry in _Errors as invalid. GoToEActionImpl and GoToRActionImpl
 * reuse the first constructor and overwrite _ActionType after it.
 */
using System;
using System.Linq;

using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	public class GoToActionImpl:ActionImpl,IGoToAction
	{
		protected IDestination _ActionDestination;

		public GoToActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities):base(element,action,trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GoToActionImpl","Begin");
			// _Action has already been filled in by the base constructor when this line reads it.
			_ActionDestination=actionUtilities.GetActionDestination(_Action,this);
			_ActionType=ASLayer.ASAtomFromString("GoTo");
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GoToActionImpl","Finish");
		}

		public GoToActionImpl(IBookmark element, ushort trigger, ActionUtilities actionUtilities):base(element,trigger)
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GoToActionImpl","Begin");

			// A bookmark with no destination is looked up by an empty string rather than by null.
			_ActionDestination=actionUtilities.GetActionDestination(element.GetDestination() != null?element.GetDestination().ToString():string.Empty,this);
			if (_ActionDestination ==null)
				_Errors.Add("Invalid Destination.");
			
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GoToActionImpl","Finish");
		}

		public IDestination GetDestination()
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetDestination","Begin");
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetDestination","Finish");
			return _ActionDestination;
		}

		public string GetNamedDestination()
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetNamedDestination","Begin");
			// The destination is cast to INamedDestination, so a destination of another kind
			// throws InvalidCastException.
			string retValue = (_ActionDestination != null)? ((INamedDestination)_ActionDestination).GetNamedString():string.Empty;
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetNamedDestination","Finish");
			return retValue;
		}
		
		public bool IsValidAction()
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "IsValidAction","Begin");
			// GoToEActionImpl adds an error in its constructor every time, so its instances always
			// report false.
			bool blnRet=(_Errors.Count <=0);
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "IsValidAction","Finish");
			return blnRet;
		}

		public string GetNavigationDestinationAsString()
		{
			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetNavigationDestinationAsString","Begin");
			
			if(_ActionDestination != null)
			{
				string retValue = _ActionDestination.GetDestinationAsString();
				ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetNavigationDestinationAsString","Finish");
				return retValue;
			}

			ActionLogger.GetInstance.Log("Validation","GoToActionImpl", "GetNavigationDestinationAsString","Finish");
			return string.Empty;
		}

	}
}
