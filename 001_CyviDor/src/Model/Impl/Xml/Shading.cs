/*
 * Represents a shading on a page as an XML element of the model. It takes all of its content
 * behaviour from PageContentElement and adds only its element name and the ElementType.Shading
 * tag.
 */
using System.Xml;
using LoggerLibrary;
using CyviDor.Model.Impl.Common;


namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// An xml implementatin of IShading
    /// </summary>
    public class Shading : PageContentElement, IShading
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Shading);

        public Shading(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Shading", "Shading", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Shading", "Shading", "Finish");
        }

        /// <summary>
        /// A fixed tag for this class; it and ModelElementTypeName both come from
        /// ElementType.Shading.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Finish");
            return ElementType.Shading;
        }
    }
}
