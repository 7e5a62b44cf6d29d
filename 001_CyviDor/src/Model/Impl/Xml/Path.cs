/*
 * Represents a path on a page as an XML element of the model. It takes all of its content
 * behaviour from PageContentElement and adds only its element name and the ElementType.Path tag.
 */
using System.Xml;
using LoggerLibrary;
using CyviDor.Model.Impl.Common;


namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// An xml implementatin of IPath
    /// </summary>
    public class Path : PageContentElement, IPath
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Path);

        public Path(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Path", "Path", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Path", "Path", "Finish");
        }

        /// <summary>
        /// A fixed tag for this class; it and ModelElementTypeName both come from ElementType.Path.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Path", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Path", "GetElementType", "Finish");
            return ElementType.Path;
        }
    }
}
