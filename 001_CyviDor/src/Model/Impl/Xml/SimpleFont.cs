/*
 * Abstract font base that adds first-char, last-char and widths attributes to Font, and creates
 * the inherited base-font attribute as required. The char codes are stored as integer text and
 * parsed back with XmlConvert. The widths are kept both in a field and as a comma-joined
 * attribute, but GetWidths returns only the field, so widths read back only after SetWidths has
 * been called on the same instance.
 */
using System;
using System.Text;
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public abstract class SimpleFont : Font, ISimpleFont
  {
    #region Constant and Static Data Fields

    #region ATTRIBUTES
    public static readonly string FirstCharAttributeName = "firstChar";
    public static readonly string LastCharAttributeName = "lastChar";
    public static readonly string WidthsAttributeName = "widths";
    #endregion
    #endregion

    #region Instance data fields
    /// <summary>
    /// Holds the array reference passed to SetWidths, not a copy; it is null until then.
    /// </summary>
    protected int?[] _widths = null;
    #endregion

    #region Class construction
    public SimpleFont(string localName, IInternalModel model) : base(localName, model) { }
    #endregion

    #region Public methods

    #region Init and relocated methods from ModelElement
    protected override void Init(IInternalModel model)
    {
      base.Init(model);

      // Required Attributes
      SetAttribute(BaseFontAttributeName, String.Empty);

      // Optional Attributes
      SetAttribute(FirstCharAttributeName, String.Empty);
      SetAttribute(LastCharAttributeName, String.Empty);
      SetAttribute(WidthsAttributeName, String.Empty);
    }
    #endregion

    #region ISimpleFont

    public int? GetFirstChar()
    {
      // A missing, empty or whitespace-only attribute gives null. Any other text goes to
      // XmlConvert.ToInt32, which throws FormatException if the text is not an integer.
      if (Attributes[FirstCharAttributeName] == null || String.IsNullOrWhiteSpace(Attributes[FirstCharAttributeName].Value))
        return null;

      return XmlConvert.ToInt32(Attributes[FirstCharAttributeName].Value);
    }

    public int? GetLastChar()
    {
      if (Attributes[LastCharAttributeName] == null || String.IsNullOrWhiteSpace(Attributes[LastCharAttributeName].Value))
        return null;

      return XmlConvert.ToInt32(Attributes[LastCharAttributeName].Value);
    }

    public int?[] GetWidths()
    {
      return _widths;
    }

    public void SetFirstChar(int? firstChar)
    {
      // A null argument leaves the stored value unchanged, so this method cannot clear an existing
      // first char.
      if (firstChar != null)
        SetAttribute(FirstCharAttributeName, firstChar.ToString());
    }

    public void SetLastChar(int? lastChar)
    {
      if (lastChar != null)
        SetAttribute(LastCharAttributeName, lastChar.ToString());
    }

    public void SetWidths(int?[] widths)
    {
      StringBuilder wids = new StringBuilder();

      if (widths != null)
      {
        _widths = widths;

        int count = widths.Length;

        for (int i = 0; i < count; i++)
        {
          // A null entry adds no text but still gets its separator, so {10, null, 30} becomes
          // "10,,30" and each width keeps its position.
          if (widths[i] != null)
            wids.Append(widths[i].ToString());

          if (i != count - 1)
            wids.Append(',');
        }

        SetAttribute(WidthsAttributeName, wids.ToString());
      }
    }
    #endregion

    #endregion
  }
}
