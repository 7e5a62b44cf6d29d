using System;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>Concrete implementation of <see cref="IArtifact"/>.</summary>
    public class Artifact : PageContentElementContainer, IArtifact
    {
        // Static data.
        /// <summary>Local name of the <c>Artifact</c> element type.</summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Artifact);
        /// <summary>Name of the <c>Type</c> attribute.</summary>
        public static readonly string TypeAttributeName = "Type";
        /// <summary>Name of the <c>Subtype</c> attribute.</summary>
        public static readonly string SubtypeAttributeName = "Subtype";
        /// <summary>Name of the <c>Attached</c> attribute.</summary>
        public static readonly string AttachedAttributeName = "Attached";
        /// <summary>Name of the <c>actual</c> attribute.</summary>
        public static readonly string ActualArtifactAttributeName = "actual";
        /// <summary>Name of the <c>nestedTagged</c> attribute.</summary>
        public static readonly string ActualArtifactWithNestedTaggedContainerAttributeName = "nestedTagged";

        /// <summary>Creates a new instance of the class.</summary>
        public Artifact(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            // Any code here will get executed BEFORE base.Init.
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Artifact", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Artifact", "Finish");
        }

        #region Interface _IModelElement Members

        /// <summary>Returns an <see cref="ElementType"/> value indicating the concrete type of
        /// this model element.</summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetElementType", "Finish");
            return ElementType.Artifact;
        }

        #endregion

        #region Base Class _ModelElement Overrides

        /// <summary>
        /// Each attribute is created here with an empty value so the getters below can index
        /// Attributes without a missing-key check; the base call comes first so these are added to
        /// the element it sets up.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Init", "Begin");
            // Must initialize base class first!
            base.Init(model);

            // The optional-content flag uses the attribute name owned by
            // OptionalContentGroupMember, so Artifact and FormXObject share one name for this
            // flag.
            SetAttribute(OptionalContentGroupMember.OptionalContentGroupMemberAttributeName, string.Empty);
            SetAttribute(TypeAttributeName, string.Empty);
            SetAttribute(SubtypeAttributeName, string.Empty);
            // Setting optional values to empty string, indicating that the attribute is missing.
            SetAttribute(AttachedAttributeName, string.Empty);
            // An empty value reads as false in the flag getters below, since they test only for
            // "1"; the setters write "1" or "0", so a set flag can be told apart from one never
            // set.
            SetAttribute(ActualArtifactAttributeName, string.Empty);
            SetAttribute(ActualArtifactWithNestedTaggedContainerAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Init", "Finish");
        }

        #endregion

        #region Interface _IArtifact Members

        /// <summary>Gets the artifact type.</summary>
        public string GetArtifactType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetArtifactType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetArtifactType", "Finish");
            // Returns the empty string until SetArtifactType is called, because Init creates the
            // attribute empty.
            return Attributes[TypeAttributeName].Value;
        }

        /// <summary>Sets the artifact type to <paramref name="newType"/>.</summary>
        /// <param name="newType">New artifact type.  Can be one of the
        /// <c>ARTIFACT_TYPE_XXX</c> <see langword="const"/>s or another <c>string</c>.</param>
        public void SetArtifactType(string newType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetArtifactType", "Begin");
            // Any string is stored as given; nothing here checks it against a list of known
            // artifact types.
            Attributes[TypeAttributeName].Value = newType;
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetArtifactType", "Finish");
        }

        /// <summary>Gets the artifact subtype.</summary>
        public string GetSubtype()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetSubtype", "Begin");
            // Empty until SetSubtype is called.
            string subType = Attributes[SubtypeAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetSubtype", "Finish");
            return subType;
        }

        /// <summary>Sets the artifact subtype to <paramref name="newSubtype"/>.</summary>
        /// <param name="newSubtype">New artifact subtype.   Can be one of the
        /// <c>ARTIFACT_SUBTYPE_XXX</c> <see langword="const"/>s or another
        /// <c>string</c>.</param>
        public void SetSubtype(string newSubtype)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetSubtype", "Begin");
            Attributes[SubtypeAttributeName].Value = newSubtype;
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetSubtype", "Finish");
        }

        /// <summary>Gets the artifact attached to the <c>Type</c>.</summary>
        public string GetAttached()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetAttached", "Begin");
            // Empty means the attribute was never set, as noted in Init; the value is returned as
            // stored, without interpretation.
            string attachedString = Attributes[AttachedAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetAttached", "Finish");
            return attachedString;
        }

        /// <summary>Sets the artifact attached to the <c>Type</c> to <paramref name="newAttached"/>.</summary>
        /// <param name="newAttached">New attached value.</param>
        public void SetAttached(string newAttached)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetAttached", "Begin");
            Attributes[AttachedAttributeName].Value = newAttached;
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetAttached", "Finish");
        }

        /// <summary>
        /// Determines whether this content is an actual artifact or if it is a tagged container object.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is an actual artifact; otherwise, <c>false</c>.
        /// </returns>
        public bool IsActualArtifact()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifact", "Begin");
            // Only the exact string "1" counts as true, so "", "0", "true" or any other text all
            // read as false.
            bool isActual = Attributes[ActualArtifactAttributeName].Value =="1";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifact", "Finish");
            return isActual;
        }

        /// <summary>
        /// Sets if this is an actual artifact or if the artifact actually has a tagged parent.
        /// </summary>
        /// <param name="actualArtifact">if set to <c>true</c> this instance is an actual artifact; otherwise, <c>false</c>.</param>
        public void SetActualArtifact(bool actualArtifact)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifact", "Begin");
            // Writes "1" or "0", the same encoding IsActualArtifact tests for.
            Attributes[ActualArtifactAttributeName].Value = actualArtifact ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifact", "Finish");
        }

        /// <summary>
        /// Determines whether this instance is an OCG member.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is an OCG member; otherwise, <c>false</c>.
        /// </returns>
        public bool IsOptionalContentGroupMember()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsOptionalContentGroupMember", "Begin");
            // Reads the shared optional-content attribute; an empty value, as left by Init, reads
            // as false.
            bool isMember = Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsOptionalContentGroupMember", "Finish");
            return isMember;
        }

        /// <summary>
        /// sets if the instance is a member of an optional content group.
        /// </summary>
        /// <param name="optionalContentGroupMember">if set to <c>true</c> instance is a member of an optional content group.; otherwise, <c>false</c>.</param>
        public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetOptionalContentGroupMember", "Begin");
            // Writes "1" or "0" under the same shared attribute name that Init created.
            Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value = optionalContentGroupMember ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetOptionalContentGroupMember", "Finish");
        }

        /// <summary>Determines whether this content is an actual artifact or if it is a tagged container object.</summary>
        /// <returns>
        ///   <c>true</c> - When <see cref="IsActualArtifact"/> is true.
        ///   <c>false</c> - When not <see cref="IsActualArtifact"/>.
        /// </returns>
        public bool IsActualArtifactWithNestedTaggedContainer()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifactWithNestedTaggedContainer", "Begin");
            // This flag is stored in its own attribute and is read without consulting
            // IsActualArtifact, so the two can hold different values.
            bool isActual = Attributes[ActualArtifactWithNestedTaggedContainerAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifactWithNestedTaggedContainer", "Finish");
            return isActual;
        }

        /// <summary>Sets if this is an actual artifact or if the artifact actually has a tagged nested container.</summary>
        /// <param name="actualArtifactWithNestedTaggedContainer">
        /// <c>true</c> if this instance is an actual artifact with nested tagged container; otherwise, <c>false</c>.
        /// </param>
        public void SetActualArtifactWithNestedTaggedContainer( bool actualArtifactWithNestedTaggedContainer)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifactWithNestedTaggedContainer", "Begin");
            // Writes "1" or "0", independent of the attribute behind SetActualArtifact.
            Attributes[ActualArtifactWithNestedTaggedContainerAttributeName].Value = 
                actualArtifactWithNestedTaggedContainer ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifactWithNestedTaggedContainer", "Finish");
        }

        #endregion
    }
}
