namespace CyviDor.Model
{
    /// <summary>
    /// A name encoding element.
    /// </summary>
    public interface INameEncoding : IEncoding
    {
        /// <summary>The name of the name encoding.</summary>
        string GetEncodingName();

        /// <summary>Sets the name of the name encoding.</summary>
        void SetEncodingName(string encodingName);
    }
}
