using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// SameStuct Container has all the CommonStructure will such as P, Artifact, P, Reference, etc. 
  /// But this class was named as MarkedContainer to represent all the element's marked character.
  /// All marked contents will be stored into this container.
  /// </summary>
  public class MarkedContainer : PageContentElementContainer, IMarkedContainer
  {
    /// <summary>
    /// The name of this model element</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.MarkedContainer);

    /// <summary>
    /// The name of mctag attribute</summary>
    public static readonly string MCTagAttributeName = "mctag";
    /// <summary>
    /// The name of tagid attribute</summary>
    public static readonly string TagIDAttributeName = "tagid";

    /// <summary>
    /// Artifact
    /// </summary>
    private const string Artifact = "Artifact";
    /// <summary>
    /// Marked Content Tag
    /// </summary>
    private string mcTag = string.Empty;
    /// <summary>
    /// (&lt; 0) means no tag id was assigned.  -1 is only value right now.
    /// </summary>
    private int tagID = -1;
    /// <summary>
    /// True if is an optional content group member
    /// </summary>
    private bool optionalContentGroupMember = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkedContainer"/> class.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    public MarkedContainer(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      // mcTag starts as string.Empty and tagID as -1, so a new container is neither an artifact
      // nor directly tagged.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "MarkedContainer", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "MarkedContainer", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetElementType", "Finish");
      return ElementType.MarkedContainer;
    }

    /// <summary>
    /// Determines whether this instance is optional content group member.
    /// </summary>
    /// <returns><c>true</c> if this instance is optional content group member; otherwise, <c>false</c>.</returns>
    public bool IsOptionalContentGroupMember()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsOptionalContentGroupMember", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsOptionalContentGroupMember", "Finish");
      return optionalContentGroupMember;
    }

    /// <summary>
    /// Sets the optional content group member.
    /// </summary>
    /// <param name="optionalContentGroupMember">if set to <c>true</c> [optional content group member].</param>
    public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetOptionalContentGroupMember", "Begin");
      this.optionalContentGroupMember = optionalContentGroupMember;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetOptionalContentGroupMember", "Finish");
    }

    /// <summary>
    /// Determines whether this instance is artifact.
    /// </summary>
    /// <returns><c>true</c> if this instance is artifact; otherwise, <c>false</c>.</returns>
    public bool IsArtifact()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsArtifact", "Begin");
      // The comparison is ordinal and case-sensitive, so only the exact tag "Artifact" counts. A
      // null tag set through SetMCTag gives false.
      var retVal = GetMCTag() == Artifact;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsArtifact", "Finish");
      return retVal;
    }

    /// <summary>
    /// Gets the mc tag.
    /// </summary>
    /// <returns>The mc tag.</returns>
    public string GetMCTag()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetMCTag", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetMCTag", "Finish");
      return mcTag;
    }

    /// <summary>
    /// Sets the mc tag.
    /// </summary>
    /// <param name="mcTag">The mc tag.</param>
    public void SetMCTag(string mcTag)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetMCTag", "Begin");
      // Null is stored as given; IsArtifact then returns false.
      this.mcTag = mcTag;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetMCTag", "Finish");
    }

    /// <summary>
    /// Sets the tag ID.
    /// </summary>
    /// <param name="tagID">The tag ID.</param>
    public void SetTagID(int tagID)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetTagID", "Begin");
      // No range check is made, so any int, including negative values, is stored.
      this.tagID = tagID;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "SetTagID", "Finish");
    }

    /// <summary>
    /// Gets the tag ID.
    /// </summary>
    /// <returns>The tag ID.</returns>
    public int GetTagID()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetTagID", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "GetTagID", "Finish");
      return tagID;
    }

    /// <summary>
    /// Determines whether this instance [is directly tagged].
    /// </summary>
    /// <returns>
    /// True if directly tagged
    /// </returns>
    public bool IsDirectlyTagged()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsDirectlyTagged", "Begin");
      // Only the exact value -1 counts as untagged; any other value, including other negatives,
      // makes this return true.
      var retVal = GetTagID() != -1;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "MarkedContainer", "IsDirectlyTagged", "Finish");
      return retVal;
    }
  }
}
