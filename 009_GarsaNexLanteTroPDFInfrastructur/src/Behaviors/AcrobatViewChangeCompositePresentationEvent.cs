/*
 * Prism event whose payload is a PageViewHandler.PageViewUpdate, sent through the event
 * aggregator.
 */
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors {
    public class AcrobatViewChangeCompositePresentationEvent : CompositePresentationEvent<PageViewHandler.PageViewUpdate> { }
}
