/*
 * Two kinds of link destination: a local URL or a named destination.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum Destination
    {
         LocalURL,
         NamedDestination
    }
}
