namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Provides an interface that identifies an object that supports initialization.
    /// </summary>
    public interface ISupportsInitialized {
        /// <summary>
        /// The property is settable from outside, and nothing here stops it returning to false.
        /// </summary>
        bool Initialized { get; set; }
    }
}
