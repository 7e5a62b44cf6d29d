namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using System;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for hide/show bookmark  <see cref="Navigation.BookmarkView"/> .
    /// </summary>
    public class EditingBookmarkCompositePresentationEvent : CompositePresentationEvent<Boolean> { }
}
