namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum NamedAction
    {
        /// <summary>
        /// The values cover page navigation only; any other named action cannot be expressed here.
        /// </summary>
        NextPage,       //Takes the viewer to the next page of the document.
        PrevPage,       //Takes the viewer to the previous page of the document.
        FirstPage,      //Takes the viewer to the first page of the document.
        LastPage        //Takes the viewer to the last page of the document.
    }
}
