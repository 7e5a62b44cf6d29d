using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries inserted cells action notification data between interaction requester and the request handler, 
    /// which finally do launch the inserted cells window.
    /// </summary>
    public class InsertCellsAction : Confirmation
    {
        /// <summary>
        /// Retrieve number of cells to insert.
        /// </summary>
        public int NumCells { get; set; }

        /// <summary>
        /// Retrieve boolean that shows if cell should be inserted before selected cell.
        /// </summary>
        public bool InsertCellBefore { get; set; }

        /// <summary>
        /// Retrieve boolean that shows if cell should be inserted after selected cell.
        /// </summary>
        public bool InsertCellAfter { get; set; }
    }
}
