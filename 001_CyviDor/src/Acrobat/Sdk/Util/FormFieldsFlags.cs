/*
 * Form-field flag bits combined with OR, e.g. ReadOnly_F | Required_F = 3; constants are listed
 * out of bit order.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class FormFieldsFlags
    {
        public const uint ReadOnly_F = 1;
        public const uint Required_F = 2;
        public const uint NoExport_F = 4;
        public const uint MultiLine_F = 4096;
        public const uint Password_F = 8192;
        public const uint FileSelect_F = 1048576;
        public const uint DoNotSpellCheck_F = 4194304;
        public const uint DoNotScroll_F = 8388608;
        public const uint Comb_F = 16777216;
        public const uint RichText_F = 33554432;
        public const uint StayPushed_F = 16384;
        public const uint Radio_F = 32768;
        public const uint Push_F = 65536;
        /// <summary>
        /// Has the same value, 33554432 (bit 25), as RichText_F, so a set bit matches both
        /// constants.
        /// </summary>
        public const uint RadiosInUnison_F = 33554432;
        public const uint PopUp_F = 131072;
        public const uint Editable_F = 262144;
        public const uint OptionsSorted_F = 524288;
        public const uint MultipleSelection_F = 2097152;
        public const uint CommitOnSelChange_F = 67108864;
    }
}
