/*
 * Represents the collection of threads as an enumerable model element, with AppendThread adding
 * each Thread as a child node. The argument arrives as the IThread interface but is cast to the
 * concrete Thread class for AppendChild, and the returned node is cast back to IThread. Begin and
 * Finish log entries surround the append.
 */
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public sealed class Threads : EnumerableModelElement, IInternalThreads
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Threads);

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public Threads(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "Threads",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "Threads",
          "Finish");
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Gets the type of this element. See <see cref="ElementType"/>
    /// </summary>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "GetElementType",
          "Finish");
      return ElementType.Threads;
    }
    #endregion

    #region IThreads
    public IThread AppendThread(IThread thread)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "AppendThread",
          "Begin");
      // Only Thread instances pass the cast. Any other IThread implementation throws
      // InvalidCastException, so nothing is appended and no Finish entry is logged.
      IThread res = (IThread)(this.AppendChild((Thread)thread));
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Threads",
          "AppendThread",
          "Finish");
      // Returns the node that AppendChild reports as appended.
      return res;
    }
    #endregion
  }
}
