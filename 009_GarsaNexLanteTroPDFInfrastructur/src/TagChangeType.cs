using CyviDor.Model;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TagChangeType
    {
        public TagChangeType(string type, string oldtype, ElementType elementType, ITag modelElementElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TagChangeType", "TagChangeType", "Begin");
            // If type is null or empty, or the tag is null, nothing is assigned. Every property
            // then keeps its default (null, or the enum's zero value) and no exception is thrown.
            // oldtype may be null.
            if (!string.IsNullOrEmpty(type) && modelElementElement != null)
            {
                Type = type;
                OldType = oldtype;
                ElementType = elementType;
                ModelElement = modelElementElement;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TagChangeType", "TagChangeType", "Finish");
        }

        public string Type { get; private set; }
        public string OldType { get; private set; }
        public ElementType ElementType { get; private set; }
        public ITag ModelElement { get; private set; }
        /// <summary>
        /// This is the only publicly settable property; the constructor leaves it false.
        /// </summary>
        public bool IsUserSelected { get; set; }
    }
}
