/*
 * Holds one artifact element: type, subtype and attached strings, plus three flags. The flags mark
 * optional content membership, whether it is an actual artifact, and whether it is an actual
 * artifact with a nested tagged container. It extends PageContentElementContainer, so it can hold
 * page content elements as well as carry these values. Each accessor only stores or returns its
 * field, with Begin and Finish log entries around it. None of them checks its input or touches
 * another field.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Artifact
  //
  public class Artifact : PageContentElementContainer, IArtifact
  {
    /// <summary>
    /// The registered type name comes from the ElementType value and is handed to the base
    /// constructor.
    /// </summary>
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Artifact);

    /// <summary>
    /// These are the attribute names for the three string values. Bookmark declares its own Type
    /// name with the same text, separately from this one.
    /// </summary>
    public static readonly String TypeAttributeName = "Type";
    public static readonly String SubtypeAttributeName = "Subtype";
    public static readonly String AttachedAttributeName = "Attached";

    /// <summary>
    /// The attribute names for the two flags are lower-case, unlike the names for the string
    /// values.
    /// </summary>
    public static readonly String ActualArtifactAttributeName = "actual";
    public static readonly String ActualArtifactWithNestedTaggedContainerAttributeName = "nestedTagged";

    /// <summary>
    /// Strings default to empty rather than null, so getters return a usable value before any
    /// setter runs.
    /// </summary>
    private String artifactType = String.Empty;
    private String artifactSubtype = String.Empty;
    private String attached = String.Empty;

    // CPL-503, temporary "anchor element" artifacts
    private bool actualArtifact = false; // "actual" attribute
    /// <summary>
    /// Both flags default to false. Nothing links them, so the nested tagged container flag can be
    /// true while the actual flag is false.
    /// </summary>
    private bool actualArtifactWithNestedTaggedContainer = false; // "nestedTagged" attribute

    //-- Constructors -------------------------------------------------

    public Artifact(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Artifact", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "Artifact", "Finish");
    }

    //-- Overridden Methods -------------------------------------------

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetElementType", "Finish");return ElementType.Artifact; }

    //-- Data Access --------------------------------------------------

    //-- Values

    private bool optionalContentGroupMember; // member of a group of optional content (CPL-394)

    // accessors for CPL-394
    public bool IsOptionalContentGroupMember() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsOptionalContentGroupMember", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsOptionalContentGroupMember", "Finish");return optionalContentGroupMember; }

    /// <summary>
    /// Membership is kept as a plain flag on this object, and setting it has no other effect.
    /// </summary>
    public void SetOptionalContentGroupMember(bool optionalContentGroupMember) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetOptionalContentGroupMember", "Begin");this.optionalContentGroupMember = optionalContentGroupMember; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetOptionalContentGroupMember", "Finish"); }

    public String GetArtifactType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetArtifactType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetArtifactType", "Finish");return artifactType; }

    /// <summary>
    /// Setters store the argument as given, so a null argument replaces the empty default with
    /// null.
    /// </summary>
    public void SetArtifactType(String newType) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetArtifactType", "Begin");artifactType = newType; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetArtifactType", "Finish"); }

    public String GetSubtype() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetSubtype", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetSubtype", "Finish");return artifactSubtype; }

    public void SetSubtype(String newSubtype) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetSubtype", "Begin");artifactSubtype = newSubtype; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetSubtype", "Finish"); }

    public String GetAttached() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetAttached", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "GetAttached", "Finish");return attached; }

    public void SetAttached(String newAttached) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetAttached", "Begin");attached = newAttached; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetAttached", "Finish"); }

    // CPL-503, temporary "anchor element" artifacts
    public bool IsActualArtifact() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifact", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifact", "Finish");return actualArtifact; }

    /// <summary>
    /// Setting this flag leaves the nested tagged container flag unchanged, so callers must keep
    /// the two consistent.
    /// </summary>
    public void SetActualArtifact(bool actualArtifact) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifact", "Begin");this.actualArtifact = actualArtifact; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifact", "Finish"); }

    // CPL-503, temporary "anchor element" artifacts
    public bool IsActualArtifactWithNestedTaggedContainer() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifactWithNestedTaggedContainer", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "IsActualArtifactWithNestedTaggedContainer", "Finish");return actualArtifactWithNestedTaggedContainer; }

    /// <summary>
    /// Setting this flag leaves the actual flag unchanged, so callers must keep the two consistent.
    /// </summary>
    public void SetActualArtifactWithNestedTaggedContainer(bool actualArtifactWithNestedTaggedContainer) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifactWithNestedTaggedContainer", "Begin");this.actualArtifactWithNestedTaggedContainer = actualArtifactWithNestedTaggedContainer; LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifact", "SetActualArtifactWithNestedTaggedContainer", "Finish"); }
  }
}
