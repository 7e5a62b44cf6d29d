/*
 * Table view model contract adding horizontal and vertical linearization, a row listing and linked
 * header creation to a structure view model.
 */
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    public interface ITableViewModel : IStructureViewModel, IMultipleSelection<IStructureViewModel> {
        void LinearizeHorizontally();
        void LinearizeVertically();
        List<IStructureViewModel> GetRows();
        void CreateLinkedHeader();
    }
}
