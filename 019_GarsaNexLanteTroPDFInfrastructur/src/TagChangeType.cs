namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using CyviDor.Model;
    using LoggerLibrary;

    /// <summary>
    /// Class used to transfer required staff on type change.
    /// </summary>
    public class TagChangeType {

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TagChangeType"/> class.
        /// </summary>
        /// <param name="type">The new type.</param>
        /// <param name="oldtype">The old type.</param>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="modelElementElement">Model element.</param>
        public TagChangeType(string type, string oldtype, ElementType elementType, ITag modelElementElement) {
            ActionLogger.GetInstance.Log("Infrastructure", "TagChangeType", "TagChangeType", "Begin");
            // Both the new type and the model element are required. If either is missing, none of
            // the four properties is set, so Type and ModelElement stay null and consumers must
            // check them. The old type is not checked and may be null or empty. IsUserSelected is
            // never set here and defaults to false.
            if (!string.IsNullOrEmpty(type) && modelElementElement != null) {
                Type = type;
                OldType = oldtype;
                ElementType = elementType;
                ModelElement = modelElementElement;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TagChangeType", "TagChangeType", "Finish");
        }
        #endregion Public Constructors

        #region Public Properties
        /// <summary>
        /// Gets the Type.
        /// </summary>
        public string Type { get; private set; }
        /// <summary>
        /// Gets the Old Type.
        /// </summary>
        public string OldType { get; private set; }
        /// <summary>
        /// Gets the Element Type.
        /// </summary>
        public ElementType ElementType { get; private set; }

        /// <summary>
        /// Gets the model element.
        /// </summary>
        public ITag ModelElement { get; private set; }

        /// <summary>
        /// Is true when event raised due to user direct selection operation
        /// </summary>
        public bool IsUserSelected { get; set; }


        #endregion Public Properties
    }
}
