/*
 * Models a marked container as an XML element that keeps its state in three string attributes:
 * optional-content-group membership, a marked-content tag and a tag ID. Init creates all three.
 * The getters and setters then read or overwrite them through the Attributes indexer, so they
 * expect Init to have run. Booleans are stored as "1" or "0", and the tag ID is stored as decimal
 * text that is parsed back with XmlConvert.ToInt32. IsArtifact and IsDirectlyTagged are derived
 * checks built on GetMCTag and GetTagID.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using System.Xml;
using System.Xml.Serialization;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Implementation of <code>IMarkedContainer</code> as XML element.
    /// </summary>
    public class MarkedContainer : PageContentElementContainer, CyviDor.Model.Impl.Common.IMarkedContainer, IOptionalContentGroupMember
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.MarkedContainer);
        public static readonly string MCTagAttributeName = "mctag";
        public static readonly string TagIDAttributeName = "tagid";

        /// <summary>
        /// IsArtifact compares against this exactly and case-sensitively, so "artifact" or "
        /// Artifact" would not match.
        /// </summary>
        private const string Artifact = "Artifact";

        /// <summary>
        /// Creates a <code>IMarkedContainer</code> element with the associated object model.
        /// 
        /// </summary>
        /// <param name="model">associated object model</param>
        public MarkedContainer(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "MarkedContainer",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "MarkedContainer",
                "Finish");
        }

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "Init",
                "Begin");
            base.Init(model);

            // Membership starts as an empty string, which is neither "1" nor "0", so
            // IsOptionalContentGroupMember reports false until the setter writes a value.
            SetAttribute(OptionalContentGroupMember.OptionalContentGroupMemberAttributeName, string.Empty);
            SetAttribute(MCTagAttributeName, string.Empty);
            // The tag ID starts as ModelUtil.NONE_STR. GetTagID and IsDirectlyTagged parse
            // whatever is stored here, so it has to remain text that XmlConvert.ToInt32 accepts.
            SetAttribute(TagIDAttributeName, ModelUtil.NONE_STR);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "Init",
                "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetElementType",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetElementType",
                "Finish");
            return ElementType.MarkedContainer;
        }

        public bool IsArtifact()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsArtifact",
                "Begin");
            // With the empty tag that Init sets, the result is false.
            bool artifact = GetMCTag() == Artifact;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsArtifact",
                "Finish");
            return artifact;
        }

        public string GetMCTag()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetMCTag",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetMCTag",
                "Finish");
            return this.Attributes[MCTagAttributeName].Value;
        }

        public void SetMCTag(string mcTag)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetMCTag",
                "Begin");
            // The tag is stored as given, with no check, and replaces the empty default from Init.
            this.Attributes[MCTagAttributeName].Value = mcTag;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetMCTag",
                "Finish");
        }

        public void SetTagID(int tagID)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetTagID",
                "Begin");
            this.Attributes[TagIDAttributeName].Value = tagID.ToString();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetTagID",
                "Finish");
        }

        public int GetTagID()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetTagID",
                "Begin");
            // XmlConvert.ToInt32 throws FormatException for text that is not an integer, such as
            // an empty string, and OverflowException for values outside the Int32 range; a stored
            // "42" gives 42.
            int tagID = XmlConvert.ToInt32(this.Attributes[TagIDAttributeName].Value);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "GetTagID",
                "Finish");
            return tagID;
        }

        public bool IsDirectlyTagged()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsDirectlyTagged",
                "Begin");
            // -1 is the only value treated as not directly tagged, and 0 or any other number
            // counts as tagged. For example, SetTagID(-1) makes this false and SetTagID(0) makes
            // it true.
            bool isDirec = GetTagID() != -1;
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsDirectlyTagged",
                "Finish");
            return isDirec;
        }

        public bool IsOptionalContentGroupMember()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsOptionalContentGroupMember",
                "Begin");
            // Only the exact text "1" means membership; "0", an empty string or "true" all give
            // false.
            bool memberOfOptContentGroup = this.Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value == "1";
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "IsOptionalContentGroupMember",
                "Finish");
            return memberOfOptContentGroup;
        }

        public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetOptionalContentGroupMember",
                "Begin");
            // Writes the same "1"/"0" form that the getter checks, so a value of true reads back
            // as true.
            this.Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value = optionalContentGroupMember ? "1" : "0";
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "MarkedContainer", "SetOptionalContentGroupMember",
                "Finish");
        }
    }
}
