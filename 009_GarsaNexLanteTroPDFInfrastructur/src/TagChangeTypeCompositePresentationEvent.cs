using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Tag Change Type
    /// </summary>
    public class TagChangeTypeCompositePresentationEvent : CompositePresentationEvent<TagChangeType> { }
}
