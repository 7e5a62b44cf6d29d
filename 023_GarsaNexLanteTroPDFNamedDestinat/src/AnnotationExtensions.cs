using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// Deleting an annotation (a link that points at a deleted destination) removes it from the
    /// container that holds it, its page's annotations.
    /// </summary>
    internal static class AnnotationExtensions
    {
        public static void Delete(this IAnnotation annotation)
        {
            if (annotation.GetParent() is IModelElementContainer container)
            {
                container.RemoveChildElement(annotation);
            }
        }
    }
}
