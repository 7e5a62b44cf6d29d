/*
 * Builds model objects for the implementation family reported as ModelElementFactoryType.Obj. The
 * two CreateModel overloads make a CommonLookModel bound to this factory, with or without Acrobat
 * plugin, document, path and PD document handles, and Create turns an ElementType into a new
 * element bound to a given model. The model goes into every element constructor, where
 * ModelElement runs Init at once unless the model is still loading. Create sorts types into three
 * groups: types with their own class, text-valued types sharing TextModelElement, and structure
 * tag types sharing Tag; None, Model and any unlisted value give null.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj{
	public class ModelElementFactory : IModelElementFactory{
		/// <summary>
		/// The constructor is private, so code outside this class cannot make another factory and
		/// must use this shared instance.
		/// </summary>
		public static readonly ModelElementFactory INSTANCE=new ModelElementFactory();

        private ModelElementFactory(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "ModelElementFactory", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "ModelElementFactory", "Finish");
        }

        /// <summary>
        /// Identifies which implementation family produced a model, as a fixed value.
        /// </summary>
        public ModelElementFactoryType GetFactoryType() {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "GetFactoryType", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "GetFactoryType", "Finish");
			return ModelElementFactoryType.Obj;
        }

        /// <summary>
        /// Model without any Acrobat handles; it still receives this factory.
        /// </summary>
        public IInternalModel CreateModel() {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Begin");
			CommonLookModel res = new CommonLookModel(this);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Finish");
			return res;
        }
        /// <summary>
        /// The four handles go to CommonLookModel unchanged; this method neither checks them for
        /// zero nor keeps them.
        /// </summary>
        public IInternalModel CreateModel(System.IntPtr pluginExtension, System.IntPtr avDoc, System.IntPtr asPathName, System.IntPtr pdDoc) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Begin");
            CommonLookModel res = new CommonLookModel(this,
				pluginExtension, avDoc, asPathName, pdDoc);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Finish");
			return res;
        }
        /// <summary>
        /// elementTypeName is read only by the text group below, and every other case ignores it. A
        /// null model is passed through, in which case ModelElement skips Init.
        /// </summary>
        public IInternalModelElement Create(ElementType elementType, string elementTypeName, IInternalModel model) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Begin");
			// Each body ends in a return, so no case falls into the next; stacked labels with no
			// body share the body that follows them.
			switch (elementType){
				//основные
				case ElementType.Doc:
					// Every case in this group hands the constructor only the model, so the chosen
					// class alone fixes what is built.
					Doc doc=new Doc(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return doc;
				case ElementType.MetaData:
					MetaData metaData=new MetaData(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return metaData;
				// Plural and singular names, as here and for Pages and Page, Bookmarks and
				// Bookmark or Fonts and Font, are separate element types with separate classes.
				// This factory sets no parent; ModelElement.SetParent is the member for that link.
				case ElementType.OCConfigs:
					OptionalContentConfigs ocConfigs=new OptionalContentConfigs(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return ocConfigs;
				case ElementType.OCConfig:
					OptionalContentConfig ocConfig=new OptionalContentConfig(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return ocConfig;
				case ElementType.UntaggedContent:
					UntaggedContent untaggedContent=new UntaggedContent(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return untaggedContent;
				// Threads, Thread and Bead are three distinct types, each built on its own with no
				// link between them.
				case ElementType.Threads:
					Threads threads=new Threads(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return threads;
				case ElementType.Thread:
					// Thread, Path, Image and Font resolve to model classes rather than framework
					// types, since the file imports none of System.Threading, System.IO or
					// System.Drawing.
					Thread thread=new Thread(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return thread;
				case ElementType.Bead:
					Bead bead=new Bead(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return bead;
				case ElementType.Pages:
					Pages pages=new Pages(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return pages;
				case ElementType.Page:
					Page page=new Page(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return page;
				case ElementType.Bookmarks:
					Bookmarks bookmarks=new Bookmarks(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return bookmarks;
				case ElementType.Bookmark:
					Bookmark bookmark=new Bookmark(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return bookmark;
				case ElementType.Annotations:
					Annotations annotations=new Annotations(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return annotations;
				case ElementType.Annotation:
					Annotation annotation=new Annotation(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return annotation;
				case ElementType.Artifacts:
					Artifacts artifacts=new Artifacts(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return artifacts;
				case ElementType.Artifact:
					Artifact artifact=new Artifact(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return artifact;
				// Text, InternalText and TextRun map one to one onto classes of the same name.
				case ElementType.Text:
					Text text=new Text(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return text;
				case ElementType.InternalText:
					InternalText internalText=new InternalText(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return internalText;
				case ElementType.TextRun:
					TextRun textRun=new TextRun(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return textRun;
				case ElementType.Image:
					Image image=new Image(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return image;
				case ElementType.PS:
					PS ps=new PS(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return ps;
				case ElementType.XObject:
					XObject xObject=new XObject(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return xObject;
				// FormXObject has its own class apart from XObject; the factory picks by the type
				// value only and inspects no PDF object.
				case ElementType.FormXObject:
					FormXObject formXObject=new FormXObject(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return formXObject;
				case ElementType.Path:
					Path path=new Path(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return path;
				case ElementType.Shading:
					Shading shading=new Shading(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return shading;
				case ElementType.SoftMask:
					SoftMask softMask=new SoftMask(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return softMask;
				case ElementType.Fonts:
					Fonts fonts=new Fonts(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return fonts;
				case ElementType.Font:
					Font font=new Font(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return font;
				// Each font subtype has its own class, separate from the generic Font above, and
				// the caller chooses the subtype through the ElementType it passes.
				case ElementType.Type1Font:
					Type1Font type1Font=new Type1Font(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return type1Font;
				case ElementType.TrueTypeFont:
					TrueTypeFont trueTypeFont=new TrueTypeFont(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return trueTypeFont;
				case ElementType.Type0Font:
					Type0Font type0Font=new Type0Font(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return type0Font;
				case ElementType.Type3Font:
					Type3Font type3Font=new Type3Font(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return type3Font;
				// The type value and the class name differ here, DescendantFont giving
				// DescendantCIDFont, so a search by one name will not find the other.
				case ElementType.DescendantFont:
					DescendantCIDFont descendantCIDFont=new DescendantCIDFont(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return descendantCIDFont;
				case ElementType.CIDSystemInfo:
					CIDSystemInfo cidSystemInfo=new CIDSystemInfo(model);
					return cidSystemInfo;
				// Name, dictionary and stream encodings are three element types, each with its own
				// class.
				case ElementType.NameEncoding:
					NameEncoding nameEncoding=new NameEncoding(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return nameEncoding;
				case ElementType.DictionaryEncoding:
					DictionaryEncoding dictionaryEncoding=new DictionaryEncoding(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return dictionaryEncoding;
				case ElementType.StreamEncoding:
					StreamEncoding streamEncoding=new StreamEncoding(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return streamEncoding;
				case ElementType.FontDescriptor:
					FontDescriptor fontDescriptor=new FontDescriptor(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return fontDescriptor;
				// The collection, Destination and NamedDestination are distinct types; a
				// NamedDestination is not built as a Destination here.
				case ElementType.NamedDestinations:
					NamedDestinations namedDestinations=new NamedDestinations(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return namedDestinations;
				case ElementType.Destination:
					Destination destination=new Destination(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return destination;
				case ElementType.NamedDestination:
					NamedDestination namedDestination=new NamedDestination(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return namedDestination;
				case ElementType.NamedAction:
					NamedAction namedAction=new NamedAction(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return namedAction;
				// RoleMap and Entry are separate element types; the factory does not tie an Entry
				// to any RoleMap.
				case ElementType.RoleMap:
					RoleMap roleMap=new RoleMap(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return roleMap;
				case ElementType.Entry:
					Entry entry=new Entry(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return entry;
				case ElementType.Script:
					Script script=new Script(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return script;
				//текстовые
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
					// These ten types share one class, and unlike the other groups both the
					// caller's elementTypeName and the elementType go to its constructor.
					// Create(ElementType.Author, "Author", m) and Create(ElementType.Title,
					// "Title", m) both give a TextModelElement, differing only in those two
					// arguments.
					TextModelElement textModelElement=new TextModelElement(elementTypeName, elementType, model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return textModelElement;
				//любой контейнер с MCID		
				case ElementType.MarkedContainer:
					// Built from the model alone, like the dedicated classes, whatever
					// elementTypeName is given.
					MarkedContainer markedContainer=new MarkedContainer(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return markedContainer;
				//теги
				case ElementType.Tags:
					// The tags root has its own class, apart from the Tag class used for the
					// structure types below.
					Tags tags=new Tags(model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return tags;
				case ElementType.Tag:
				case ElementType.Document:
				case ElementType.Part:
				case ElementType.Table:
				case ElementType.TD:
				case ElementType.TH:
				case ElementType.TR:
				case ElementType.Figure:
				case ElementType.Sect:
				case ElementType.Div:
				case ElementType.Span:
				case ElementType.P:
				case ElementType.Caption:
				case ElementType.BlockQuote:
				case ElementType.H:
				case ElementType.H1:
				case ElementType.H2:
				case ElementType.H3:
				case ElementType.H4:
				case ElementType.H5:
				case ElementType.H6:
				case ElementType.Link:
				case ElementType.Quote:
				case ElementType.Code:
				case ElementType.Art:
				case ElementType.Annot:
				case ElementType.BibEntry:
				case ElementType.Form:
				case ElementType.Formula:
				case ElementType.Index:
				case ElementType.NonStruct:
				case ElementType.Private:
				case ElementType.L:
				case ElementType.LI:
				case ElementType.Lbl:
				case ElementType.LBody:
				case ElementType.Note:
				case ElementType.Reference:
				case ElementType.TOC:
				case ElementType.TOCI:
				case ElementType.TBody:
				case ElementType.TFoot:
				case ElementType.THead:
				case ElementType.Ruby:
				case ElementType.RB:
				case ElementType.RT:
				case ElementType.RP:
				case ElementType.Warichu:
				case ElementType.WT:
				case ElementType.WP:
					// One class serves the whole list, told apart only by the elementType
					// argument, and elementTypeName is not passed. Create(ElementType.H1, "H1", m)
					// and Create(ElementType.P, "P", m) both return Tag. A further structure type
					// served by Tag is added as one more case label here.
					Tag tag=new Tag(elementType, model);
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
					return tag;
				// служебные
				case ElementType.None:
				// Model has no element class here, since models come from CreateModel. default
				// catches every value not listed above, so Create returns null instead of throwing
				// and callers must check the result.
				case ElementType.Model:
				default:
					ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
                    return null;
			}
        }
    }
}
