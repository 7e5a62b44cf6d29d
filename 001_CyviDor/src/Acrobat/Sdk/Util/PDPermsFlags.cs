/*
 * Permission bit flags combined with OR; pdPermAll sets every bit.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PDPermsFlags
    {
        public const uint pdPermOpen = 0X00000001;
        public const uint pdPermSecure = 0x00000002;
        public const uint pdPermPrint = 0x00000004;
        public const uint pdPermEdit = 0x00000008;
        public const uint pdPermCopy = 0x00000010;
        public const uint pdPermEditNotes = 0x00000020;
        public const uint pdPermSaveAs = 0x00000040;
        public const uint pdPermExt = 0X00000080;
        public const uint pdPrivPermFillandSign = 0X00000100;
        public const uint pdPrivPermAccessible = 0X00000200;
        public const uint pdPrivPermDocAssembly = 0x00000400;
        public const uint pdPrivPermHighPrint = 0X00000800;
        public const uint pdPermOwner = 0X00008000;
        public const uint pdPrivPermFormSubmit = 0x00010000;
        public const uint pdPrivPermFormSpawnTempl = 0X00020000;
        public const uint pdPermAll = 0Xffffffff;
        /// <summary>
        /// 0x3C is exactly pdPermPrint | pdPermEdit | pdPermCopy | pdPermEditNotes: 4 + 8 + 16 + 32
        /// = 60.
        /// </summary>
        public const uint pdPermSettable = 0X0000003C;
        /// <summary>
        /// 0xFFFFFFFC is every bit except pdPermOpen and pdPermSecure, i.e. pdPermAll with the low
        /// two bits cleared.
        /// </summary>
        public const uint pdPermUser = 0Xfffffffc;
    }
}
