/*
 * Prism event whose payload is a string, delivered unchanged to each subscriber.
 */
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Behaviors { 
    public class PropertiesWindowNameChanged : CompositePresentationEvent<string> { }
}
