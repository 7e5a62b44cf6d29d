using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// Special case representing a model element for all untagged page content
    /// in the PDF tagged document. All untagged page content is grouped together
    /// preserving the original order.
    /// </summary>
    public sealed class UntaggedContent : EnumerableModelElement, IUntaggedContent
    {
        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.UntaggedContent);

        /// <summary>
        /// Pages contain all untagged page content.
        /// </summary>
        private IPages pages;

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public UntaggedContent(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "UntaggedContent", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "UntaggedContent", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "GetElementType", "Finish");

            // This must stay consistent with ModelElementTypeName, which is built from
            // ElementType.UntaggedContent.
            return ElementType.UntaggedContent;
        }

        /// <summary>
        /// Initializes this element using the specified model. Subclasses can
        /// override to specify their own behavior.
        /// </summary>
        /// <param name="model">The model.</param>
        protected override void Init(Common.IInternalModel model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "Init", "Begin");

            // Base initialization runs first, so the element is set up before the Pages child is
            // attached to it.
            base.Init(model);

            // add structural elements
            pages = (IPages) SetStructuralElement(ElementType.Pages, model);

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "Init", "Finish");
        }

        /// <summary>
        /// Sets the ID for this model element.
        /// </summary>
        /// <param name="newID">The new ID value.</param>
        public override void SetID(int newID)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "SetID", "Begin");

            // call super class to set id value
            base.SetID(newID);

            // set structural children IDs
            SetStructuralChildrenModelElementInfos();

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "SetID", "Finish");

        }

        /// <summary>
        /// Returns the pages contained by this model element.
        /// </summary>
        /// <returns>The pages.</returns>
        public IPages GetPages()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "GetPages", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "UntaggedContent", "GetPages", "Finish");

            // This returns the element created in Init. It is unset if Init has not run.
            return pages;
        }
    }
}
