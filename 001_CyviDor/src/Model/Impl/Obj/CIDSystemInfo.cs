/*
 * Holds the three values of a CID system info entry as a model element. The constructor registers
 * it under a type name computed once from ElementType.CIDSystemInfo, and each getter returns what
 * the matching setter last stored, without validation.
 */
using CyviDor.Model.Impl.Common;
namespace CyviDor.Model.Impl.Obj
{
	public class CIDSystemInfo : ModelElement, ICIDSystemInfo, IModelElement
	{
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.CIDSystemInfo);

		protected string ordering;

		protected string registry;

		/// <summary>
		/// Null means no supplement has been set, and SetSupplement accepts null to clear it again.
		/// </summary>
		protected int? supplement;

		public CIDSystemInfo(IInternalModel model)
			: base(ModelElementTypeName, model)
		{
		}

		public override ElementType GetElementType()
		{
			return ElementType.CIDSystemInfo;
		}

		public string GetOrdering()
		{
			return ordering;
		}

		public string GetRegistry()
		{
			return registry;
		}

		public int? GetSupplement()
		{
			return supplement;
		}

		public void SetOrdering(string ordering)
		{
			this.ordering = ordering;
		}

		public void SetRegistry(string registry)
		{
			this.registry = registry;
		}

		public void SetSupplement(int? supplement)
		{
			this.supplement = supplement;
		}
	}
}
