/*
 * Declares an empty Prism Confirmation subclass that has only a parameterless constructor and adds
 * no state.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public class AboutWindowAction : Confirmation
    {
        public AboutWindowAction() { }
    }
}
