namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for hide or show table editor.
    /// </summary>
    public class ChangeVisibleTableEditorCompositPresentation : CompositePresentationEvent<bool>
    {
    }
}
