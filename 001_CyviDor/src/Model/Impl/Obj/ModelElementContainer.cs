namespace CyviDor.Model.Impl.Obj
{
    #region

    using CyviDor.Model.Impl.Common;

    using LoggerLibrary;

    #endregion

    /// <summary>
    /// A class for containing other model elements
    /// </summary>
    public abstract class ModelElementContainer : EnumerableModelElement, IModelElementContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelElementContainer"/> class.
        /// </summary>
        /// <param name="localName">the name of the element</param>
        /// <param name="model">Internal model</param>
        protected ModelElementContainer(string localName, IInternalModel model)
            : base(localName, model)
        {
            // The base constructor runs before this body, so by the time the log entries are
            // written the element has already been constructed.
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ModelElementContainer", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "ModelElementContainer", "Finish");
        }
    }
}
