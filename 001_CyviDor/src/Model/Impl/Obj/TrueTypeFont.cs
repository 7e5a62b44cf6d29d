/*
 * Concrete simple font that reports ElementType.TrueTypeFont and also implements IType1Font, so it
 * matches Type 1 interface checks.
 */
using CyviDor.Model.Impl.Common;
namespace CyviDor.Model.Impl.Obj
{
	internal class TrueTypeFont : SimpleFont, ITrueTypeFont, IType1Font, ISimpleFont, IFont, IModelElement
	{
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.TrueTypeFont);

		public TrueTypeFont(IInternalModel model)
			: base(model)
		{
		}

		public override ElementType GetElementType()
		{
			return ElementType.TrueTypeFont;
		}
	}
}
