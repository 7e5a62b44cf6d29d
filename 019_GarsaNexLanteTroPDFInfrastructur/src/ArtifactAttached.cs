/*
 * Enumerates four edge positions an artifact can take: Top, Bottom, Left and Right.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum ArtifactAttached
    {
        Top,
        Bottom, 
        Left,
        Right
    }
}
