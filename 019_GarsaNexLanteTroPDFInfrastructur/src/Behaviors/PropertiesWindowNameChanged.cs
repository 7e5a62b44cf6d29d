/*
 * Prism event that delivers a string payload to its subscribers on publish.
 */
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class PropertiesWindowNameChanged : CompositePresentationEvent<string>
    {
    }
}
