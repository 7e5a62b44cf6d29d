using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  /// <summary>
  /// Simple font variant with no attributes of its own. Only the reported element type
  /// distinguishes it from the other simple fonts.
  /// </summary>
  public class Type1Font : SimpleFont, IType1Font
  {
    #region Constant and Static Data Fields

    #region ELEMENT
    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Type1Font);
    #endregion
    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public Type1Font(IInternalModel model) : base(ModelElementTypeName, model) { }
    #endregion

    #region Overrides
    /// <summary>
    /// Gets the type of this element. See <see cref="ElementType"/>
    /// </summary>
    public override ElementType GetElementType()
    {
      return ElementType.Type1Font;
    }
    #endregion
  }
}
