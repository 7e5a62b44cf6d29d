/*
 * Font contract adding CID-to-GID map, CID system info and base-font accessors; the new modifier
 * hides any same-named members inherited through IFont, so calls through this interface bind here.
 */
namespace CyviDor.Model
{
    public interface IDescendantCIDFont : IFont
    {
        new bool HasCIDToGIDMap();

        new string GetCIDToGIDMapType();

        new string GetCIDToGIDMap();

        new void SetHasCIDToGIDMap(bool flag);

        new void SetCIDToGIDMapType(string type);

        new void SetCIDToGIDMap(string map);

        new ICIDSystemInfo GetCIDSystemInfo();

        new void SetCIDSystemInfo(ICIDSystemInfo cidSystemInfo);

        string GetBaseFont();

        void SetBaseFont(string baseFont);
    }
}
