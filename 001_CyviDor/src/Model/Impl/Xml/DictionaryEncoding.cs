/*
 * Wraps a dictionary-encoding element of the model: a base encoding name and an optional
 * differences string, both stored as attributes of the underlying ModelElement. Init gives the
 * base encoding an empty value but leaves differences absent. As a result the base-encoding getter
 * reads its entry directly, while the differences getter returns null until SetDifferences has
 * stored a value. The constructor, Init, GetElementType and the base-encoding accessors log Begin
 * and Finish through the shared ActionLogger instance.
 */
using CyviDor.Model.Impl.Common;
using System.Collections.Generic;

namespace CyviDor.Model.Impl.Xml
{
    public class DictionaryEncoding : ModelElement, IDictionaryEncoding
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.DictionaryEncoding);
        public static readonly string BaseEncodingAttributeName = "baseEncoding";
        public static readonly string DifferencesAttributeName = "differences";

        KeyValuePair<string, string>[] _differences = null;

        public DictionaryEncoding(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "DictionaryEncoding", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "DictionaryEncoding", "Finish");
        }

        /// <summary>
        /// Initializes this element to its default values
        /// </summary>
        override protected void Init(IInternalModel model)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "Init", "Begin");
            base.Init(model);
            SetAttribute(BaseEncodingAttributeName, string.Empty);
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "Init", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "GetElementType", "Begin");
			ElementType returnValue = ElementType.DictionaryEncoding;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "GetElementType", "Finish");
            return returnValue;
        }

        public string GetBaseEncoding()
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "GetBaseEncoding", "Begin");
			// Reads the entry without a null check, relying on Init having created it with an
			// empty string.
			string returnValue = Attributes[BaseEncodingAttributeName].Value;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "GetBaseEncoding", "Finish");
            return returnValue;
        }

        public void SetBaseEncoding(string baseEncoding)
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "SetBaseEncoding", "Begin");
            Attributes[BaseEncodingAttributeName].Value = baseEncoding;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "DictionaryEncoding", "SetBaseEncoding", "Finish");
        }

        public string GetDifferences()
        {
            // Returns null rather than an empty string when no differences have been set, so an
            // unset value differs from an empty one.
            return Attributes[DifferencesAttributeName] == null ? null : Attributes[DifferencesAttributeName].Value;
        }

        public void SetDifferences(string differences)
        {
            // A null argument is ignored, so once differences are set they cannot be cleared
            // through this method; an empty string is stored as given.
            if (differences != null)
                SetAttribute(DifferencesAttributeName, differences);
        }
    }
}
