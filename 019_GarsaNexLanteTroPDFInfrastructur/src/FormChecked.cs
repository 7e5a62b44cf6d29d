/*
 * Three check states for a form field: on, off or neutral.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum FormChecked
    {
        on,
        off,
        neutral
    }
}
