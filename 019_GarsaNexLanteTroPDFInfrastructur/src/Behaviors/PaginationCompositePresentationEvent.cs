using Microsoft.Practices.Prism.Events;
using PropertyTools;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    /// <summary>
    /// Event to fire when the pagination is   added to the region.
    /// Through this event the pagination section is enabled and passes the drag drop information from the ChoosePaginationViewModel to the the ApplyPaginationTypeViewModel
    /// </summary>
    public class PaginationCompositePresentationEvent : CompositePresentationEvent<Pagination> { }

    /// <summary>
    /// Drag sources for annotations and artifacts, plus the page number and whether it is a header;
    /// the lists can be null when unset.
    /// </summary>
    public class Pagination
    {
        public List<IDragSource> AnnotDragSource { get; set; }
        public List<IDragSource> ArtifactDragSource { get; set; }
        public int PageNum { get; set; }
        public bool IsHeader { get; set; }
    }
}
