namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using System.Collections.Generic;
    using CyviDor.Model;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for select tag in structure.
    /// </summary>
    public class TagCompositePresentationEvent : CompositePresentationEvent<List<ITag>> { }
}
