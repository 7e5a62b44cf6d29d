using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Event for Reload table
    /// </summary>
    public class ReloadTableCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
