/*
 * Kinds of basic page content element, numbered from Textrun as zero.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure {
    public enum BasicElementType {
        Textrun,
        Annotation,
        Path,
        XObject,
        Shading,
        FormXObject,
        Image
    }
}
