/*
 * Header scope for a table cell: column, row, both or none.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum TableHeaderScope
    {
        Column,
        Row,
        Both,
        None
    }
}
