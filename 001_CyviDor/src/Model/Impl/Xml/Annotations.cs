/*
 * Model element for the Annotations container. Its element name comes from ModelUtil for
 * ElementType.Annotations and is passed to ModelElementContainer, and GetElementType reports that
 * same enum value.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class Annotations : ModelElementContainer, IAnnotations
    {
        /// <summary>
        /// Computed once, when the class is first used. The constructor passes it to the base as
        /// the element's local name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Annotations);

        public Annotations(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Annotations", "Annotations", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Annotations", "Annotations", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Annotations", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Annotations", "GetElementType", "Finish");
            return ElementType.Annotations;
        }
    }
}
