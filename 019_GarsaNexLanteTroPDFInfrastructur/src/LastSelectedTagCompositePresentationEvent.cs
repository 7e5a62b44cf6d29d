namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Interfaces;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for update <see cref="Tags.TagEditorView"/> in any time when has been changed element's title or element has been changed to another.
    /// </summary>
    public class LastSelectedTagCompositePresentationEvent : CompositePresentationEvent<IStructureViewModel> { }
}
