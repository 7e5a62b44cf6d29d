/*
 * Font flag bits combined with OR, e.g. PD_SERIF | PD_ITALIC = 66; values skip 16 and jump from 64
 * to 65536.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class FontFlags
    {
        public const uint PD_FIXED_WIDTH = 1;
        public const uint PD_SERIF = 2;
        public const uint PD_PI = 4;
        public const uint PD_SCRIPT = 8;
        public const uint PD_STD_ENCODING = 32;
        public const uint PD_ITALIC = 64;
        public const uint PD_ALL_CAP = 65536;
        public const uint PD_SMALL_CAP = 131072;
        public const uint PD_FORCE_BOLD = 262144;
    }
}
