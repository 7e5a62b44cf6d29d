/*
 * Small enums for search scope, comparison operator, search timing and logical combination, plus
 * one interface that shows a tag property region.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    public enum Options
    {
        Document,
        Page,
        Selection
    }

    public enum Operator
    {
        Equal,
        NotEqual
    }

    public enum SearchMode
    {
        Instant,
        Delayed
    }

    public interface IEditorOperations
    {
        void ShowTagPropertyRegion();
    }

    public enum LogicalOperationType
    {
        AND,
        OR
    }
}
