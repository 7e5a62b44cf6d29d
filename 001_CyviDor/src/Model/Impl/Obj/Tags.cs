using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// This class represent an accessible tagged PDF tags structure element.
    /// </summary>
    public sealed class Tags : ModelElementContainer, ITags
    {
        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Tags);

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public Tags(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tags", "Tags", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tags", "Tags", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tags", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tags", "GetElementType", "Finish");

            return ElementType.Tags;
        }
    }
}
