namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Interface of dependency properties
    /// </summary>
    public interface ISupportsInitialized
    {
        /// <summary>
        /// Flag the implementer sets once initialization has run.
        /// </summary>
        bool Initialized { get; set; }
    }
}
