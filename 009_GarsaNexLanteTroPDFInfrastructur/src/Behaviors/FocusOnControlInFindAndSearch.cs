/*
 * Prism event with a plain string payload passed to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors {
    public class FocusOnControlInFindAndSearch : CompositePresentationEvent<string> { }
}
