using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// This class represents all tagged PDF accessible threads in a collection.
    /// </summary>
    public sealed class Threads : EnumerableModelElement, Common.IInternalThreads
    {
        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Threads);

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public Threads(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "Threads", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "Threads", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "GetElementType", "Finish");

            // This must stay consistent with ModelElementTypeName, which is built from
            // ElementType.Threads.
            return ElementType.Threads;
        }

        /// <summary>
        /// Appends a thread element to this threads element. A new
        /// thread element is created by the underlying model.
        /// </summary>
        /// <returns>The new thread element appended.</returns>
        public IThread AppendThread(IThread thread)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "AppendThread", "Begin");
            // The base append supplies the returned element. If it is not an IThread, this cast
            // throws.
            IThread newThread = (IThread)InternalAppendChildElement(thread);

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Threads", "AppendThread", "Finish");
            // Callers should use this returned thread rather than the argument they passed in.
            return newThread;
        }
    }
}
