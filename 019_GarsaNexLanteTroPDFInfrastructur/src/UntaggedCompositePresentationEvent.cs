namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using System.Collections.Generic;
    using CyviDor.Model;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Composite event used for untagging operation 
    /// </summary>
    public class UntaggedCompositePresentationEvent : CompositePresentationEvent<List<IModelElement>> { }
}
