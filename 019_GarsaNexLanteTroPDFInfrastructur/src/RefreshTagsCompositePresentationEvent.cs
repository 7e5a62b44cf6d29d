namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using System.Collections.Generic;
    using Interfaces;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for refresh selected tags in structure.
    /// </summary>
    public class RefreshTagsCompositePresentationEvent : CompositePresentationEvent<List<IStructureViewModel>> { }
}
