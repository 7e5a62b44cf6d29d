using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// The &lt;CIDSystemInfo&gt; document element.
    /// </summary>
    public class CIDSystemInfo : ModelElement, ICIDSystemInfo, IModelElement
    {
        /// <summary>
        /// The element type <tt>String</tt> name of this ModelElement.
        /// </summary>
        public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.CIDSystemInfo);

        /// <summary>
        /// The attribute name of the Registry attribute.
        /// </summary>
        public static readonly String RegistryAttributeName = "Registry";

        /// <summary>
        /// The attribute name of the Ordering attribute.
        /// </summary>
        public static readonly String OrderingAttributeName = "Ordering";

        /// <summary>
        /// The attribute name of the Supplement attribute.
        /// </summary>
        public static readonly String SupplementAttributeName = "Supplement";

        /// <summary>
        /// Creates a new instance of the CIDSystemInfo class with the default localized XML document element
        /// name.
        /// </summary>
        /// <param name="model">the local Model</param>
        public CIDSystemInfo(IInternalModel model) : base(ModelElementTypeName, model)
        { }

        public override ElementType GetElementType()
        { return ElementType.CIDSystemInfo; }

        public string GetOrdering()
        { return Attributes[OrderingAttributeName].Value; }

        public string GetRegistry()
        { return Attributes[RegistryAttributeName].Value; }

        public int? GetSupplement()
        {
            var attribute = Attributes[SupplementAttributeName];
            if (attribute == null || String.IsNullOrEmpty(attribute.Value)) return null;
            return System.Xml.XmlConvert.ToInt32(attribute.Value);
        }

        public void SetOrdering(string ordering)
        { SetAttribute(OrderingAttributeName, ordering); }

        public void SetRegistry(string registry)
        { SetAttribute(RegistryAttributeName, registry); }

        public void SetSupplement(int? supplement)
        { SetAttribute(SupplementAttributeName, supplement.ToString()); }
    }
}
