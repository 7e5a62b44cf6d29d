using CyviDor.Model;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Node of the structure tree, with links to both a structure parent and a PDF parent.
    /// </summary>
    public interface IStructureElement
    {
        /// <summary>
        /// List of children of current structure element
        /// </summary>
        ObservableCollection<IStructureElement> Children { get; set; }

        /// <summary>
        /// Retrive associated model element
        /// </summary>
        IModelElement ModelElement { get; }

        /// <summary>
        /// Id of associated Model element
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Parent structure element
        /// </summary>
        IStructureElement StructureParent { get; set; }

        /// <summary>
        /// Separate from StructureParent: this links to the PDF element, not to the structure node.
        /// </summary>
        PDFElement Parent { get; set; }

        /// <summary>
        /// Checks possibility to add element as a child
        /// </summary>
        /// <param name="element">element to check</param>
        bool CanBeMyChild(IStructureElement element);

        /// <summary>
        /// Remove chield
        /// </summary>
        bool RemoveChild(IStructureElement iStructureElement);

        /// <summary>
        /// Adds child at the end of children list
        /// </summary>
        /// <param name="iStructureElement">child to append</param>
        void AppendChildElement(IStructureElement iStructureElement);

        /// <summary>
        /// Inserts child element after referece child
        /// </summary>
        /// <param name="newChild">New child</param>
        /// <param name="refChild">Reference element</param>
        void InsertChildElementAfter(IStructureElement newChild, IStructureElement refChild);

        /// <summary>
        /// Inserts child element before referece child
        /// </summary>
        /// <param name="newChild">New child</param>
        /// <param name="refChild">Reference element</param>
        void InsertChildElementBefore(IStructureElement newChild, IStructureElement refChild);

        /// <summary>
        /// Inserts child element at specific index
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="child">New element</param>
        void InsertChildAt(int index, IStructureElement child);
    }
}
