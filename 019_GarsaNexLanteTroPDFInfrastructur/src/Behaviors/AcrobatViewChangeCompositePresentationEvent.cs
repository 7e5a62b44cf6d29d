/*
 * Prism event whose subscribers receive a PageViewHandler.PageViewUpdate payload when it is
 * published.
 */
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class AcrobatViewChangeCompositePresentationEvent : CompositePresentationEvent<PageViewHandler.PageViewUpdate>
    {
    }
}
