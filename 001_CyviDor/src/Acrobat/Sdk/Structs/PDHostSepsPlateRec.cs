/*
 * Per-plate separation settings: colorant code, action byte, stream, file and path pointers,
 * screen frequency and angle, ink type, trap order, density and alias.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDHostSepsPlateRec
    {
        public uint size;
        public ushort colorantName;
        public byte whatToDo;
        public uint wasColorSet;
        public IntPtr epsStm;
        public IntPtr file;
        public IntPtr path;
        public float frequency;
        public float angle;
        public byte inkType;
        public int trapSequence;
        public float density;
        public ushort alias;
    }
}
