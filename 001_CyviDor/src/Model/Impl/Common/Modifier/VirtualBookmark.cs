/*
 * Pairs a bookmark with change bookkeeping: the change type, whether the user explicitly asked for
 * it, an opaque Cos object handle, and lists of modified and current children.
 * VirtualBookmarkFlatIndexComparer sorts these wrappers by the flat index of the bookmarks they
 * wrap, so a sorted list of wrappers follows the model's bookmark order rather than insertion
 * order.
 */
using System.Collections;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public class VirtualBookmark
    {
        public bool hasChanged;
        public bool userExplicitlyChanged;
        public ChangeType changeType;
        public IBookmark bookmark;
        /// <summary>
        /// Not set by the constructor; remains at its default until a caller assigns it.
        /// </summary>
        public OPAQUE_64_BITS bookmarkCosObj;
        /// <summary>
        /// Both child lists start empty and are filled by callers.
        /// </summary>
        public IList bookmarkModifiedChildren = new ArrayList();
        public IList bookmarkCurrentChildren = new ArrayList();
        
        public VirtualBookmark(IBookmark bookmark, ChangeType changeType, bool userExplicitlyChanged)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualBookmark", "VirtualBookmark", 
                "Begin");

            this.bookmark = bookmark;
            this.changeType = changeType;
            this.userExplicitlyChanged = userExplicitlyChanged;
            // Only Add and Delete mark the wrapper changed at construction; for any other change
            // type hasChanged starts false and, being a public field, can be set later.
            hasChanged = changeType == ChangeType.Add || changeType == ChangeType.Delete;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualBookmark", "VirtualBookmark", 
                "Finish");
        }
    }
    
    public class VirtualBookmarkFlatIndexComparer : FlatIndexComparer
    {
        public VirtualBookmarkFlatIndexComparer(ModelElementCollections modelElementCollections) :
            base(modelElementCollections)
        {
        }

        public override int Compare(object x, object y)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualBookmarkFlatIndexComparer", 
                "Compare", "Begin");
            
            if (x == y)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualBookmarkFlatIndexComparer", 
                    "Compare", "Finish");
                
                return 0;
            }
            
            VirtualBookmark virtualBookmarkX = (VirtualBookmark) x;
            VirtualBookmark virtualBookmarkY = (VirtualBookmark) y;

            // Ordering uses the wrapped bookmarks, not the wrappers, so the result is whatever the
            // base comparer gives for those two bookmarks.
            int compareResult = base.Compare(virtualBookmarkX.bookmark, virtualBookmarkY.bookmark);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualBookmarkFlatIndexComparer", 
                "Compare", "Finish");
            
            return compareResult;
        }
    }
}
