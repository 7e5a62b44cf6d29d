using CyviDor.Model;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using PropertyTools;
using System.Collections.Generic;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Represent tag object in PDF
    /// </summary>
    public interface IStructureViewModel : IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>, ITreeModel
    {
        // IsSelected, IsExpanded and IsUserSelected come from both ITreeModel and IMultipleSelection; one member each.
        new bool IsSelected { get; set; }
        new bool IsExpanded { get; set; }
        new bool IsUserSelected { get; set; }

        /// <summary>
        /// Multiselection service
        /// </summary>
        MultipleSelection<IStructureViewModel> MultipleSelectionService { get; }

        /// <summary>
        /// Is element selected by selection in left list
        /// </summary>
        bool SelectedFromPhysical { get; set; }

        /// <summary>
        /// Current node path
        /// </summary>
        string TreePath { get; }

        /// <summary>
        /// Caption for tree list
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// ToolTip for tree list
        /// </summary>
        string ToolTip { get; }

        /// <summary>
        /// Tag Icon
        /// </summary>
        ImageSource Image { get; }

        /// <summary>
        /// Current structure element
        /// </summary>
        IStructureElement StructureElement { get; set; }

        /// <summary>
        /// Remove child element and change enable status
        /// </summary>
        /// <param name="structureElementViewModel">element to remove</param>
        bool RemoveChild(IStructureViewModel structureElementViewModel);

        /// <summary>
        /// Options for context menu
        /// </summary>
        List<Operation> MenuOptions { get; }

        /// <summary>
        /// Event representation for confirmation of deleting
        /// </summary>
        InteractionRequest<Confirmation> ConfirmationRequest { get; }

        /// <summary>
        /// Defines is node editing it's caption
        /// </summary>
        bool IsEdite { get; set; }

        /// <summary>
        /// Method fires deleting current node and untagging of all children
        /// </summary>
        void DeleteAndUntagMe();

        /// <summary>
        /// Migrate one level up
        /// </summary>
        void LevelUp();

        /// <summary>
        /// Generate untagged elements from tag
        /// </summary>
        bool GenerateFromTag(IStructureViewModel vm, ElementType type);

        void PropertyChange(string propertyName);

        /// <summary>
        /// Takes an untyped argument.
        /// </summary>
        void CleanupTags(object obj);

        void ClearAll();

        /// <summary>
        /// Moves down by default; pass true to move up.
        /// </summary>
        void Reorder(bool isUp = false);
    }
}
