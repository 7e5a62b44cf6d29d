/*
 * Prism event whose payload is a single string passed to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class FocusOnControlInFindAndSearch : CompositePresentationEvent<string>
    {

    }
}
