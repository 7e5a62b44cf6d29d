/*
 * Concrete simple font that only reports ElementType.Type1Font; all of its character and width
 * data comes from SimpleFont.
 */
using CyviDor.Model.Impl.Common;
namespace CyviDor.Model.Impl.Obj
{
	public class Type1Font : SimpleFont, IType1Font, ISimpleFont, IFont, IModelElement
	{
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Type1Font);

		public override ElementType GetElementType()
		{
			return ElementType.Type1Font;
		}

		public Type1Font(IInternalModel model)
			: base(model)
		{
		}
	}
}
