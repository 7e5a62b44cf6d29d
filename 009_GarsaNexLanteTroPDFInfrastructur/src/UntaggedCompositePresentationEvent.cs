using CyviDor.Model;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Event for Untagged Tree
    /// </summary>
    public class UntaggedCompositePresentationEvent : CompositePresentationEvent<List<IModelElement>> { }
}
