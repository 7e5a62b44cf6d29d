/*
 * Models the fonts list as an element whose children are fonts, with its element type fixed to
 * Fonts and its local name derived from that type.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class Fonts : EnumerableModelElement, IInternalFonts
    {
        public Fonts(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "Fonts", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "Fonts", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "GetElementType", "Finish");
            return ElementType.Fonts;
        }

        /// <summary>
        /// Resolved once from ElementType.Fonts and passed by the constructor to the base as the
        /// node's local name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Fonts);

        public IFont AppendFont(IFont font)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "AppendFont", "Begin");
            // The argument must be a Font instance or the cast throws. It is added as the last
            // child.
            var result = (IFont)AppendChild((Font)font);
            ActionLogger.GetInstance.Log("CyviDor", "Fonts", "AppendFont", "Finish");
            return result;
        }
    }
}
