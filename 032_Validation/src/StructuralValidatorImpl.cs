namespace Validation
{
    /// <summary>
    /// This adds nothing to ValidatorImpl; it exists so structural validators can be recognized by
    /// their base type.
    /// </summary>
    abstract class StructuralValidatorImpl : ValidatorImpl
    {
        /// <summary>
        /// Construct new instance.
        /// </summary>
        public StructuralValidatorImpl() : base()
        {
        }

    }
}
