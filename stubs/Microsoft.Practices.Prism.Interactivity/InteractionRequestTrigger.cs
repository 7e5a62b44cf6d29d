// Replaces Prism 4's InteractionRequestTrigger (assembly Microsoft.Practices.Prism.Interactivity): an event
// trigger on the Raised event of an interaction request (its SourceObject); its actions get the
// InteractionRequestedEventArgs, e.g. a popup action that shows the request and then calls back.
namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class InteractionRequestTrigger : System.Windows.Interactivity.EventTrigger
    {
        protected override string GetEventName() => nameof(IInteractionRequest.Raised);
    }
}
