/*
 * Represents an external object placed on page content as an XML element with two yes/no flags.
 * Init adds two attributes, both empty: one for optional content group membership, whose name
 * comes from OptionalContentGroupMember, and one for images. The paired get and set methods store
 * true as "1" and false as "0". A flag read before it is set reports false.
 */
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class XObject : PageContentElement, IXObject
  {
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.XObject);
    public static readonly string ImageAttributeName = "image";

    public XObject(CyviDor.Model.Impl.Common.IInternalModel model)
      : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "XObject", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "XObject", "Finish");
    }

    protected override void Init(CyviDor.Model.Impl.Common.IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "Init", "Begin");
      base.Init(model);
      // The attribute name is taken from OptionalContentGroupMember, so this element uses the
      // spelling defined there.
      SetAttribute(OptionalContentGroupMember.OptionalContentGroupMemberAttributeName, string.Empty);
      SetAttribute(ImageAttributeName, string.Empty);
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "Init", "Finish");
    }
    
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "GetElementType", "Finish");
      return ElementType.XObject;
        }

    public bool IsOptionalContentGroupMember()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Begin");
      // Requires an exact match with "1". The empty value from Init and any other text read as
      // false.
      bool result = Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Finish");
      return result;
    }

    public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Begin");
      // Writes "1" or "0". IsOptionalContentGroupMember returns true only for "1".
      Attributes[OptionalContentGroupMember.OptionalContentGroupMemberAttributeName].Value
        = optionalContentGroupMember ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Finish");

    }

    public bool IsImage()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Begin");
      // Follows the same rule as the group flag: only "1" marks the object as an image.
      bool result = Attributes[ImageAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "IsOptionalContentGroupMember", "Finish");
      return result;
    }

    public void SetImage(bool representsImage)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Begin");
      // Overwrites the empty value from Init. False is written as "0" rather than restored to
      // empty, though both read back as false.
      Attributes[ImageAttributeName].Value
        = representsImage ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "XObject", "SetOptionalContentGroupMember", "Finish");

    }
  }
}
