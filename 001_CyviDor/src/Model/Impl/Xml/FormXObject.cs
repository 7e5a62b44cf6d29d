using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Concrete implementation of <see cref="IFormXObject"/>.
    /// </summary>
    public class FormXObject : PageContentElement, IFormXObject
    {
        // Static data.
        /// <summary>
        /// Local name of the <c>FormXObject</c> element type.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.FormXObject);
        /// <summary>
        /// Name of the <c>isRef</c> attribute.
        /// </summary>
        public static readonly string RefAttributeName = "isRef";
        /// <summary>
        /// Name of the <c>hasTransparencyGroup</c> attribute.
        /// </summary>
        public static readonly string HasTransparencyGroupAttributeName = "hasTransparencyGroup";
        /// <summary>
        /// Name of the <c>HasContent</c> attribute.
        /// </summary>
        public static readonly string HasContentAttributeName = "hasContent";

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public FormXObject(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            // Any code here will get executed BEFORE base.Init.
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "FormXObject", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "FormXObject", "Finish");

        }

        #region Base Class _ModelElement Overrides

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "Init", "Begin");
            // Must initialize base class first!
            base.Init(model);

            // FormXObject uses the same shared optional-content attribute name as Artifact.
            SetAttribute(OptionalContentGroupMember.OptionalContentGroupMemberAttributeName, string.Empty);
            SetAttribute(RefAttributeName, string.Empty);
            SetAttribute(HasTransparencyGroupAttributeName, string.Empty);
            // These flags start empty and read as false until set, because their getters test only
            // for "1".
            SetAttribute(HasContentAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "Init", "Finish");
        }

        /// <summary>Returns an <see cref="ElementType"/> value indicating the concrete type of
        /// this model element.</summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "GetElementType", "Finish");
            return ElementType.FormXObject;
        }

        #endregion

        #region Interface _IFormXObject Members

        /// <summary>Determines whether instance is a member of an optional content group.</summary>
        public bool IsOptionalContentGroupMember()
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsOptionalContentGroupMember", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsOptionalContentGroupMember", "Finish");
            // Only the exact string "1" counts as membership; an empty value, as left by Init,
            // reads as false.
            return Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value == "1";
        }

        /// <summary>Sets if instance is a member of an optional content group.</summary>
        public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetOptionalContentGroupMember", "Begin");
            // Writes "1" or "0", the encoding the getter tests for.
            Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value = optionalContentGroupMember ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetOptionalContentGroupMember", "Finish");
        }
        /// <summary>
        /// Determines whether instance is ref. A formXObject as a ref just sits there and doesn't represent any new XObject.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified instance is ref; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRef()
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsRef", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsRef", "Finish");
            // Empty or "0" both read as not a ref.
            return this.Attributes[RefAttributeName].Value == "1";
        }

        /// <summary>
        /// Sets if instance is a ref. A formXObject as a ref just sits there and doesn't represent any new XObject.
        /// </summary>
        /// <param name="isRef">if set to <c>true</c> the specified instance is ref.</param>
        public void SetRef(bool isRef)
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetRef", "Begin");
            // Writes "1" or "0".
            this.Attributes[RefAttributeName].Value = isRef ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetRef", "Finish");
        }

        /// <summary>
        /// Determines whether [has transparency group].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if has transparency group; otherwise, <c>false</c>.
        /// </returns>
        public bool HasTransparencyGroup()
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasTransparencyGroup", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasTransparencyGroup", "Finish");
            // Only the exact string "1" reads as true.
            return this.Attributes[HasTransparencyGroupAttributeName].Value == "1";
        }

        /// <summary>
        /// Sets a value indicating whether [has transparency group].
        /// </summary>
        /// <param name="hasTransparencyGroup"><c>true</c> if [has transparency group]; otherwise, <c>false</c>.</param>
        public void SetHasTransparencyGroup(bool hasTransparencyGroup)
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasTransparencyGroup", "Begin");
            // Writes "1" or "0".
            this.Attributes[HasTransparencyGroupAttributeName].Value = hasTransparencyGroup ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasTransparencyGroup", "Finish");
        }

        /// <summary>Determines if has content. </summary>
        /// <returns>
        ///   <c>true</c> if has content; otherwise, <c>false</c>.
        /// </returns>
        public bool HasContent()
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasContent", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasContent", "Finish");
            // Only the exact string "1" reads as true; the attribute starts empty.
            return this.Attributes[HasContentAttributeName].Value == "1";
        }

        /// <summary>Sets a value indicating whether [has Content].</summary>
        /// <param name="hasContent"><c>true</c> if [has content]; otherwise, <c>false</c>.</param>
        public void SetHasContent(bool hasContent)
        {
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasContent", "Begin");
            // Writes "1" or "0".
            this.Attributes[HasContentAttributeName].Value = hasContent ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasContent", "Finish");
        }
        #endregion
    }
}
