/*
 * Abstract base for page elements that carry an optional-content-group membership flag. Subclasses
 * supply their own element name through the constructor, and Init adds the ocgMember attribute as
 * an empty string after the PageElement setup. The flag is written as "1" or "0" and read as true
 * only for "1". An element therefore reads as a non-member until
 * SetOptionalContentGroupMember(true) is called.
 */
using System;
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public abstract class OptionalContentGroupMember : PageElement,
      IOptionalContentGroupMember
  {
    #region Constant and Static Data Fields
    #region ATTRIBUTES
    public static readonly string OptionalContentGroupMemberAttributeName = "ocgMember";
    #endregion
    #endregion

    #region Class construction
    public OptionalContentGroupMember(string localName, IInternalModel model)
        : base(localName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "OptionalContentGroupMember",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "OptionalContentGroupMember",
          "Finish");
    }
    #endregion

    #region Public methods

    #region Init and relocated methods from ModelElement
    /// <summary>
    /// A subclass that overrides Init must call this base version, or no ocgMember attribute is
    /// created for the flag methods to index.
    /// </summary>
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "Init",
          "Begin");
      base.Init(model);

      // Attributes
      SetAttribute(OptionalContentGroupMemberAttributeName, String.Empty);
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "Init",
          "Finish");
    }
    #endregion

    #region IOptionalContentGroupMember
    public bool IsOptionalContentGroupMember()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "IsOptionalContentGroupMember",
          "Begin");
      // Empty text from Init, "0" and any other value all read as false.
      bool ret = Attributes[OptionalContentGroupMemberAttributeName].Value == "1";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "IsOptionalContentGroupMember",
          "Finish");
      return ret;
    }

    public void SetOptionalContentGroupMember(bool optionalContentGroupMember)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "SetOptionalContentGroupMember",
          "Begin");
      // Stores "1" or "0", the two values IsOptionalContentGroupMember distinguishes.
      Attributes[OptionalContentGroupMemberAttributeName].Value = optionalContentGroupMember ? "1" : "0";
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "OptionalContentGroupMember",
          "SetOptionalContentGroupMember",
          "Finish");
    }
    #endregion
    #endregion
  }
}
