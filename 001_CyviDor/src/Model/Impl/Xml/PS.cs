/*
 * Page content element whose local name comes from ModelUtil for ElementType.PS. It adds no
 * behaviour beyond naming the element and reporting that type.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public class PS : PageContentElement, IPS
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.PS);

        public PS(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PS", "PS", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PS", "PS", "Finish");

        }

        /// <summary>
        /// Keep in step with the enum value used for ModelElementTypeName.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "PS", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PS", "GetElementType", "Finish");
            return ElementType.PS;
        }
    }
}
