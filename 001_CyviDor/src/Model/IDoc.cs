/*
 * Exposes the document element's parts along with the view and file settings the document was
 * opened with. The matching setters for the plain values are on IInternalDoc, so code holding only
 * an IDoc can read them but not change them. IModel also offers the page count and several of
 * these settings.
 */
namespace CyviDor.Model
{
  /// <summary>
  /// The document element: metadata, fonts, bookmarks, role map, pages and tags.
  /// </summary>
  public interface IDoc : IEnumerableModelElement
  {
    string GetSessionID();
    IMetaData GetMetadata();
    IFonts GetFonts();
    IBookmarks GetBookmarks();
    IRoleMap GetRoleMap();
    IUntaggedContent GetUntaggedContent();
    ITags GetTags();
    int GetNumberOfPages();
    string GetAcrobatFilePath();
    string GetPdfVersion();
    int GetOriginalLayoutMode();
    int GetOriginalZoom();
    int GetOriginalZoomType();
    int GetOriginalRotate();
    IOptionalContentConfig GetDefaultOptionalContentConfig();
    IOptionalContentConfigs GetOptionalContentConfigs();
    bool HasOptionalContentProperties();
    bool HasDefaultOptionalContentConfig();
    IThreads GetThreads();
    INamedDestinations GetNamedDestinations();
  }
}
