/*
 * Prism event whose payload is a list of IStructureViewModel items; subscribers get the list
 * reference the publisher passes, so changes to it are shared.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors {
    public class BatchProcessOccurredCompositePresentationEvent : CompositePresentationEvent<IList<IStructureViewModel>> {
    }
}
