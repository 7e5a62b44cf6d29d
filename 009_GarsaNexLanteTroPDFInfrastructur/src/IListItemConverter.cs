namespace GarsaNex.LanteTro.PDF.Infrastructure {
    
    /// <summary>
    /// Provides an interface that identifies a converter that does conversions between different types.
    /// </summary>
    public interface IListItemConverter {

        /// <summary>
        /// Converts an object to other object.
        /// </summary>
        /// <param name="masterListItem">The object to be converted.</param>
        /// <returns>The object converted.</returns>
        object Convert(object masterListItem);

        /// <summary>
        /// Converts an object to other object.
        /// </summary>
        /// <param name="targetListItem">The object to be converted.</param>
        /// <returns>The object converted.</returns>
        object ConvertBack(object targetListItem);
    }
}
