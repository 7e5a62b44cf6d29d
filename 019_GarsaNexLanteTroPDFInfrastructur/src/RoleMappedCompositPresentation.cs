namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event is responsible for role map in <see cref="Structure.StructurePresenter"/>.
    /// </summary>
    public class RoleMappedCompositPresentation : CompositePresentationEvent<List<String>> { }
}
