/*
 * Lets a container of named destinations be searched by name. GetNamedDestinationForName walks the
 * children the base container enumerates and returns the first one whose name matches.
 */
using System.Collections;

namespace CyviDor.Model.Impl.Obj
{
  public sealed class NamedDestinations : ModelElementContainer, INamedDestinations
	{
		#region NamedDestinations

    //element type name
    public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedDestinations);

    public NamedDestinations(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "NamedDestinations", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "NamedDestinations", "Finish");
		}

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetElementType", "Finish");
      return ElementType.NamedDestinations;
    }

    public INamedDestination GetNamedDestinationForName(string name)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Begin");
      IEnumerator iter = GetEnumerator();
      // Linear scan in enumeration order. With duplicate names the first match wins and later ones
      // are never reached.
      while (iter.MoveNext())
      {
        // The explicit cast throws InvalidCastException if a child reached before the match is not
        // an INamedDestination.
        INamedDestination namedDestination = (INamedDestination)iter.Current;
        // String == compares ordinally and case-sensitively, and a null name matches a destination
        // whose GetName returns null.
        if (namedDestination.GetName() == name)
        {
          LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Finish");
          return namedDestination;
        }
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Finish");
      // No match, including an empty container, yields null, and Finish is still logged.
      return null;
    }

    #endregion

  }
}
