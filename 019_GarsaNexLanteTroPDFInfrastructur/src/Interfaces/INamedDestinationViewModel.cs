/*
 * View-model contract that exposes its underlying NamedDestinationElement read-only.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    public interface INamedDestinationViewModel
    {
        NamedDestinationElement Element { get; }
    }
}
