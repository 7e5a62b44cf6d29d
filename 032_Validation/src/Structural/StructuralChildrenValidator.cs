/*
 * Empty subclass of StructuralValidatorImpl; RubyStructural derives from it.
 */
namespace Validation.Structural
{
    internal class StructuralChildrenValidator : StructuralValidatorImpl
    {
    }
}
