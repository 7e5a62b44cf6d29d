/*
 * Wraps a structure element with its parent via the base view model and adds one settable header
 * scope value.
 */
using GarsaNex.LanteTro.PDF.Structure.ModelViewProxyAdapters;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.Structure {
    public class TableHeaderCellViewModel : StructureElementViewModel, GarsaNex.LanteTro.PDF.Infrastructure.Interfaces.IStructureViewModel, IMultipleSelection<IStructureViewModel> {

        /// <summary>
        /// Forwards both arguments unchanged to the base constructor and does no setup of its own.
        /// </summary>
        public TableHeaderCellViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent) {
        }

        /// <summary>
        /// Not set here, so it keeps its default until a caller assigns it.
        /// </summary>
        public TableHeaderScope VirtualScope { get; set; }

    }
}
