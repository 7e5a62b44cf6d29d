namespace CyviDor.Model
{

  /// <summary>An element that represents content found in the content stream (\c Content) of a PDF page.</summary>
	public interface IPageContentElement : IPageElement
	{
    /// <summary>Nothing besides that defined by the parent interface.</summary>
  }
}
