/*
 * Holds kMaxLanguageNameLen, the value 27.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class LanguageConstants
    {
        public const int kMaxLanguageNameLen = 27;
    }
}
