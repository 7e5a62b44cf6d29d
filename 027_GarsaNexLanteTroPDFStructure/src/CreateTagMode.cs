/*
 * Four placement choices for a new tag: parent, sibling after, sibling before, or child.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    internal enum CreateTagMode
    {
        AsParent,
        AsSiblingAfter,
        AsSiblingBefore,
        AsChild
    }
}
