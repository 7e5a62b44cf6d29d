/*
 * Destination contract: fit type, page number and page type, and nullable left, right, bottom, top
 * and zoom values, where null stays distinct from zero.
 */
namespace CyviDor.Model
{
    public interface IDestination : IModelElement
    {
        string GetFitType();

        void SetFitType(string fitType);

        int GetPageNumber();

        void SetPageNumber(int pageNo);

        PageType GetPageType();

        void SetPageType(PageType pageType);

        int? GetLeft();

        void SetLeft(int? left);

        int? GetRight();

        void SetRight(int? right);

        void SetBottom(int? bottom);

        int? GetBottom();

        void SetTop(int ? top);

        int? GetTop();

        float? GetZoom();

        void SetZoom(float? zoom);

        /// <summary>
        /// Redeclaring ToString puts it in the contract; a class's public object.ToString override
        /// satisfies it.
        /// </summary>
        string ToString();
    }
}
