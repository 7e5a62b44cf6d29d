namespace CyviDor.Model
{
    /// <summary>
    /// Names shared by the model code; ProductName is the first argument of its log calls.
    /// </summary>
    internal static class Constants
    {
        public const string ProductName = "LanteTro PDF";
    }
}
