/*
 * Registry and ordering strings plus a nullable supplement, where null stays distinct from zero.
 */
namespace CyviDor.Model
{
    public interface ICIDSystemInfo : IModelElement
    {
        string GetRegistry();

        void SetRegistry(string registry);

        string GetOrdering();

        void SetOrdering(string ordering);

        int? GetSupplement();

        void SetSupplement(int? supplement);
    }
}
