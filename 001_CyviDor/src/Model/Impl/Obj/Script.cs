/*
 * Stores a script's text and its type string as an enumerable model element. Every constructor and
 * method call writes a Begin and a Finish entry through the ActionLogger singleton. Both strings
 * start empty, the setters overwrite them as given, and ToString returns the script text itself.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
namespace CyviDor.Model.Impl.Obj
{
	internal class Script : EnumerableModelElement, IScript, IModelElement
	{
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Script);

		/// <summary>
		/// Starts empty so GetScript and ToString return an empty string rather than null until
		/// SetScript runs; passing null to SetScript stores null.
		/// </summary>
		private string _script = string.Empty;

		private string _scriptType = string.Empty;

		public Script(IInternalModel model)
			: base(ModelElementTypeName, model)
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "Script", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Script", "Script", "Finish");
		}

		public override ElementType GetElementType()
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetElementType", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetElementType", "Finish");
			return ElementType.Script;
		}

		public string GetScript()
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScript", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScript", "Finish");
			return _script;
		}

		public string GetScriptType()
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScriptType", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScriptType", "Finish");
			return _scriptType;
		}

		public void SetScript(string script)
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScript", "Begin");
			_script = script;
			ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScript", "Finish");
		}

		/// <summary>
		/// This is the only way to change the type string after construction, and the value is
		/// stored without checks, so null is kept.
		/// </summary>
		public void SetScritpType(string scriptType)
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScritpType", "Begin");
			_scriptType = scriptType;
			ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScritpType", "Finish");
		}

		/// <summary>
		/// Returns the text through GetScript, so the log shows the ToString pair followed by a
		/// GetScript pair.
		/// </summary>
		public override string ToString()
		{
			ActionLogger.GetInstance.Log("CyviDor", "Script", "ToString", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Script", "ToString", "Finish");
			return GetScript();
		}
	}
}
