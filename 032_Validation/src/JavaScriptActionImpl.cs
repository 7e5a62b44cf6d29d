/*
 * Represents a JavaScript action. The constructor reads the script text from the action object
 * once, through ActionUtilities, and caches it, so GetJavaScript returns that value without
 * reading the action again.
 */
using System;

using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;

namespace Validation
{
	/// <summary>
	/// Models a PDF Action which is JavaScript
	/// </summary>
	public class JavaScriptActionImpl:ActionImpl,IJavaScriptAction
	{
		private string _JavaScript="";

		public JavaScriptActionImpl(IModelElement element, OPAQUE_64_BITS action, ushort trigger, ActionUtilities actionUtilities):base(element,action,trigger,actionUtilities)
		{
			ActionLogger.GetInstance.Log("Validation","JavaScriptActionImpl", "JavaScriptActionImpl","Begin");
			
			// The base constructor has already run, so _Action is available here.
			_JavaScript=actionUtilities.GetJavaScript(_Action);
			_ActionType=ASLayer.ASAtomFromString("JavaScript");
				
			ActionLogger.GetInstance.Log("Validation","JavaScriptActionImpl", "JavaScriptActionImpl","Finish");
		}

		/// <summary>
		/// Returns a string of the JavaScript
		/// </summary>
		public string GetJavaScript()
		{
			ActionLogger.GetInstance.Log("Validation","JavaScriptActionImpl", "GetJavaScript","Begin");
			ActionLogger.GetInstance.Log("Validation","JavaScriptActionImpl", "GetJavaScript","Finish");
			return _JavaScript;
		}
	}
}
