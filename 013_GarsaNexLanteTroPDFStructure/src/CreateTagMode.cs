/*
 * Declares three placement choices, parent, sibling or child, with no logic attached.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    internal enum CreateTagMode
    {
        AsParent,
        AsSibling,
        AsChild
    }
}
