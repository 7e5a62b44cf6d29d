/*
 * A plain property bag holding two flags and two strings about one URL's status.
 */
namespace Validation.Structural
{
    internal class URLStatus
    {
        public bool IsBroken { get; set; }
        public string ExceptionString { get; set; }
        public bool IsMalformed { get; set; }
        public string SuggestedURL { get; set; }
    }
}
