/*
 * Represents the tags element as a child container whose element type is fixed to Tags and whose
 * local name is derived from that type.
 */
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
public sealed class Tags : ModelElementContainer, ITags
{
    public Tags(CyviDor.Model.Impl.Common.IInternalModel model) : base(ModelElementTypeName, model)
    {
        ActionLogger.GetInstance.Log("CyviDor", "Tags", "Tags", "Begin");
        ActionLogger.GetInstance.Log("CyviDor", "Tags", "Tags", "Finish");
    }

    public override ElementType GetElementType()
    {
        ActionLogger.GetInstance.Log("CyviDor", "Tags", "GetElementType", "Begin");
        ActionLogger.GetInstance.Log("CyviDor", "Tags", "GetElementType", "Finish");
        return ElementType.Tags;
    }

    /// <summary>
    /// Resolved once per type and passed by every constructor to the base as the element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Tags);
}
}
