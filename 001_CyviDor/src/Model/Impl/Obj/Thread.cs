using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// This class represent a tagged PDF accessible thread.
    /// </summary>
    public sealed class Thread : EnumerableModelElement, Common.IInternalThread
    {
        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Thread);

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public Thread(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "Thread", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "Thread", "Finish");

        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "GetElementType", "Finish");

            // This must stay consistent with ModelElementTypeName, which is built from
            // ElementType.Thread.
            return ElementType.Thread;
        }

        /// <summary>
        /// Appends a bead element to this thread element. A new
        /// bead element is created by the underlying model.
        /// </summary>
        /// <returns>The new bead element appended.</returns>
        public IBead AppendBead(IBead bead)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "AppendBead", "Begin");
            // The element returned by the base append is what the caller gets back. If it is not
            // an IBead, this cast throws.
            IBead newBead = (IBead)InternalAppendChildElement(bead);

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Thread", "AppendBead", "Finish");
            // Callers should use this returned bead rather than the argument they passed in.
            return newBead;
        }
    }
}
