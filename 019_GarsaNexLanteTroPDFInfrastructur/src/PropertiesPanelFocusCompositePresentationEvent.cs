namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for choose panel, which should be opened in <see cref="EditorPropertiesView"/>
    /// </summary>
    public class PropertiesPanelFocusCompositePresentationEvent : CompositePresentationEvent<bool> { }
}
