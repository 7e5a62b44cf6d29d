namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PrinterConstants
    {
        /// <summary>
        /// 221 = 255 - 34.
        /// </summary>
        public const int kPrinterSpecUnicodeNameLen = 221; /* 255 - 34; 2*32+31 for a tab, + 32 lines + a NUL */        
    }
}
