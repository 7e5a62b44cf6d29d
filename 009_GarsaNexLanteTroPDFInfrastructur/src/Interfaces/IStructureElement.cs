using System.Collections.ObjectModel;
using CyviDor.Model;


namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    /// <summary>
    /// Provides an interface for StructureElement class.
    /// </summary>
    public interface IStructureElement {

        /// <summary>
        /// Gets the child structure element collection.
        /// </summary>
        ObservableCollection<IStructureElement> Children { get; set; }
        /// <summary>
        /// Read-only, unlike the parent links below.
        /// </summary>
        IModelElement ModelElement { get; }

        /// <summary>
        /// Gets the element ID number.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// StructureParent and Parent are separate links of different types, and nothing here keeps
        /// them consistent.
        /// </summary>
        IStructureElement StructureParent { get; set; }

        PDFElement Parent { get; set; }
    }
}
