/*
 * Open-mode bit flags combined with OR, e.g. ASFILE_READ | ASFILE_WRITE = 3.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class ASFileMode
    {
        public const ushort ASFILE_READ = 1;
        public const ushort ASFILE_WRITE = 2;
        public const ushort ASFILE_CREATE = 4;
        public const ushort ASFILE_SERIAL = 8;
        public const ushort ASFILE_LOCAL = 16;
    }
}
