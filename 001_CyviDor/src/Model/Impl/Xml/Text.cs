/*
 * Wraps a text element of the XML model. The constructor passes the shared element type name and
 * the model to the container base. GetText hands back the element's inner text, and each call is
 * bracketed by Begin and Finish log entries.
 */
using System;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    public class Text : ModelElementContainer, IText
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Text);

        public Text(IInternalModel model)
          : base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Finish");
        }
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "Text", "Finish");
            return ElementType.Text;
        }


        public String GetText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Text", "GetText", "Finish");
            // The class offers no setter, so the returned text comes only from the element content
            // held by the base.
            return this.InnerText;
        }
    }
}
