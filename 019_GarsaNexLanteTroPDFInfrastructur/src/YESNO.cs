/*
 * Three-state answer where None, the zero default, means neither yes nor no.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum YESNO
    {
        None,
        Yes,
        No
    }
}
