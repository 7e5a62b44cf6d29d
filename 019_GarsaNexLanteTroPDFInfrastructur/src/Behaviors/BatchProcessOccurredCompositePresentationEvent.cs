/*
 * Prism event that hands its subscribers a list of IStructureViewModel items when it is published
 * through the event aggregator.
 */
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors
{
    public class BatchProcessOccurredCompositePresentationEvent : CompositePresentationEvent<IList<IStructureViewModel>> { }
}
