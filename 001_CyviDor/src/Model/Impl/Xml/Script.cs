/*
 * Holds a script's text and type in two private fields rather than in the element's Attributes,
 * and the class does not override Init. Both fields start as empty strings, and the setters
 * replace them without checks. ToString returns the script text itself.
 */
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    class Script : EnumerableModelElement, IScript
    {
        /// <summary>
        /// Read only through GetScript and ToString; it lives on this object rather than in
        /// Attributes.
        /// </summary>
        string _script = string.Empty;
        /// <summary>
        /// Returned by GetScriptType until SetScritpType is called.
        /// </summary>
        string _scriptType = string.Empty;

        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Script);

        public Script(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "Script", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "Script", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetElementType", "Finish");
            return ElementType.Script;
        }

        public string GetScript()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScript", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScript", "Finish");
            return _script;
        }

        public string GetScriptType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScriptType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "GetScriptType", "Finish");
            return _scriptType;
        }

        public void SetScript(string script)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScript", "Begin");
            // Null is accepted and is then returned by both GetScript and ToString.
            _script = script;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScript", "Finish");
        }

        public void SetScritpType(string scriptType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScritpType", "Begin");
            _scriptType = scriptType;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "SetScritpType", "Finish");
        }

        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "ToString", "Begin");
            // Delegates to GetScript, so the string form is the raw script text, e.g. an empty
            // string for a new Script.
            string returnValue = GetScript();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Script", "ToString", "Finish");
            return returnValue;
        }
    }
}
