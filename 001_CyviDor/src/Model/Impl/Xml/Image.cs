using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Implementation of <code>IImage</code> as XML element.
    /// </summary>
    public class Image : PageContentElement, IImage
    {
        /// <summary>
        /// Tag name for image elements, passed to the base constructor as this element's name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Image);

        /// <summary>
        /// Creates a <code>IImage</code> element with the associated object model.
        /// 
        /// </summary>
        /// <param name="model">associated object model</param>
        public Image(IInternalModel model)
            : base(ModelElementTypeName, model)
        { 
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Image", "Image",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Image", "Image",
                "Finish");

        }


        /// <summary>
        /// Image adds no attributes or children of its own; all of its state comes from
        /// PageContentElement.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Image", "GetElementType",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Image", "GetElementType",
                "Finish");
            return ElementType.Image;
        }

    }

}
