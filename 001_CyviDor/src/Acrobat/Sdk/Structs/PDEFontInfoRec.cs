namespace CyviDor.Acrobat.Sdk.Structs
{
    /**
     * <summary>
     * Returned information about PDFs fonts
     * </summary>
     * <remarks>
     * Fetch with PDEFontGetInfo(PDEFont font, pointer to the target structure)
     * </remarks>
     */
    public struct PDEFontInfoRec
    {
        /// <summary>
        /// Atom fields; ASAtoms.ASAtomNull marks an absent value.
        /// </summary>
        public ushort name;
        public ushort type;
        public ushort charSet;
        public ushort encoding;
        public ushort wMode;
    }
}
