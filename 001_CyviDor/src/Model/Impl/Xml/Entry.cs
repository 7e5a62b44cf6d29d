/*
 * Represents an entry as an XML model element whose two text children hold a custom tag and the
 * tag it is mapped to. Init attaches both children. Every accessor later finds its child by
 * element name through the indexer, casts it to ITextModelElement and reads or writes its text, so
 * the accessors expect Init to have run. SetID passes the new ID to the base class and then
 * refreshes the structural children. Each method brackets its work with Begin and Finish log
 * calls.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Implementation of <code>IEntry</code> as XML element.
    /// </summary>
    public class Entry : EnumerableModelElement, IEntry
    {
        /// <summary>
        /// QName of the namespace belonging to <code>IEntry</code>.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Entry);
        /// <summary>
        /// QName of the namespace belonging to <code>ICustomTag</code>.
        /// </summary>
        public static readonly string CustomTagElementName = ModelUtil.GetElementTypeName(ElementType.CustomTag);
        /// <summary>
        /// QName of the namespace belonging to <code>IMappedTo</code>.
        /// </summary>
        public static readonly string MappedToElementName = ModelUtil.GetElementTypeName(ElementType.MappedTo);

        /// <summary>
        /// Creates a <code>IEntry</code> element with the associated object model.
        /// </summary>
        /// <param name="model">associated object model</param>
        public Entry(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "Entry",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "Entry",
                "Finish");
        }

        /// <summary>
        /// Builds the element's content in a fixed order: base initialisation first, then the
        /// custom-tag child, then the mapped-to child.
        /// </summary>
        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "Init",
                "Begin");
            // The children are added only after the base class has set up the element itself.
            base.Init(model);
            //set text children
            SetStructuralElement(ElementType.CustomTag, model);
            SetStructuralElement(ElementType.MappedTo, model);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "Init",
                "Finish");
        }

        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetID",
                "Begin");
            base.SetID(newID);
            // Runs after base.SetID, so whatever the structural children take from this element
            // reflects the new ID rather than the old one.
            SetStructuralChildrenModelElementInfos();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetID",
                "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetElementType",
                "Begin");
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetElementType",
                "Finish");
            return ElementType.Entry;
        }

        public string GetCustomTag()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetCustomTag",
                "Begin");
            // Looks the child up by its element name; the direct cast throws InvalidCastException
            // if that child does not implement ITextModelElement.
            string customTagString = ((ITextModelElement)this[CustomTagElementName]).GetText();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetCustomTag",
                "Finish");
            return customTagString;
        }

        public void SetCustomTag(string newCustomTag)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetCustomTag",
                "Begin");
            ((ITextModelElement)this[CustomTagElementName]).SetText(newCustomTag);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetCustomTag",
                "Finish");
        }

        public string GetMappedTo()
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetMappedTo",
                "Begin");
            // Uses the same lookup as GetCustomTag, but on the mapped-to child, which Init creates
            // second.
            string mappedToString = ((ITextModelElement)this[MappedToElementName]).GetText();
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "GetMappedTo",
                "Finish");
            return mappedToString;
        }

        /// <summary>
        /// Writes the new value as the text of the mapped-to child and leaves the custom-tag child
        /// unchanged, so the two values are set independently.
        /// </summary>
        public void SetMappedTo(string newTag)
        {
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetMappedTo",
                "Begin");
            ((ITextModelElement)this[MappedToElementName]).SetText(newTag);
            ActionLogger.GetInstance.Log(ModelUtil.LOG_PROJECT_NAME, "Entry", "SetMappedTo",
                "Finish");
        }
    }
}
