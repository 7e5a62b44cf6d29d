using CyviDor.Model;
using PropertyTools;
using System.Collections.Generic;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Untagged content node with its own parent and child links.
    /// </summary>
    public interface IUntaggedViewModel: IDragSource, IDropTarget, IMultipleSelection<IUntaggedViewModel>, ITreeModel
    {
        // IsSelected, IsExpanded and IsUserSelected come from both ITreeModel and IMultipleSelection; one member each.
        new bool IsSelected { get; set; }
        new bool IsExpanded { get; set; }
        new bool IsUserSelected { get; set; }

        /// <summary>
        /// Generic MultipleSelectionService
        /// </summary>
        MultipleSelection<IUntaggedViewModel> MultipleSelectionService { get; }

        /// <summary>
        /// True when selection came from the physical list.
        /// </summary>
        bool SelectedFromPhysical { get; set; }

        /// <summary>
        /// Element path
        /// </summary>
        string TreePath { get; }

        /// <summary>
        /// Same member as the Parent in IMultipleSelection, so one property serves both.
        /// </summary>
        IUntaggedViewModel Parent { get; set; }

        /// <summary>
        /// Element shapes etc.
        /// </summary>
        PDFElement PDFElement { get; }

        /// <summary>
        /// PDF Element type (Path, image, basicAnnotation, etc.)
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Element image
        /// </summary>
        ImageSource Image { get; }

        /// <summary>
        /// Element page number
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// Context menu options
        /// </summary>
        List<Operation> MenuOptions { get; }

        /// <summary>
        /// Inserts element in specific position
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="cvm">element to insert</param>
        void InsertViewAt(int index, IUntaggedViewModel cvm);

        /// <summary>
        /// Appends element at the end of children list
        /// </summary>
        /// <param name="cvm">Element to append</param>
        void AppendToView(IUntaggedViewModel cvm);

        /// <summary>
        /// clears all children and decrease element for one level
        /// </summary>
        void ClearAll();

        /// <summary>
        /// Parse children which ref to PDF Annotation and detach them from annotation and clear them
        /// </summary>
        void DetachAndClear();
    }
}
