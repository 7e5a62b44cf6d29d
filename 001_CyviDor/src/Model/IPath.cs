namespace CyviDor.Model
{
  /// <summary>A path element.</summary>
  /// <remarks>A path element is created from a path that is found inside the content of a PDF page. A path is made up of
  /// path construction operators and a path painting operator that describes how the path should be rendered to the device
  /// space. In short, the path construction portion defines a graphical shape and the path painting portion indicates how to
  /// draw the shape. Generally, a shape will be closed from a start and end point, but it does not have to be. A closed shape
  /// is one where the start and end points are equal.
  /// </remarks>
  public interface IPath : IPageContentElement
  {
    /// <summary>Nothing besides that defined by the parent interface.</summary>
  }
}
