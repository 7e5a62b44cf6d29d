using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model
{
  /// <summary>
  /// A page element.
  /// </summary>
  public interface IPage : IEnumerableModelElement
  {
    /// <summary>Indicates to the artifacts on this page.</summary>
    /// <remarks>There will always be at least one {@link IArtifact} element child.</remarks>
    IArtifacts GetArtifacts();

    /// <summary>Indicates to the annotations on this page.</summary>
    IAnnotations GetAnnotations();

    /// <summary>The page number.</summary>
    /// A value of -1 indicates that the page number has not been set.
    int GetNumber();

    /// <summary>Sets the page number.</summary>
    void SetNumber(int newNumber);

    /// <summary>The tabs attribute.</summary>
    /// <summary>A value of null indicates that the tabs attribute has not been set.</summary>
    string GetTabs();

    /// <summary>Sets the tabs.</summary>
    void SetTabs(string newTabs);

    /// <summary>The MediaBox.</summary>
    ASFixedRect GetMediaBox();

    /// <summary>The CropBox.</summary>
    ASFixedRect GetCropBox();

    /// <summary>The BleedBox.</summary>
    ASFixedRect GetBleedBox();

    /// <summary>The ArtBox.</summary>
    ASFixedRect GetArtBox();

    /// <summary>The TrimBox.</summary>
    ASFixedRect GetTrimBox();

    /// <summary>The duration.</summary>
    /// <summary>A value of -1 indicates that the duration attribute has not been set.</summary>
    double GetDuration();

    /// <summary>Indicates if the page has a transition.</summary>
    bool HasTransition();

    /// <summary>Sets the media box.</summary>
    void SetMediaBox(ASFixedRect newMediaBox);

    /// <summary>Sets the crop box.</summary>
    void SetCropBox(ASFixedRect newCropBox);

    /// <summary>Sets the bleed box.</summary>
    void SetBleedBox(ASFixedRect newBleedBox);

    /// <summary>Sets the art box.</summary>
    void SetArtBox(ASFixedRect newArtBox);

    /// <summary>Sets the trim box.</summary>
    void SetTrimBox(ASFixedRect newTrimBox);

    /// <summary>Sets the transition duration.</summary>
    void SetDuration(double duration);

    /// <summary>Sets the has transition value.</summary>
    void SetHasTransition(bool hasTransition);

    /// <summary>Gets the original rotation.</summary>
    short GetOriginalRotate();

    /// <summary>Sets the original rotation.</summary>
    void SetOriginalRotate(short originalRotate);
  }
}
