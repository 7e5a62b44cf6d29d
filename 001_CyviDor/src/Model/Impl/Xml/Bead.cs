/*
 * Represents a bead as a page element whose XML element name comes from ModelUtil for
 * ElementType.Bead, and which reports that same ElementType back. Apart from passing the name and
 * owner model to PageElement, the constructor and GetElementType only write Begin and Finish
 * entries to the action logger. All attribute handling is inherited.
 */
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public class Bead : PageElement, IBead
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil
                                                         .GetElementTypeName(ElementType.Bead);

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public Bead(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Bead",
          "Bead",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Bead",
          "Bead",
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
          "Bead",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Bead",
          "GetElementType",
          "Finish");
      // Matches the ElementType that ModelElementTypeName is built from, so the element's name and
      // its reported type agree.
      return ElementType.Bead;
    }
    #endregion
  }
}
