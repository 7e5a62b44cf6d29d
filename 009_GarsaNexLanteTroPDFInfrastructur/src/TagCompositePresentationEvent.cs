using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Model Element Update
    /// </summary>
    public class TagCompositePresentationEvent : CompositePresentationEvent<List<ITag>> { }
}
