using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Page content element of type SoftMask; like the Obj one, it adds nothing beyond its type.
    /// </summary>
    internal class SoftMask : PageContentElement, ISoftMask
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.SoftMask);

        public SoftMask(IInternalModel model) : base(ModelElementTypeName, model) { }

        public override ElementType GetElementType() => ElementType.SoftMask;
    }
}
