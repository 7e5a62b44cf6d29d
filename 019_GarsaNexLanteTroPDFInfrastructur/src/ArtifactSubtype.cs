/*
 * Distinguishes three artifact kinds: header, footer and watermark.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum ArtifactSubtype
    {
        Header,
        Footer,
        Watermark
    }
}
