/*
 * Page content element for a soft mask that carries no data of its own. It registers under the
 * type name computed from ElementType.SoftMask and reports that type. Its constructor and
 * GetElementType write Begin and Finish log entries.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
namespace CyviDor.Model.Impl.Obj
{
	internal class SoftMask : PageContentElement, ISoftMask, IPageContentElement, IPageElement, IModelElement
	{
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.SoftMask);

		public SoftMask(IInternalModel model)
			: base(ModelElementTypeName, model)
		{
			ActionLogger.GetInstance.Log("CyviDor", "SoftMask", "SoftMask", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "SoftMask", "SoftMask", "Finish");
		}

		public override ElementType GetElementType()
		{
			ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "Shading", "GetElementType", "Finish");
			return ElementType.SoftMask;
		}
	}
}
