namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Standards event, which reset results. 
    /// </summary>
    public class EmptyStandardResultsPresentationEvent : CompositePresentationEvent<bool> { }
}
