using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  /// <summary>
  /// Simple font variant that adds no attributes to SimpleFont. It differs only in the element type
  /// it reports.
  /// </summary>
  internal class TrueTypeFont : SimpleFont, ITrueTypeFont
  {
    #region Constant and Static Data Fields

    #region ELEMENT
    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.TrueTypeFont);
    #endregion

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public TrueTypeFont(IInternalModel model) : base(ModelElementTypeName, model) { }
    #endregion

    #region Overrides
    /// <summary>
    /// Gets the type of this element. See <see cref="ElementType"/>
    /// </summary>
    public override ElementType GetElementType()
    {
      return ElementType.TrueTypeFont;
    }
    #endregion
  }
}
