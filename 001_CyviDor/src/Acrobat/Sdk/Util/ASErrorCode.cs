/*
 * Single constant where zero is the OK error code.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class ASErrorCode
    {
        public const int OK = 0;
    }
}
