namespace CyviDor.Model
{
  /// <summary>A shading element.</summary>
  /// <remarks>A shading element is equivalent to what might be termed a "fully-shaded area" of content in the content
  /// stream of a PDF page. As such, only the <i>sh</i> operator is supported as a shading element.</remarks>
  public interface IShading : IPageContentElement
	{
  }
}
