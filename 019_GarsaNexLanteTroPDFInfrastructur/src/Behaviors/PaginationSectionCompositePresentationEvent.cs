using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    /// <summary>
    /// This event is to notify the ApplyPaginationType ViewModel if it has child elements to create an artifact or not.
    /// Based on this notification it enables the create artifact button
    /// </summary>
    public class PaginationSectionCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
