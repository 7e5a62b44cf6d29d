/*
 * Plain Prism Confirmation that carries page counts and range bounds as integers plus several
 * boolean flags, all auto-properties with no logic or change notification.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public class PaginationPanel : Confirmation
    {
        public int PagesCount { get; set; }
        public int PageFrom { get; set; }
        public int PageTo { get; set; }
        public int Pages { get; set; }
        public bool CurrentPage { get; set; }
        public bool RangePages { get; set; }
        public bool HeadrDiraction { get; set; }
        public bool FooterDiraction { get; set; }
    }
}
