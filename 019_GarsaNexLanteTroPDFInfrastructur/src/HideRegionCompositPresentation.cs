namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for hiding a region.
    /// </summary>
    public class HideRegionCompositPresentation : CompositePresentationEvent<object> { }
}
