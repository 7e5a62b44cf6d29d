using System;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>Concrete implementation of <see cref="IBookmark"/>.</summary>
    public class Bookmark : ModelElementContainer, IBookmark
    {
        // Static data.
        /// <summary>Local name of the <c>Bookmark</c> element type.</summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Bookmark);
        /// <summary>Name of the <c>Type</c> attribute.</summary>
        public static readonly string TypeAttributeName = "Type";
        /// <summary>Name of the <c>Title</c> attribute.</summary>
        public static readonly string TitleAttributeName = "Title";
        /// <summary>Name of the <c>Dest</c> attribute.</summary>
        public static readonly string DestinationAttributeName = "Dest";

        /// <summary>Creates a new instance of the class.</summary>
        public Bookmark(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            // Any code here will get executed BEFORE base.Init.
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Bookmark", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Bookmark", "Finish");
        }

        #region Interface _IModelElement Members

        /// <summary>
        /// Returns an <see cref="ElementType"/> value indicating the concrete type of
        /// this model element.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetElementType", "Finish");
            return ElementType.Bookmark;
        }

        #endregion

        #region Base Class _ModelElement Overrides

        /// <summary>
        /// Title, type and destination start out empty; the base class is initialized first so the
        /// attributes are added to its element.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Init", "Begin");
            // Must initialize base class first!
            base.Init(model);

            SetAttribute(TypeAttributeName, string.Empty);
            SetAttribute(TitleAttributeName, string.Empty);
            SetAttribute(DestinationAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "Init", "Finish");
        }

        #endregion

        #region Interface _IBookmark Members

        /// <summary>Gets the bookmark type.</summary>
        public string GetBookmarkType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetBookmarkType", "Begin");
            // Empty until SetBookmarkType is called.
            string type = Attributes[TypeAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetBookmarkType", "Finish");
            return type;
        }

        /// <summary>Sets the bookmark type to <paramref name="newType"/>.</summary>
        /// <param name="newType">New bookmark type.   Can be one of the
        /// <c>BOOKMARK_TYPE_XXX</c> <see langword="const"/>s or another <c>string</c>.</param>
        public void SetBookmarkType(string newType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetBookmarkType", "Begin");
            // Any string is stored as given; nothing here checks it against a list of known
            // bookmark types.
            Attributes[TypeAttributeName].Value = newType;
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetBookmarkType", "Finish");
        }

        /// <summary>Gets the bookmark title.</summary>
        public string GetTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetTitle", "Begin");
            string title = Attributes[TitleAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetTitle", "Finish");
            return title;
        }

        /// <summary>Sets the bookmark title to <paramref name="newTitle"/>.</summary>
        /// <param name="newTitle">New bookmark title.</param>
        public void SetTitle(string newTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetTitle", "Begin");
            // Stored as given, with no trimming or length check.
            Attributes[TitleAttributeName].Value = newTitle;
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetTitle", "Finish");
        }

        /// <summary>
        /// Gets the bookmark destination, which can be a destination or a named destination.
        /// </summary>
        public object GetDestination()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetDestination", "Begin");
            int id;
            // By default the raw attribute string is returned, which is how a named destination
            // comes back.
            object result = Attributes[DestinationAttributeName].Value;
            // A value that parses as an Int32 is treated as a model element id and resolved
            // through the model. A named destination made only of digits, such as "12", is
            // therefore looked up as element 12. An empty value does not parse and comes back as
            // "".
            if (Int32.TryParse(Attributes[DestinationAttributeName].Value, out id))
               result =  GetModel().GetModelElementById(id);
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "GetDestination", "Finish");
            return result;
        }

        /// <summary>
        /// Sets the bookmark destination, which can be a destination or a named destination.
        /// </summary>
        /// <param name="newDestination">New destination, which can be a destination or a named destination.</param>
        public void SetDestination(object newDestination)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetDestination", "Begin");
            Destination dest = newDestination as Destination;
            // A Destination is stored by its id, which GetDestination later resolves back to an
            // element. Any other argument is cast to string: null is stored as null, and a
            // non-string object throws InvalidCastException.
            Attributes[DestinationAttributeName].Value = dest == null ? (string)newDestination : dest.GetID().ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Bookmark", "SetDestination", "Finish");
        }

        #endregion
    }
}
