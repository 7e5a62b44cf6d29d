using PropertyTools;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Represent Table in PDF
    /// </summary>
    public interface ITableViewModel : IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Linearize table horizontally
        /// </summary>
        void LinearizeHorizontally();

        /// <summary>
        /// Linearize table vertically
        /// </summary>
        void LinearizeVertically();

        /// <summary>
        /// Returns collection of rows
        /// </summary>
        /// <returns>Collection of rows</returns>
        List<IStructureViewModel> GetRows();

        /// <summary>
        /// Creates headers and link per single row and column scope
        /// </summary>
        /// <param name="isOneLevel">true if horizontal headers, false if vertical</param>
        void CreateLinkedHeader(bool isOneLevel = true);
    }
}
