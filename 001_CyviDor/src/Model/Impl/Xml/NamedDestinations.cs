/*
 * A container of named destinations with a lookup by name; the element type name and model are
 * passed on to ModelElementContainer.
 */
using CyviDor.Model.Impl.Common;
using System.Collections.Generic;

namespace CyviDor.Model.Impl.Xml
{
    public sealed class NamedDestinations : ModelElementContainer, INamedDestinations
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedDestinations);

        public NamedDestinations(IInternalModel model) :
            base(ModelElementTypeName, model)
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
            // Walks the container's enumerator from the start and returns the first destination
            // whose GetName equals name, or null when none does. The comparison is string ==,
            // which is ordinal and case-sensitive, so "Intro" does not match "intro"; with
            // duplicate names the earliest one wins. Each item is cast to INamedDestination, so
            // any other item type makes the cast throw InvalidCastException.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Begin");
            System.Collections.IEnumerator iterator = GetEnumerator();
            while (iterator.MoveNext())
            {
                INamedDestination namedDestination = (INamedDestination)iterator.Current;
                if (namedDestination.GetName() == name)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Finish");
                    return namedDestination;
                }
            }
            // Finish is logged on both the found and the not-found paths.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestinations", "GetNamedDestinationForName", "Finish");
            return null;
        }
    }
}
