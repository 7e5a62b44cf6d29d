/*
 * Represents a Launch action. Construction reads the new-window flag and the file specification
 * through ActionUtilities and stores them. The getters return those stored values, and the setters
 * replace them without touching the action object. Unlike GoToRActionImpl, it derives straight
 * from ActionImpl, so it has no destination.
 */
using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	/// <summary>
	/// launches an application. MAY open/print a document.
	/// </summary>
	internal class LaunchActionImpl:ActionImpl,ILaunchAction
	{
		/// <summary>
		/// These defaults stand only until the constructor assigns the values read from the action.
		/// </summary>
		private TriState _NewWindow=TriState.UNSPECIFIED;
		private string _FileSpecification=string.Empty;

		public LaunchActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities):base(element,action,trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "LaunchActionImpl","Begin");
			_NewWindow=actionUtilities.GetNewWindow(action);
			// Passes this together with the action, the same pair GoToRActionImpl uses for its
			// file specification.
			_FileSpecification=actionUtilities.GetFileSpecification(this,action);
			_ActionType=ASLayer.ASAtomFromString("Launch");
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "LaunchActionImpl","Finish");
		}

		public TriState IsNewWindow()
		{
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "IsNewWindow","Begin");
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "IsNewWindow","Finish");
			return _NewWindow;
		}

		public void SetNewWindow(TriState state)
		{
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "SetNewWindow","Begin");
			_NewWindow=state;
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "SetNewWindow","Finish");
		}

		public string GetFileSpecification()
		{
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "GetFileSpecification","Begin");
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "GetFileSpecification","Finish");
			return _FileSpecification;
		}

		public void SetFileSpecification(string fileSpec)
		{
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "SetFileSpecification","Begin");
			_FileSpecification=fileSpec;
			ActionLogger.GetInstance.Log("Validation","LaunchActionImpl", "SetFileSpecification","Finish");
		}
	}
}
