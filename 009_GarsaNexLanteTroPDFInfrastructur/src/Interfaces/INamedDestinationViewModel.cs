using System;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface for NamedDestinationViewModel class.
    /// </summary>
    public interface INamedDestinationViewModel : IDisposable
    {

        /// <summary>
        /// Gets the NamedDestinationElement.
        /// </summary>
        NamedDestinationElement Element { get; }


    }
}
