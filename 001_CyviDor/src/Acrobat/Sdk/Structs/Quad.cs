using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct Quad
    {
        /// <summary>
        /// Corners are stored in fixed order, each horizontal then vertical.
        /// </summary>
        public Int32 tlh; // top left horizontal 
        public Int32 tlv; // top left vertical
        public Int32 trh; // top right horizontal
        public Int32 trv; // top right vertical
        public Int32 blh; // bottom left horizontal
        public Int32 blv; // bottom left vertical
        public Int32 brh; // bottom right horizontal
        public Int32 brv; // bottom right vertical
    }
}
