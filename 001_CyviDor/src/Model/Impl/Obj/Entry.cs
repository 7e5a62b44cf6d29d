/*
 * Entry keeps two text values, a custom tag and the tag it maps to, in two child text elements
 * that Init creates, not in fields of its own. Its getters and setters forward straight to GetText
 * and SetText on those children. Any of them called before Init assigns the children throws
 * NullReferenceException. SetID updates the base ID first and then the children's info.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj {
    public class Entry : EnumerableModelElement, IEntry {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Entry);
        /// <summary>
        /// These names come from the CustomTag and MappedTo element types, the same types Init
        /// passes to SetStructuralElement.
        /// </summary>
        public static readonly string CustomTagElementName = ModelUtil.GetElementTypeName(ElementType.CustomTag);
        public static readonly string MappedToElementName = ModelUtil.GetElementTypeName(ElementType.MappedTo);
        /// <summary>
        /// Both children are null until Init runs.
        /// </summary>
        private ITextModelElement customTag;
        private ITextModelElement mappedToElement;

        public Entry(IInternalModel model) : base(ModelElementTypeName, model) {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "Entry", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "Entry", "Finish");
        }

        protected override void Init(IInternalModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "Init", "Begin");

            base.Init(model);

            // A null result passes these casts. An object not implementing ITextModelElement
            // throws InvalidCastException.
            customTag = (ITextModelElement)SetStructuralElement(ElementType.CustomTag, model);
            mappedToElement = (ITextModelElement)SetStructuralElement(ElementType.MappedTo, model);

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "Init", "Finish");
        }

        public override void SetID(int newID) {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetID", "Begin");

            // The base assigns the ID before the children's info is refreshed, so the refresh
            // works with the new ID.
            base.SetID(newID);

            SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetID", "Finish");
        }

        public override ElementType GetElementType() {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetElementType", "Finish");
            return ElementType.Entry;
        }

        /// <summary>
        /// Returns whatever the child text element holds, with no default or trimming applied here.
        /// </summary>
        public string GetCustomTag() {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetCustomTag", "Begin");

            string customTagText = customTag.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetCustomTag", "Finish");
            return customTagText;
        }

        public void SetCustomTag(string newCustomTag) {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetCustomTag", "Begin");

            // Writes through to the child. Entry keeps no copy, so later reads see the child's
            // current text.
            customTag.SetText(newCustomTag);

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetCustomTag", "Finish");
        }

        public string GetMappedTo() {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetMappedTo", "Begin");

            string mappedToText = mappedToElement.GetText();

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "GetMappedTo", "Finish");
            return mappedToText;
        }

        public void SetMappedTo(string newTag) {
            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetMappedTo", "Begin");

            // The value is stored in the MappedTo child, not compared with or checked against
            // customTag.
            mappedToElement.SetText(newTag);

            ActionLogger.GetInstance.Log("CyviDor", "Entry", "SetMappedTo", "Finish");
        }
    }
}
