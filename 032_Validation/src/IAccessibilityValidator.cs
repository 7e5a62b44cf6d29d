namespace Validation
{
    /// <summary>
    /// A validator of accessibility checks; run through IValidator like the other validators.
    /// </summary>
    public interface IAccessibilityValidator : IValidator
    {
    }
}
