// Replaces the drag/drop contracts of the PropertyTools library that the tree view models implement.
namespace PropertyTools
{
    /// <summary>Where dropped nodes go relative to the target; the view models give each member its meaning.</summary>
    public enum DropPosition
    {
        Undefined,
        Add,
        Inside,
        Into,
        Over,
        Body,
        Node,
        Child,
        Deep,
        Append,
        Before,
        After,
        Below,
        BelowIsChild,
        InsertBefore,
        InsertAfter,
        BeforeParent,
        AfterParent,
        BeforeElement
    }

    public interface IDragSource
    {
        bool IsDraggable { get; }

        /// <summary>Removes the node from its parent.</summary>
        void Detach();
    }

    public interface IDropTarget
    {
        bool CanDrop(object node, DropPosition mode, bool copy = false);

        void Drop(object node, DropPosition mode, bool copy = false);
    }
}
