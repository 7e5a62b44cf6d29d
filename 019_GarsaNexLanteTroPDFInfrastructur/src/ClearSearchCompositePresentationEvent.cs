namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for clearing search fields in structure.
    /// </summary>
    public class ClearSearchCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
