/*
 * Stores a form tag's role, checked state and description as strings. Whether a description is
 * present is a separate flag with its own setter.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Form tags.
  /// </summary>
  public interface IFormTagExtendedAttributes : IModelElementExtendedAttributes
  {
    string GetRole();
    string GetChecked();
    string GetDescription();
    void SetRole(string role);
    void SetChecked(string newChecked);
    void SetDescription(string description);
    bool HasDescription();
    void SetHasDescription(bool hasDescription);
  }
}
