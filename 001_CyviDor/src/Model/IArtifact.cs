/*
 * Contract for an artifact element that is also an enumerable container of model elements, with
 * attached, subtype and type strings and two artifact switches.
 */
namespace CyviDor.Model
{
    public interface IArtifact : IModelElementContainer, IEnumerableModelElement, IModelElement, System.Collections.IEnumerable, IPageContentElement, IPageElement, IOptionalContentGroupMember
    {
        string GetAttached();

        string GetSubtype();

        string GetArtifactType();

        bool IsActualArtifact();

        bool IsActualArtifactWithNestedTaggedContainer();

        void SetActualArtifactWithNestedTaggedContainer(bool actualArtifactWithNestedTaggedContainer);

        void SetActualArtifact(bool actualArtifact);

        void SetAttached(string newAttached);

        void SetSubtype(string newSubtype);

        void SetArtifactType(string newType);
    }
}
