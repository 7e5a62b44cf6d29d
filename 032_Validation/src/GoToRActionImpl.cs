/*
 * Represents a GoToR action. Besides the destination resolved by the GoTo base constructor, it
 * reads the new-window flag and the file specification from the action object through
 * ActionUtilities. It then overwrites the GoTo type with GoToR.
 */
using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	internal class GoToRActionImpl:GoToActionImpl,IGoToRAction
	{
		/// <summary>
		/// UNSPECIFIED lasts only until the constructor stores what GetNewWindow returns.
		/// </summary>
		private TriState _NewWindow=TriState.UNSPECIFIED;
		private string _FileSpecification=string.Empty;

		public GoToRActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger,ActionUtilities actionUtilities):base(element,action, trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "GoToRActionImpl","Begin");
			// Reads from the action parameter, the same value that was passed to the base
			// constructor.
			_NewWindow=actionUtilities.GetNewWindow(action);
			_FileSpecification=actionUtilities.GetFileSpecification(this,action);
			_ActionType=ASLayer.ASAtomFromString("GoToR");
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "GoToRActionImpl","Finish");
		}

		public TriState IsNewWindow()
		{
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "IsNewWindow","Begin");
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "IsNewWindow","Finish");
			return _NewWindow;
		}

		/// <summary>
		/// The setters only replace the cached fields; the underlying action object is left as it
		/// was.
		/// </summary>
		public void SetNewWindow(TriState state)
		{
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "SetNewWindow","Begin");
			_NewWindow=state;
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "SetNewWindow","Finish");
		}

		public string GetFileSpecification()
		{
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "GetFileSpecification","Begin");
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "GetFileSpecification","Finish");
			return _FileSpecification;
		}

		public void SetFileSpecification(string fileSpec)
		{
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "SetFileSpecification","Begin");
			_FileSpecification=fileSpec;
			ActionLogger.GetInstance.Log("Validation","GoToRActionImpl", "SetFileSpecification","Finish");
		}
	}
}
