namespace CyviDor.Model.Impl.Obj
{
    using LoggerLibrary;

    /// <summary>
    /// Base class for the extended attributes of a model element.
    /// </summary>
    public abstract class ModelElementExtendedAttributes : IModelElementExtendedAttributes
    {
        /// <summary>
        /// The ModelElement this object describes
        /// </summary>
        protected readonly IModelElement modelElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelElementExtendedAttributes"/> class.
        /// </summary>
        /// <param name="modelElement">The model element this object will describe</param>
        protected ModelElementExtendedAttributes(IModelElement modelElement)
        {
            // The described element is fixed at construction and never reassigned, because the
            // field is readonly. A null argument is stored without a check.
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "ModelElementExtendedAttributes", "Begin");
            this.modelElement = modelElement;

            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "ModelElementExtendedAttributes", "Finish");
        }

        /// <inheritdoc />
        public IModelElement GetModelElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "GetModelElement", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "GetModelElement", "Finish");
            return this.modelElement;
        }

        /// <inheritdoc />
        public void Discard()
        {
            // Discard releases nothing here and leaves modelElement in place, so GetModelElement
            // still returns it afterwards.
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "Discard", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "Discard", "Finish");
        }
    }
}
