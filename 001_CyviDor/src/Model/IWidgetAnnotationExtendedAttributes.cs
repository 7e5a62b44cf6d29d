/*
 * Stores a form field widget's tooltip, parent identifier, field type, name and flags. The tooltip
 * and field name each have a presence flag set apart from the value.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Widget annotations.
  /// </summary>
  public interface IWidgetAnnotationExtendedAttributes : IModelElementExtendedAttributes
  {
    string GetTooltip();
    string GetWidgetAnnotationParentIdentifier();
    string GetFieldType();
    void SetTooltip(string tooltip);
    void SetWidgetAnnotationParentIdentifier(string widgetAnnotationParent);
    void SetFieldType(string fieldType);
    bool HasTooltip();
    void SetHasTooltip(bool hasTooltip);
    string GetFieldName();
    void SetFieldName(string fieldName);
    bool HasFieldName();
    void SetHasFieldName(bool hasFieldName);
    /// <summary>
    /// The field flags are a single int, so individual flags are bits combined into one value.
    /// </summary>
    void SetFieldFlags(int fieldFlags);
    int GetFieldFlags();
  }
}
