/*
 * Represents a thread as an enumerable model element whose children are beads. AppendBead takes
 * the IBead interface but appends the concrete Bead node. It returns what AppendChild returns,
 * cast back to IBead. Threads appends Thread elements the same way, which gives a Threads, Thread,
 * Bead hierarchy.
 */
using System.Xml;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
  public sealed class Thread : EnumerableModelElement, IInternalThread
  {
    #region Constant and Static Data Fields

    /// <summary>
    /// Element name.
    /// </summary>
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Thread);

    #endregion

    #region Class construction
    /// <summary>
    /// Constructor for creating from factory.
    /// </summary>
    /// <param name="model">Owner-Document.</param>
    public Thread(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Thread",
          "Thread",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Thread",
          "Thread",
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
          "Thread",
          "GetElementType",
          "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Thread",
          "GetElementType",
          "Finish");
      return ElementType.Thread;
    }
    #endregion

    #region IThread
    public IBead AppendBead(IBead bead)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Thread",
          "AppendBead",
          "Begin");
      // An IBead that is not a Bead instance makes the cast throw InvalidCastException before the
      // append, and then no Finish entry is logged.
      IBead res = (IBead)(this.AppendChild((Bead)bead));
      LoggerLibrary.ActionLogger.GetInstance.Log(
          "CyviDor",
          "Thread",
          "AppendBead",
          "Finish");
      // Returns the node AppendChild reports, typed as the interface.
      return res;
    }
    #endregion
  }
}
