/*
 * Maps each ElementType to a new instance of its Xml model class, and creates Xml-backed models
 * that are handed this factory. The model passed to Create goes to each new element's constructor,
 * and nothing here gives the element an ID. Text-valued leaf types share one class told apart by
 * name and type, and structure tag types share one class told apart by type. None, Model and
 * unrecognised types yield null.
 */
using System;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Singleton factory of the Xml implementation: the same element type to class mapping as the
    /// Obj factory, with the Xml classes.
    /// </summary>
    public class ModelElementFactory : IModelElementFactory
    {
        /// <summary>
        /// Created once during type initialization. Because the constructor is private, every
        /// caller gets this same object.
        /// </summary>
        public static readonly ModelElementFactory INSTANCE = new ModelElementFactory();

        private ModelElementFactory() { }

        /// <summary>
        /// Reports Xml. The enum's Internal and similar aliases all equal Obj, so none of them
        /// names this factory.
        /// </summary>
        public ModelElementFactoryType GetFactoryType() => ModelElementFactoryType.Xml;

        /// <summary>
        /// Passes this factory to the new model. The overload below also passes the four host
        /// handles.
        /// </summary>
        public IInternalModel CreateModel() => new CommonLookModel(this);

        /// <summary>
        /// Builds the model around the host's plugin extension, view document, path name and
        /// document handles, in that order.
        /// </summary>
        public IInternalModel CreateModel(IntPtr pluginExtension, IntPtr avDoc, IntPtr asPathName, IntPtr pdDoc)
            => new CommonLookModel(this, pluginExtension, avDoc, asPathName, pdDoc);

        /// <summary>
        /// Returns a new element for the type, or null for None, Model and unlisted types.
        /// </summary>
        public IInternalModelElement Create(ElementType elementType, string elementTypeName, IInternalModel model)
        {
            // Each case builds a fresh object, so repeated calls for the same type give separate
            // elements.
            switch (elementType)
            {
                case ElementType.Doc: return new Doc(model);
                case ElementType.MetaData: return new MetaData(model);
                case ElementType.OCConfigs: return new OptionalContentConfigs(model);
                case ElementType.OCConfig: return new OptionalContentConfig(model);
                case ElementType.UntaggedContent: return new UntaggedContent(model);
                case ElementType.Threads: return new Threads(model);
                case ElementType.Thread: return new Thread(model);
                case ElementType.Bead: return new Bead(model);
                case ElementType.Pages: return new Pages(model);
                case ElementType.Page: return new Page(model);
                case ElementType.Bookmarks: return new Bookmarks(model);
                case ElementType.Bookmark: return new Bookmark(model);
                case ElementType.Annotations: return new Annotations(model);
                case ElementType.Annotation: return new Annotation(model);
                case ElementType.Artifacts: return new Artifacts(model);
                case ElementType.Artifact: return new Artifact(model);
                case ElementType.Text: return new Text(model);
                case ElementType.InternalText: return new InternalText(model);
                case ElementType.TextRun: return new TextRun(model);
                case ElementType.Image: return new Image(model);
                case ElementType.PS: return new PS(model);
                case ElementType.XObject: return new XObject(model);
                case ElementType.FormXObject: return new FormXObject(model);
                case ElementType.Path: return new Path(model);
                case ElementType.Shading: return new Shading(model);
                case ElementType.SoftMask: return new SoftMask(model);
                case ElementType.Fonts: return new Fonts(model);
                // Font builds the general Font class, distinct from the Type1, TrueType, Type0 and
                // Type3 classes below. A caller must pass the specific type to get the specific
                // class.
                case ElementType.Font: return new Font(model);
                case ElementType.Type1Font: return new Type1Font(model);
                case ElementType.TrueTypeFont: return new TrueTypeFont(model);
                case ElementType.Type0Font: return new Type0Font(model);
                case ElementType.Type3Font: return new Type3Font(model);
                // DescendantFont builds a DescendantCIDFont. OCConfigs and OCConfig likewise map
                // to classes with longer names.
                case ElementType.DescendantFont: return new DescendantCIDFont(model);
                case ElementType.CIDSystemInfo: return new CIDSystemInfo(model);
                case ElementType.NameEncoding: return new NameEncoding(model);
                case ElementType.DictionaryEncoding: return new DictionaryEncoding(model);
                case ElementType.StreamEncoding: return new StreamEncoding(model);
                case ElementType.FontDescriptor: return new FontDescriptor(model);
                case ElementType.NamedDestinations: return new NamedDestinations(model);
                case ElementType.Destination: return new Destination(model);
                case ElementType.NamedDestination: return new NamedDestination(model);
                case ElementType.NamedAction: return new NamedAction(model);
                case ElementType.RoleMap: return new RoleMap(model);
                case ElementType.Entry: return new Entry(model);
                case ElementType.Script: return new Script(model);
                // These ten text-valued types share TextModelElement and are the only cases that
                // use elementTypeName. For example, Create(ElementType.Title, "Title", model)
                // returns new TextModelElement("Title", ElementType.Title, model).
                case ElementType.Title:
                case ElementType.Author:
                case ElementType.Subject:
                case ElementType.Keywords:
                case ElementType.DocLang:
                case ElementType.DisplayDocTitle:
                case ElementType.Suspects:
                case ElementType.XMP:
                case ElementType.CustomTag:
                case ElementType.MappedTo:
                    return new TextModelElement(elementTypeName, elementType, model);
                case ElementType.MarkedContainer: return new MarkedContainer(model);
                case ElementType.Tags: return new Tags(model);
                // None and Model give null, so callers must handle a null result. Model objects
                // come only from CreateModel.
                case ElementType.None:
                case ElementType.Model:
                    return null;
                // Any other type gives null unless ModelUtil.IsTagType accepts it. A new non-tag
                // element type therefore needs its own case here, or Create returns null for it.
                default:
                    // Every structure tag type is one Tag class that keeps its ElementType, as in the Obj factory.
                    return ModelUtil.IsTagType(elementType) ? new Tag(elementType, model) : null;
            }
        }
    }
}
