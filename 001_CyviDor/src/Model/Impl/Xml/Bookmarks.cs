/*
 * Model element for the Bookmarks container. The local name handed to ModelElementContainer is
 * resolved once from ElementType.Bookmarks.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class Bookmarks : ModelElementContainer, IBookmarks
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Bookmarks);

        public Bookmarks(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "Bookmarks", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "Bookmarks", "Finish");
        }

        /// <summary>
        /// Keep this return value in step with the ElementType used for ModelElementTypeName.
        /// Changing only one of them would give an element whose name and reported type disagree.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Bookmarks", "GetElementType", "Finish");
            return ElementType.Bookmarks;
        }
    }
}
