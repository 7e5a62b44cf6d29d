/*
 * Two destination kinds, named and explicit, with implicit values 0 and 1.
 */
namespace CyviDor.Model
{
    public enum DestinationType
    {
        NamedDestination,
        ExplicitDestination
    };
}
