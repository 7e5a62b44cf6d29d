namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Provides an interface that identifies an object that is focused.
    /// </summary>
    public interface IFocused {
        /// <summary>
        /// The interface requires no change notification; that is left to implementers.
        /// </summary>
        bool IsFocused { get; set; }
    }
}
