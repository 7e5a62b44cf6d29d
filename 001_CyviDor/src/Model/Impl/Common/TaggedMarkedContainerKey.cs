/*
 * Identifies a marked-content container by page number, marked-content id and containing stream
 * id. It compares by value over all three fields and computes its hash once in the constructor, so
 * instances can serve as dictionary or set keys.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;

namespace CyviDor.Model.Impl.Common
{
	public class TaggedMarkedContainerKey
	{
		public readonly int pageNum;
		public readonly int mcid;
		public readonly int containingStmID;

		// Better performance if hashcode is cached
		private readonly int hashCode;

		public TaggedMarkedContainerKey( int pageNum, int mcid, int containingStmID )
		{
			ActionLogger.GetInstance.Log("CyviDor", "TaggedMarkedContainerKey", "TaggedMarkedContainerKey", "Begin");

			this.pageNum = pageNum;
			this.mcid = mcid;
			this.containingStmID = containingStmID;

			// Each field is folded in by multiplying the running value and adding the field, so
			// swapping field values generally changes the hash; the readonly fields keep the
			// cached value consistent with Equals.
			int result = 1920251170;
			result = result * -1521134295 + pageNum;
			result = result * -1521134295 + mcid;
			this.hashCode = result * -1521134295 + containingStmID;
			ActionLogger.GetInstance.Log("CyviDor", "TaggedMarkedContainerKey", "TaggedMarkedContainerKey", "Finish");
		}

		// Same as for Tuple<int, int, int>
		public override bool Equals( object obj )
		{
			TaggedMarkedContainerKey other = obj as TaggedMarkedContainerKey;
			// A null argument or an object of another type fails the as cast and yields false.
			return (other != null) &&
				this.pageNum == other.pageNum &&
				this.mcid == other.mcid &&
				this.containingStmID == other.containingStmID;
		}

		public override int GetHashCode()
		{
			return hashCode;
		}
	}
}
