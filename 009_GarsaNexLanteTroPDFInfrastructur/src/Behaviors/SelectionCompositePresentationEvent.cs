/*
 * Prism event carrying a single bool value as its payload.
 */
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors {
    public class SelectionCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
