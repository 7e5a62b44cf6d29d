using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model
{
  /// <summary>
  /// A page element.
  /// </summary>
  public interface IPageElement : IModelElement
  {
    /// <summary>The page number.</summary>
    /// A value of -1 indicates that the page number has not been set.
    int GetPageNumber();

    /// <summary>Sets the page number.</summary>
    void SetPageNumber(int newNumber);

    /// <summary>The BBox.</summary>
    ASFixedRect GetBBox();

    /// <summary>Sets the BBox.</summary>
    void SetBBox(ASFixedRect newBBox);

    /// <summary>Indicates if the element was optional in the original PDF.</summary>
    bool IsOptional();

    /// <summary>Sets the optional flag.</summary>
    void SetOptional(bool optional);
  }
}
