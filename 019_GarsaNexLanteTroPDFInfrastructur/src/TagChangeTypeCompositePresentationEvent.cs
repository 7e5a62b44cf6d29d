namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using CyviDor.Model;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event responsible for change type in <see cref="Tags.TagEditorView"/>.
    /// </summary>
    public class TagChangeTypeCompositePresentationEvent : CompositePresentationEvent<TagChangeType> { }
}
