using System;
using ASAtom = System.UInt16;

namespace CyviDor.Acrobat.Sdk.Util
{
    /**
     * <summary>
     * Represents a null atom value
     * </summary>
     * <remarks>
     * Used extensively in structs
     * </remarks>
     */
    public static class ASAtoms
    {
        /** Represents a null ASAtom */
        public const ASAtom ASAtomNull = 0xffff;
    }
}
