namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for choose reload needed table.
    /// </summary>
    public class ReloadTableCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
