/*
 * Classifies a basic page element as text run, annotation, path, XObject, shading, form XObject or
 * image.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum BasicElementType
    {
        Textrun,
        Annotation,
        Path,
        XObject,
        Shading,
        FormXObject,
        Image
    }
}
