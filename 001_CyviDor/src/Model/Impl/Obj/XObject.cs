using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    /// <summary>
    /// This class represent an XObject (form object) tagged PDF page object.
    /// </summary>
    public class XObject: PageContentElement, IXObject
    {
        #region Optional Attribute Info
        /// <summary>
        /// Special case for image attribute name.
        /// </summary>
        public static readonly string ImageAttributeName = "image";
        #endregion

        /// <summary>
        /// Name for this model element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.XObject);

        /// <summary>
        /// This image element represents an image.
        /// </summary>
        private bool representsImage;

        /// <summary>
        /// This image element is within an optional content group.
        /// </summary>
        private bool optionalContentGroupMember;

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        /// <param name="model">The internal model that created this element.</param>
        public XObject(Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "XObject", "Begin");
            
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "XObject", "Finish");
        }

        /// <summary>
        /// Returns the model element type.
        /// </summary>
        /// <returns>The model element type.</returns>
        public override ElementType GetElementType()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "GetElementType", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "GetElementType", "Finish");

            // This must stay consistent with ModelElementTypeName, which is built from
            // ElementType.XObject.
            return ElementType.XObject;
        }

        /// <summary>
        /// Determines if this element is an optional content group member.
        /// </summary>
        /// <returns>True when this element is an optional content group member, false otherwise.</returns>
        public bool IsOptionalContentGroupMember()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Finish");
            // This is false unless set explicitly.
            return optionalContentGroupMember;
        }

        /// <summary>
        /// Sets the optional content group membership flag value.
        /// </summary>
        /// <param name="optionalContentGroupMember">The member flag value.</param>
        public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Begin");

            // Only the flag is recorded here. The element's position in the tree is unchanged.
            this.optionalContentGroupMember = optionalContentGroupMember;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Finish");
        }

        /// <summary>
        /// Determines if this element represents an image.
        /// </summary>
        /// <returns>True when this element represents an image, false otherwise.</returns>
        public bool IsImage()
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsImage", "Begin");

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsImage", "Finish");
            // This is false by default. It is related to the "image" attribute name declared
            // above.
            return representsImage;
        }

        /// <summary>
        /// Sets the image flag value.
        /// </summary>
        /// <param name="representsImage">The image flag value.</param>
        public void SetImage(bool representsImage)
        {
            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetImage", "Begin");

            // The flag is stored as given, and no image data is examined.
            this.representsImage = representsImage;

            // log event
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetImage", "Finish");
        }
    }
}
