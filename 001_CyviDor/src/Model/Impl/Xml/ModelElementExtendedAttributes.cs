/*
 * Base for a set of extra attributes tied to one ModelElement. A subclass supplies
 * AddExtendedAttributes and RemoveExtendedAttributes. The constructor adds the attributes unless
 * the element's model reports that it is loading, and Discard removes them.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public abstract class ModelElementExtendedAttributes : IModelElementExtendedAttributes
    {
        /// <summary>
        /// Set once in the constructor. Both abstract hooks act on this element.
        /// </summary>
        protected readonly ModelElement modelElement;

        protected ModelElementExtendedAttributes(ModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "ModelElementExtendedAttributes", "Begin");
            this.modelElement = modelElement;
            // The hook runs before the subclass constructor body, so an override must not rely on
            // fields that body assigns. The cast throws if the element's model is not an
            // IInternalModel.
            if (!((IInternalModel)modelElement.GetModel()).IsLoading())
                AddExtendedAttributes();
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "ModelElementExtendedAttributes", "Finish");
        }

        protected abstract void AddExtendedAttributes();

        protected abstract void RemoveExtendedAttributes();

        public IModelElement GetModelElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "GetModelElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "GetModelElement", "Finish");
            return modelElement;
        }

        public void Discard()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "Discard", "Begin");
            RemoveExtendedAttributes();
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementExtendedAttributes", "Discard", "Finish");
        }
    }
}
