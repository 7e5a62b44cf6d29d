using System.Xml.Linq;
using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Obj;

namespace CyviDor.Model.Impl.Obj
{
  /// <summary>
  /// The implementation of an XObject.
  /// </summary>
  public class FormXObject : PageContentElement, IFormXObject
  {
    /// <summary>
    /// The name of the XObject element</summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.FormXObject);

    /// <summary>
    /// The name of isRef attribute</summary>
    public static readonly string RefAttributeName = "isRef";
    /// <summary>
    /// The name of has transparency group attribute</summary>
    public static readonly string HasTransparencyGroupAttributeName = "hasTransparencyGroup";
    /// <summary>
    /// The name of has content attribute</summary>
    public static readonly string HasContentAttributeName = "hasContent";

    /// <summary>
    /// True if it is a reference
    /// </summary>
    private bool isRef = false;
    /// <summary>
    /// True if it has a transparency group
    /// </summary>
    private bool hasTransparencyGroup = false;
    /// <summary>
    /// True if it has content
    /// </summary>
    private bool hasContent = false;
    /// <summary>
    /// True if it is an optional content group member
    /// </summary>
    private bool optionalContentGroupMember = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormXObject"/> class.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    public FormXObject(IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      // All four flags start as false until their setters are called.
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "FormXObject", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "FormXObject", "Finish");
    }

    /// <summary>
    /// Returns element type of this element.
    /// <seealso cref="ElementType"/>
    /// </summary>
    /// <returns>The ElementType</returns>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "GetElementType", "Finish");
      return ElementType.FormXObject;
    }

    /// <summary>
    /// Determines whether this instance is optional content group member.
    /// </summary>
    /// <returns><c>true</c> if this instance is optional content group member; otherwise, <c>false</c>.</returns>
    public bool IsOptionalContentGroupMember()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsOptionalContentGroupMember", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsOptionalContentGroupMember", "Finish");
      // Kept apart from the same flag on MarkedContainer; each element keeps its own value.
      return optionalContentGroupMember;
    }

    /// <summary>
    /// Sets the optional content group member.
    /// </summary>
    /// <param name="optionalContentGroupMember">if set to <c>true</c> [optional content group member].</param>
    public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetOptionalContentGroupMember", "Begin");
      this.optionalContentGroupMember = optionalContentGroupMember;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetOptionalContentGroupMember", "Finish");
    }

    /// <summary>
    /// Determines whether this instance is ref.
    /// </summary>
    /// <returns><c>true</c> if this instance is ref; otherwise, <c>false</c>.</returns>
    public bool IsRef()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsRef", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "IsRef", "Finish");
      // False by default, so a form object counts as not being a reference until SetRef(true) is
      // called.
      return isRef;
    }

    /// <summary>
    /// Sets the ref.
    /// </summary>
    /// <param name="isRef">if set to <c>true</c> [is ref].</param>
    public void SetRef(bool isRef)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetRef", "Begin");
      this.isRef = isRef;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetRef", "Finish");
    }

    /// <summary>
    /// Determines whether [has transparency group].
    /// </summary>
    /// <returns><c>true</c> if [has transparency group]; otherwise, <c>false</c>.</returns>
    public bool HasTransparencyGroup()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasTransparencyGroup", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasTransparencyGroup", "Finish");
      // False by default.
      return hasTransparencyGroup;
    }

    /// <summary>
    /// Sets the has transparency group.
    /// </summary>
    /// <param name="hasTransparencyGroup">if set to <c>true</c> [has transparency group].</param>
    public void SetHasTransparencyGroup(bool hasTransparencyGroup)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasTransparencyGroup", "Begin");
      this.hasTransparencyGroup = hasTransparencyGroup;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasTransparencyGroup", "Finish");
    }

    /// <summary>
    /// Determines whether [has content].
    /// </summary>
    /// <returns><c>true</c> if [has content]; otherwise, <c>false</c>.</returns>
    public bool HasContent()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasContent", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "HasContent", "Finish");
      // False by default; nothing here ties it to whether any child elements exist.
      return hasContent;
    }

    /// <summary>
    /// Sets the has content.
    /// </summary>
    /// <param name="hasContent">if set to <c>true</c> [has content].</param>
    public void SetHasContent(bool hasContent)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasContent", "Begin");
      this.hasContent = hasContent;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormXObject", "SetHasContent", "Finish");
    }
  }
}
