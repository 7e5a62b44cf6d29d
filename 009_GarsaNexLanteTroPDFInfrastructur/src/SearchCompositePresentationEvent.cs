/*
 * Two Prism events: one hands subscribers an IStructureViewModel, the other a bool.
 */
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class SearchCompositePresentationEvent : CompositePresentationEvent<IStructureViewModel> { }
    public class ClearSearchCompositePresentationEvent : CompositePresentationEvent<bool> { }

}
