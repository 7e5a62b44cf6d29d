
/*
 * Extended attributes for bounding box, width, height and placement, all kept as strings, so
 * callers parse and format values themselves.
 */
namespace CyviDor.Model
{
    public interface IBoundedTagExtendedAttributes : IModelElementExtendedAttributes
    {
        string GetBoundingBox();
        string GetWidth();
        string GetHeight();
        string GetPlacement();

        void SetBoundingBox(string boundingBox);
        void SetWidth(string width);
        void SetHeight(string height);
        void SetPlacement(string placement);
    }
}
