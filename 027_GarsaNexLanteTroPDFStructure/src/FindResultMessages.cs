
/*
 * Possible outcomes a find operation can report, from none to a regex error.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    public enum FindResultMessages
    {
        None,
        StartingSearchReached,
        EndSearchReached,
        TextNotFound,
        ErrorRegex
    }
}
