/*
 * Models an encoding dictionary in the document model, holding a base encoding name and a
 * differences value, both as plain strings. The base encoding accessors log Begin and Finish
 * through the shared ActionLogger, while the differences accessors only store and return their
 * value. The element type reported is always DictionaryEncoding.
 */
using System;
using System.Security;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    internal class DictionaryEncoding : ModelElement, IDictionaryEncoding
    {
        public static readonly String ModelElementTypeName =
            ModelUtil.GetElementTypeName(ElementType.DictionaryEncoding);

        /// <summary>
        /// Attribute name for the base encoding, for code that reads or writes the property by
        /// name.
        /// </summary>
        public static readonly String BaseEncodingAttributeName = "baseEncoding";

        /// <summary>
        /// The base encoding starts empty but the differences value starts null, so callers of
        /// GetDifferences must handle null until SetDifferences runs.
        /// </summary>
        private String _baseEncoding = String.Empty;
        private String _differences = null;

        public DictionaryEncoding(CyviDor.Model.Impl.Common.IInternalModel model) :
            base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "DictionaryEncoding", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "DictionaryEncoding", "Finish");
        }

        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "GetElementType", "Finish");
            return ElementType.DictionaryEncoding;
        }

        public String GetBaseEncoding()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "GetBaseEncoding", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "GetBaseEncoding", "Finish");
            return _baseEncoding;
        }

        public void SetBaseEncoding(String baseEncoding)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "SetBaseEncoding", "Begin");
            _baseEncoding = baseEncoding;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DictionaryEncoding", "SetBaseEncoding", "Finish");
        }

        /// <summary>
        /// Returns the stored text as set, without any parsing, and writes no log entries, unlike
        /// the base encoding pair.
        /// </summary>
        public String GetDifferences()
        {
            return _differences;
        }

        public void SetDifferences(String differences)
        {
            _differences = differences;
        }

    }
}
