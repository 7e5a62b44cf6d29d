/*
 * Prism event that publishes a single boolean flag to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class SelectionCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
