/*
 * Abstract base holding what every page element shares: the number of the page it lies on, a
 * bounding box and an optional flag. Subclasses pass their type name through the constructor. The
 * accessors read and write these fields, logging through the action logger except in GetBBox.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Obj
{
  public abstract class PageElement : ModelElement, IPageElement
  {
    //attribute names
    public static readonly string PageNumAttributeName = Page.PageNumAttributeName;
    /// <summary>
    /// PageNumAttributeName above reuses Page's key, so page elements and pages spell the
    /// page-number attribute the same way.
    /// </summary>
    public static readonly string BBoxAttributeName = "BBox";
    public static readonly string OptionalAttributeName = "optional";

    public PageElement(string localName, Common.IInternalModel model) : base(localName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "PageElement", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "PageElement", "Finish");
    }

    // IPageElement
    public int GetPageNumber()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "GetPageNumber", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "GetPageNumber", "Finish");
      return pageNum;
    }

    public void SetPageNumber(int newNumber)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetPageNumber", "Begin");
      pageNum = newNumber;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetPageNumber", "Finish");
    }

    public ASFixedRect GetBBox()
    {
      return this.bbox;
    }

    public void SetBBox(ASFixedRect newBBox)
    {
      // Log entries for this method appear under "SetBoundingBox", not "SetBBox".
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetBoundingBox", "Begin");
      bbox = newBBox;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetBoundingBox", "Finish");
    }

    public bool IsOptional()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "IsOptional", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "IsOptional", "Finish");
      return optional;
    }

    public void SetOptional(bool optional)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetOptional", "Begin");
      this.optional = optional;
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageElement", "SetOptional", "Finish");
    }

    /// <summary>
    /// Protected so subclasses can reach the box directly. A new element's box is a
    /// default-constructed ASFixedRect.
    /// </summary>
    protected ASFixedRect bbox = new ASFixedRect();

    private bool optional;
    /// <summary>
    /// -1 until SetPageNumber runs, and optional starts false.
    /// </summary>
    private int pageNum = -1;
  }
}
