using System.Windows.Media;
using CyviDor.Factories;
using CyviDor.Model;
using PdfTables.AccSDK;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface for UntaggedViewModel class.
    /// </summary>
    public interface IUntaggedViewModel : IMultipleSelection<IUntaggedViewModel> 
    {
        /// <summary>
        /// Gets the MultipleSelection service.
        /// </summary>
        MultipleSelection<IUntaggedViewModel> MultipleSelectionService { get; }

        /// <summary>
        /// Gets a value that indicates the state of SelectedFromPhysical.
        /// </summary>
        bool SelectedFromPhysical { get; set; }
       
        /// <summary>
        /// Gets the TreePath.
        /// </summary>
        string TreePath { get; }

        /// <summary>
        /// Gets the PDFElement that is represented by instance of the UntaggedViewModel.
        /// </summary>
        PDFElement PDFElement { get; }

        /// <summary>
        /// Gets the PDFElement Type.
        /// Text - for PDFTextrun
        /// Annot - for Annotation
        /// Artifact - for Artifact
        /// Image - for Image
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the ImageSource corresponding to the current state of PDFElement.
        /// </summary>
        ImageSource Image { get; }


        /// <summary>
        /// Page number
        /// </summary>
        int PageNumber { get; }
    }
}
