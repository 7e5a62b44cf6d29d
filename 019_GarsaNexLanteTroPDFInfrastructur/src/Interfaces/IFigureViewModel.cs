using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Represent Figure object in PDF
    /// </summary>
    public interface IFigureViewModel : IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Create caption for Figure
        /// </summary>
        void CreateCaption();
    }
}
