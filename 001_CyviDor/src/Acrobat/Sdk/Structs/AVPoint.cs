/*
 * Holds two int fields, h then v, marshalled sequentially as 8 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVPoint
    {
        public int h;
        public int v;
    }
}
