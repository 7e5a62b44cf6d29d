namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    /// <summary>
    /// Provides an interface for TagViewModel class.
    /// </summary>
    public interface ITagViewModel : IStructureViewModel, IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Gets a value that indicates presents of logical text.
        /// </summary>
        bool HasLogicalText { get; }

        /// <summary>
        /// Gets or sets the element AltText.
        /// </summary>
        string AltText { get; set; }

        /// <summary>
        /// Gets or sets the element ActualText.
        /// </summary>
        string ActualText { get; set; }

        /// <summary>
        /// Gets or sets the element Expansion text.
        /// </summary>
        string ExpansionText { get; set; }

    }
}
