using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Event for Last Selected Model
    /// </summary>
    public class LastSelectedTagCompositePresentationEvent : CompositePresentationEvent<IStructureViewModel> { }
}
