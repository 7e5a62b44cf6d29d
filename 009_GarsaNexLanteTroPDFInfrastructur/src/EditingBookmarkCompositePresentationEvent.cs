using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Event 
    /// </summary>
    public class EditingBookmarkCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
