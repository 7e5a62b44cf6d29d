namespace CyviDor.Model.Impl.Obj
{
    #region

    using CyviDor.Acrobat.Sdk.Structs;
    using CyviDor.Model.Impl.Common;

    using LoggerLibrary;

    #endregion

    /// <summary>
    /// Abstract base for containers tied to a page. It adds a page number, a bounding box and an
    /// optional-content flag on top of the plain container.
    /// </summary>
    public abstract class PageContentElementContainer : ModelElementContainer
    {
        /// <summary>
        /// False means the element has no Optional Content until SetOptional changes it.
        /// </summary>
        private bool optional = false; // Optional Content

        /// <summary>
        /// The page number
        /// </summary>
        private int pageNum = -1;

        /// <summary>
        /// BBox of element
        /// </summary>
        protected ASFixedRect bbox = new ASFixedRect();

        /// <summary>
        /// Initializes a new instance of the <see cref="PageContentElementContainer"/> class.
        /// </summary>
        /// <param name="localName">the name of the element</param>
        /// <param name="model">Internal model</param>
        protected PageContentElementContainer(string localName, IInternalModel model)
            : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "PageContentModelElementContainer", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "ModelElementContainer", "PageContentModelElementContainer", "Finish");
        }

        public int GetPageNumber()
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetPageNumber", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "GetPageNumber", "Finish");
            // Returns -1 until SetPageNumber is called, so callers can tell an unassigned page
            // from a real one. The setter does not validate the value.
            return this.pageNum;
        }

        public void SetPageNumber(int newNumber)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "SetPageNumber", "Begin");
            this.pageNum = newNumber;

            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "SetPageNumber", "Finish");
        }

        public ASFixedRect GetBBox()
        {
            // ASFixedRect is returned as the stored struct value. Changing the copy a caller gets
            // back does not change this element; use SetBBox.
            return this.bbox;
        }

        public void SetBBox(ASFixedRect newBBox)
        {
            // The value is stored without any check, so an empty or inverted rectangle is accepted
            // as it stands.
            this.bbox = newBBox;
        }

        /// <returns>Returns whether this element has Optional Content</returns>
        public bool IsOptional()
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "IsOptional", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "IsOptional", "Finish");
            return this.optional;
        }

        /// <summary>
        /// Sets this element's Optional Content flag.
        /// </summary>
        /// <param name="optional">Does this element have Optional Content?</param>
        public void SetOptional(bool optional)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "SetOptional", "Begin");
            this.optional = optional;

            ActionLogger.GetInstance.Log("CyviDor", "InternalText", "SetOptional", "Finish");
        }
    }
}
