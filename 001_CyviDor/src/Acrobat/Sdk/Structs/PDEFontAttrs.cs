namespace CyviDor.Acrobat.Sdk.Structs
{
    /**
     * <summary>
     * Font attribute struct
     * </summary>
     */
    public struct PDEFontAttrs
    {
        /** The name of the font, as required by the PDE (for example, Arial,Bold for Arial Bold). */
        public ushort name;
        /// <summary>
        /// Field order and widths must match the native record exactly, since instances are copied
        /// to and from unmanaged memory by position.
        /// </summary>
        public ushort type;
        /** If name includes the character set (for example, Arial,Bold,Symbol), this field 	defines the 	 character set. */
        public ushort charSet;
        public ushort encoding;
        public uint flags;
        /// <summary>
        /// Fixed-point bounding box; each coordinate counts 65536 units per point, so 1.0 is 65536.
        /// </summary>
        public ASFixedRect fontBBox;
        public short missingWidth;
        public short stemV;
        public short stemH;
        public short capHeight;
        public short xHeight;
        public short ascent;
        public short descent;
        public short leading;
        public short maxWidth;
        public short avgWidth;
        public short italicAngle;
        /// <summary>
        /// Only the values listed here are expected; a value outside 0 to 3 has no meaning.
        /// </summary>
        public ushort cidFontType;    /* 0, En = 1, ExpertCollection = 2, ExpertSubset = 3 */
        public short wMode;
        public ushort psName;
        public ushort platformName;
        public ushort lang;
        public ushort registry;
        public ushort ordering;
        public int supplement;
        public int cantEmbed;         /* Can we embed it? */
        public ushort deltaEncoding;  /* Can we apply Acrobat's encoding scheme for Multiple Master fonts? */
        /// <summary>
        /// Bit mask; test single bits rather than comparing the whole value.
        /// </summary>
        public uint protection;      /* restrictions on document operations enforced by font */
        public int packageType;       /* Package type */
    }
}
