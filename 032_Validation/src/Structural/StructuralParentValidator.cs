/*
 * Empty subclass of StructuralValidatorImpl; adds no members of its own.
 */
namespace Validation.Structural
{
	internal class StructuralParentValidator : StructuralValidatorImpl
	{
	}
}
