/*
 * Prism event type that hands subscribers a bool payload.
 */
using Microsoft.Practices.Prism.Events;
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class EmptyStandardResultsPresentationEvent : CompositePresentationEvent<bool> { }
}
