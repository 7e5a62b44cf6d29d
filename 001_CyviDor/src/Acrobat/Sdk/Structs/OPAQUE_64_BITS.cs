/*
 * Holds two ints passed to CosLayer functions; equality and hashing defer to CosObjEqual and
 * CosObjHash, so matching follows that layer.
 */
using CyviDor.Acrobat.Sdk.Functions;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
	[StructLayout(LayoutKind.Sequential)]
	public struct OPAQUE_64_BITS
	{
		public int a;
		public int b;

		public override bool Equals(object obj)
		{
			if (obj is OPAQUE_64_BITS obj2)
			{
				return CosLayer.CosObjEqual(this, obj2) == 1;
			}

			return false;
		}

		public override int GetHashCode() => (int)CosLayer.CosObjHash(this);
	}
}
