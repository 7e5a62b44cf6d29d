/*
 * Represents an internal text element as a page-content container whose readable content is its
 * inner text. GetText returns the inherited InnerText, so the text comes from the element's
 * content and no attribute is involved. Init adds nothing beyond the base setup. The IText data
 * accessors always throw, so callers must use GetText.
 */
using System.Xml;
using System;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class InternalText : PageContentElementContainer, IInternalText
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.InternalText);

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public InternalText(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "InternalText",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "InternalText",
          "Finish");
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Gets the type of this element. See <see cref="ElementType"/>
    /// </summary>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "GetElementType",
          "Finish");
      return ElementType.InternalText;
    }
    #endregion

    #region Init and relocated methods from ModelElement
    /// <summary>
    /// Default Init-Implementation.
    /// </summary>
    protected override void Init(IInternalModel model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "Init",
          "Begin");
      // Only the base setup runs; unlike the attribute-bearing elements, no attributes are created
      // here.
      base.Init(model);
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "Init",
          "Finish");
    }
    #endregion

    #region IInternalText
    /// <summary>
    /// Fetch text.
    /// </summary>
    /// <returns>The text as string.</returns>
    public string GetText()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "GetText",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "InternalText",
          "GetText",
          "Finish");
      // Nothing is cached; the inherited InnerText is returned directly.
      return InnerText;
    }
    #endregion

    #region IText
    /// <summary>
    /// Always throws NotSupportedException; data access through IText has no implementation on this
    /// type.
    /// </summary>
    public object GetData()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Always throws NotSupportedException before anything is changed, so the content cannot be
    /// replaced through IText.
    /// </summary>
    public void SetData(object data)
    {
      throw new NotSupportedException();
    }
    #endregion
  }
}
