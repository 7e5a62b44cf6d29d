/*
 * Contract for objects that expose a readable and writable focus flag.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public interface IFocused
    {
        bool IsFocused { get; set; }
    }
}
