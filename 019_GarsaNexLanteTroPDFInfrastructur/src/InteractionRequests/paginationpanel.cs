using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries PaginationPanel notification data between interaction requester and the request handler, 
    /// which finally do launch the pagination window.
    /// </summary>

    public class PaginationPanel : Confirmation
    {
        /// <summary>
        /// Field meanings are set by the pagination dialog and its template; this class only
        /// carries the values between requester and handler.
        /// </summary>
        public int PagesCount    { get; set; }

        public int PageFrom   { get; set; }

        public int PageTo   { get; set; }

        public int Pages   { get; set; }

        public bool CurrentPage   { get; set; }

        public bool RangePages   { get; set; }

        /// <summary>
        /// The names HeadrDiraction and FooterDiraction are bound by name, so renaming them breaks
        /// any binding that uses them.
        /// </summary>
        public bool HeadrDiraction   { get; set; }

        public bool FooterDiraction   { get; set; }
    }


     
}
