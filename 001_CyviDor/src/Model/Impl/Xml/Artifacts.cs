/*
 * Model element for the Artifacts container. It is named through ModelUtil from
 * ElementType.Artifacts and reports that type back from GetElementType.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class Artifacts : ModelElementContainer, IArtifacts
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Artifacts);

        public Artifacts(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "Artifacts", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "Artifacts", "Finish");
        }

        /// <summary>
        /// Returns the same enum value that ModelElementTypeName was derived from, so the name and
        /// the type stay paired. The Begin and Finish log calls bracket no work.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "GetElementType", "Finish");
            return ElementType.Artifacts;
        }
    }
}
