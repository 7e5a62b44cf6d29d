/*
 * String names for four view kinds; each constant's value equals its own identifier.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class AVDocOpenParamsViewTypes
    {
        public const string AVDocView = "AVDocView";
        public const string AVPageView = "AVPageView";
        public const string AVExternalView = "AVExternalView";
        public const string AVEmbeddedView = "AVEmbeddedView";
    }
}
