using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>Model implementation of a container for a page tree</summary>
    public sealed class UntaggedContent : EnumerableModelElement, IUntaggedContent
    {
        /// <summary>Model element type name</summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.UntaggedContent);

        /// <summary>Constructor</summary>
        /// <param name="model">Model object constructing this instance</param>
        public UntaggedContent(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(UntaggedContent), "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(UntaggedContent), "Finish");
        }

        /// <summary>
        /// Returns the type value of an element
        /// </summary>
        /// <returns>type value of an element</returns>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), "ElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), "ElementType", "Finish");

            return ElementType.UntaggedContent;
        }

        /// <summary>Initilize an instance</summary>
        /// <param name="model">Model object constructing this instance</param>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(Init), "Begin");

            // The base initialisation must run before the Pages child is added, so that the
            // element's own state already exists.
            base.Init(model);

            // one-or-more values
            SetStructuralElement(ElementType.Pages, model);

            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(Init), "Finish");
        }

        /// <summary>
        /// Overriding sets this element's ID, as well as the IDs for all children.
        /// </summary>
        /// <param name="newID">the ID to set element to</param>
        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(SetID), "Begin");

            // The base ID is set first, and the children are then numbered from this element's new
            // ID. Reversing the order would number the children from the old ID.
            base.SetID(newID);

            // now handle setting the IDs on children
            SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(SetID), "Finish");
        }

        /// <summary>Returns the Pages</summary>
        public IPages GetPages()
        {
            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(GetPages), "Begin");

            // The Pages child added in Init is looked up by its type name and cast to IPages.
            IPages elem = (IPages)this[Pages.ModelElementTypeName];

            ActionLogger.GetInstance.Log("CyviDor", nameof(UntaggedContent), nameof(GetPages), "Finish");

            return elem;
        }
    }
}
