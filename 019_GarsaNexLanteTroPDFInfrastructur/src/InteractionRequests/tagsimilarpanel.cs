using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries TagSimilarPanel notification data between interaction requester and the request handler, 
    /// which finally do launch the tag similar window.
    /// </summary>

    public class TagSimilarPanel : Confirmation
    {
        /// <summary>
        /// These values are passed to the tag similar dialog through its template; meanings are set
        /// there.
        /// </summary>
        public int PagesCount    { get; set; }

        public int PageFrom   { get; set; }

        public int PageTo   { get; set; }

        public int Pages   { get; set; }

        public bool RangePages   { get; set; }
    }


     
}
