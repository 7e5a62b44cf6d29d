/*
 * Represents the role map as a child container whose element type is fixed to RoleMap and whose
 * local name is derived from that type.
 */
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
public sealed class RoleMap : ModelElementContainer, IRoleMap
{
    public RoleMap(CyviDor.Model.Impl.Common.IInternalModel model) : base(ModelElementTypeName, model)
    {
        ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "RoleMap", "Begin");
        ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "RoleMap", "Finish");
    }

    public override ElementType GetElementType()
    {
        ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "GetElementType", "Begin");
        ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "GetElementType", "Finish");
        return ElementType.RoleMap;
    }

    /// <summary>
    /// Resolved once per type and reused by every instance as its element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.RoleMap);
}
}
