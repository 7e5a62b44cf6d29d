namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Interfaces;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for search of tags in structure.
    /// </summary>
    public class SearchCompositePresentationEvent : CompositePresentationEvent<IStructureViewModel> { }
}
