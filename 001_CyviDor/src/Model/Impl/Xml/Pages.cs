/*
 * Represents the pages element as a child container whose element type is fixed to Pages and whose
 * local name is derived from that type.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class Pages : ModelElementContainer, IPages
    {
        public Pages(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Pages", "Pages", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Pages", "Pages", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Pages", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Pages", "GetElementType", "Finish");
            return ElementType.Pages;
        }

        /// <summary>
        /// Computed once when the type is initialized, before any constructor passes it to the base
        /// as the element name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Pages);
    }
}
