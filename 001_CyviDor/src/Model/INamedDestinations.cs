/*
 * Model container that looks up a named destination by name.
 */
namespace CyviDor.Model
{
    public interface INamedDestinations : IModelElementContainer
    {
        INamedDestination GetNamedDestinationForName(string name);
    }
}
