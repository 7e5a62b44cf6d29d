/*
 * Pairs a structure tag with change bookkeeping: the change type, whether the user explicitly
 * asked for it, an opaque PDS element handle, and lists of modified and current direct children.
 * VirtualTagFlatIndexComparer sorts these wrappers by the flat index of the tags they wrap through
 * the base FlatIndexComparer. A sorted list of wrappers therefore follows the model's tag order,
 * not insertion order.
 */
using System.Collections;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public class VirtualTag
    {
        public bool hasChanged;
        public bool userExplicitlyChanged;
        public ChangeType changeType;
        public ITag tag;
        /// <summary>
        /// Not set by the constructor; remains at its default until a caller assigns it.
        /// </summary>
        public OPAQUE_64_BITS pdsElement;
        /// <summary>
        /// Both child lists start empty and are filled by callers.
        /// </summary>
        public IList tagModifiedCurrentDirectChildren = new ArrayList();
        public IList tagCurrentDirectChildren = new ArrayList();
        
        public VirtualTag(ITag tag, ChangeType changeType, bool userExplicitlyChanged)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualTag", "VirtualTag", 
                "Begin");

            this.tag = tag;
            this.changeType = changeType;
            this.userExplicitlyChanged = userExplicitlyChanged;
            // Only Add and Delete mark the tag changed at construction; other change types start
            // with hasChanged false, which callers can set later through the public field.
            hasChanged = changeType == ChangeType.Add || changeType == ChangeType.Delete;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualTag", "VirtualTag", 
                "Finish");
        }
    }
    
    public class VirtualTagFlatIndexComparer : FlatIndexComparer
    {
        /// <summary>
        /// Adds no state; the collections go to the base comparer, which supplies the flat index.
        /// </summary>
        public VirtualTagFlatIndexComparer(ModelElementCollections modelElementCollections) :
            base(modelElementCollections)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", 
                "VirtualTagFlatIndexComparer", "VirtualTagFlatIndexComparer", "Begin");
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", 
                "VirtualTagFlatIndexComparer", "VirtualTagFlatIndexComparer", "Finish");
        }

        public override int Compare(object x, object y)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualTagFlatIndexComparer", 
                "Compare", "Begin");
            
            if (x == y)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualTagFlatIndexComparer", 
                    "Compare", "Finish");
                
                return 0;
            }
            
            VirtualTag virtualTagX = (VirtualTag) x;
            VirtualTag virtualTagY = (VirtualTag) y;

            // Compares the wrapped tags rather than the wrappers, so the order is whatever the
            // base comparer gives for those two tags.
            int compareResult = base.Compare(virtualTagX.tag, virtualTagY.tag);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualTagFlatIndexComparer", 
                "Compare", "Finish");
            
            return compareResult;
        }
    }
}
