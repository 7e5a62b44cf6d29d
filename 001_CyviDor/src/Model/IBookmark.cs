/*
 * Enumerable bookmark container with type, title and a destination typed as object, so callers
 * check its runtime type.
 */
namespace CyviDor.Model
{
    public interface IBookmark : IModelElementContainer, IEnumerableModelElement, IModelElement, System.Collections.IEnumerable
    {
        string GetBookmarkType();

        object GetDestination();

        string GetTitle();

        void SetBookmarkType(string newType);

        void SetDestination(object newDestination);

        void SetTitle(string newTitle);
    }
}
