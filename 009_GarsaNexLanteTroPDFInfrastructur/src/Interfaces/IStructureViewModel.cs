using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    /// <summary>
    /// Provides an interface for StructureViewModel class.
    /// </summary>
    public interface IStructureViewModel : IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Gets the MultipleSelection service.
        /// </summary>
        MultipleSelection<IStructureViewModel> MultipleSelectionService { get; }

        /// <summary>
        /// Gets or sets a value that indicates the state of SelectedFromPhysical.
        /// </summary>
        bool SelectedFromPhysical { get; set; }

        /// <summary>
        /// Gets the TreePath.
        /// </summary>
        string TreePath { get; }

        /// <summary>
        /// Gets the StructureElement Caption.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Gets the StructureElement ToolTip. It shows path.
        /// </summary>
        string ToolTip { get; }

        /// <summary>
        /// Gets the StructureElement Image.
        /// </summary>
        ImageSource Image { get; }

        /// <summary>
        /// StructureElement is settable, so a view model can be rebound to another element.
        /// TreePath and ToolTip are read-only, while Caption can be set.
        /// </summary>
        IStructureElement StructureElement { get; set; }
    }
}
