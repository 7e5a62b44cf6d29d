
/*
 * Contract for an annotation element: string contents, subtype and title plus hidden and
 * normal-appearance switches, each as a get and set pair.
 */
namespace CyviDor.Model
{
    public interface IAnnotation : IOptionalContentGroupMember, IPageElement, IModelElement, IExtensibleModelElement
    {
        string GetContents();

        string GetSubtype();

        string GetTitle();

        /// <summary>
        /// Kept apart from GetContents; nothing here keeps the flag and the text consistent.
        /// </summary>
        bool HasContents();

        void SetHasContents(bool hasContents);

        bool HasNormalAppearance();

        bool IsHidden();

        void SetContents(string newContent);

        void SetHidden(bool hidden);

        void SetHasNormalAppearance(bool hasNormalAppearance);

        void SetSubtype(string newSubtype);

        void SetTitle(string newTitle);
    }
}
