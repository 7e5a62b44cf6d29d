/*
 * Five action target kinds: URL, local URL, named action, named destination or script.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum Target
    {
        URL,
        LocalURL,
        NamedAction,
        NamedDestination,
        Script
    }
}
