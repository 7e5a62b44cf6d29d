/*
 * Models an encoding identified only by name, held as a single name attribute on a ModelElement.
 * Init creates that attribute with an empty string, and the getter and setter read and write its
 * Value directly. Each method logs Begin and Finish through the shared ActionLogger.
 */
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    public class NameEncoding : ModelElement, INameEncoding
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NameEncoding);
        public static readonly string NameAttributeName = "name";

        public NameEncoding(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "NameEncoding", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "NameEncoding", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetElementType", "Finish");
            return ElementType.NameEncoding;
        }

        /// <summary>
        /// Initializes this element to its default values
        /// </summary>
        override protected void Init(IInternalModel model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "Init", "Begin");
            base.Init(model);
            // Creating the entry here is what lets the getter and setter index it without a null
            // check.
            SetAttribute(NameAttributeName, string.Empty);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "Init", "Finish");
        }

        public string GetEncodingName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetEncodingName", "Begin");
            // Returns an empty string, not null, for an encoding whose name was never set.
            string returnValue = Attributes[NameAttributeName].Value;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetEncodingName", "Finish");
            return returnValue;
        }

        public void SetEncodingName(string encodingName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "SetEncodingName", "Begin");
            // Writes into the existing entry rather than through SetAttribute; null is assigned as
            // given.
            Attributes[NameAttributeName].Value = encodingName;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "SetEncodingName", "Finish");
        }
    }
}
