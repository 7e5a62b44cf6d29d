/*
 * Page tab order choices: Unspecified, plus three single-letter codes R, C and S.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum PageTabOrder
    {
        Unspecified,
        R,
        C,
        S
    }
}
