/*
 * Gives the builder setters for document values that IDoc only reads. These run from the session
 * ID and page count to the original view settings and the optional content presence flags.
 */
namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Document members the builder uses to fill the document element.
  /// </summary>
  public interface IInternalDoc : IDoc
  {
    void SetSessionID(string newSessionID);
    void SetNumberOfPages(int numPages);
    void SetAcrobatFilePath(string acrobatFilePath);
    void SetPdfVersion(string version);
    void SetOriginalLayoutMode(int originalLayoutMode);
    void SetOriginalZoom(int originalZoom);
    void SetOriginalZoomType(int originalZoomType);
    void SetOriginalRotate(int originalRotate);
    void SetHasOptionalContentProperties(bool hasOptionalContentProperties);
    void SetHasDefaultOptionalContentConfig(bool hasDefaultOptionalContentConfig);
  }
}
