/*
 * Builds the document model and its elements from an ElementType value, reporting itself as the
 * library factory kind. Both CreateModel overloads return a new model that receives this factory;
 * the second overload also hands over four native handles. Create switches on the element type and
 * builds the matching object around the given model. It returns the object as
 * IInternalModelElement, or null for types it has no case for. Each public method writes Begin and
 * Finish entries through the ActionLogger singleton, and the factory has no fields, so calls do
 * not affect one another.
 */
using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Obj;
using LoggerLibrary;
using System;
namespace CyviDor.Model.Impl.PDFLibrary
{
	internal class ModelElementFactory : IModelElementFactory
	{
		public ModelElementFactory()
		{
			// Logging is all the constructor does; with no fields to set up, one instance can
			// serve any number of models.
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "ModelElementFactory", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "ModelElementFactory", "Finish");
		}

		/// <summary>
		/// Always returns ModelElementFactoryType.Library; no other method of this class reads it.
		/// </summary>
		public ModelElementFactoryType GetFactoryType()
		{
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "GetFactoryType", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "GetFactoryType", "Finish");
			return ModelElementFactoryType.Library;
		}

		/// <summary>
		/// Builds a model with no native handles, passing this factory as its first argument;
		/// nothing is cached, so each call yields a distinct model.
		/// </summary>
		public IInternalModel CreateModel()
		{
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Begin");
			CommonLookModel lanteTroModel = new CommonLookModel(this);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Finish");
			return lanteTroModel;
		}

		/// <summary>
		/// Builds a model bound to native handles passed in as nint; they are handed to
		/// the model unchanged and not checked here.
		/// </summary>
		public IInternalModel CreateModel(nint pluginExtension, nint avDoc, nint asPathName, nint pdDoc)
		{
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Begin");
			// The handles must be passed in the constructor's parameter order. All four are nint,
			// so a swapped pair would still compile and bind the wrong handle.
			CommonLookModel lanteTroModel = new CommonLookModel(this, pluginExtension, avDoc, asPathName, pdDoc);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "CreateModel", "Finish");
			return lanteTroModel;
		}

		/// <summary>
		/// Dispatches on elementType alone and passes model to every constructor. elementTypeName
		/// is used only by the TextModelElement group; the other classes ignore it. For example,
		/// Create(ElementType.Type3Font, "x", m) returns a Type3Font whose four strings are null,
		/// and "x" is not used.
		/// </summary>
		public IInternalModelElement Create(ElementType elementType, string elementTypeName, IInternalModel model)
		{
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Begin");
			// Every case builds a new object on each call, so two calls with the same type return
			// two distinct elements.
			switch (elementType)
			{
			case ElementType.Doc:
			{
				Doc doc = new Doc(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return doc;
			}
			case ElementType.MetaData:
			{
				MetaData metaData = new MetaData(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return metaData;
			}
			case ElementType.OCConfigs:
			{
				OptionalContentConfigs val = new OptionalContentConfigs(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return val;
			}
			case ElementType.OCConfig:
			{
				OptionalContentConfig val2 = new OptionalContentConfig(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return val2;
			}
			case ElementType.UntaggedContent:
			{
				UntaggedContent val3 = new UntaggedContent(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return val3;
			}
			case ElementType.Threads:
			{
				CyviDor.Model.Impl.Obj.Threads threads = new CyviDor.Model.Impl.Obj.Threads(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return threads;
			}
			case ElementType.Thread:
			{
				CyviDor.Model.Impl.Obj.Thread thread = new CyviDor.Model.Impl.Obj.Thread(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return thread;
			}
			case ElementType.Bead:
			{
				Bead bead = new Bead(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return bead;
			}
			case ElementType.Pages:
			{
				CyviDor.Model.Impl.Obj.Pages pages = new CyviDor.Model.Impl.Obj.Pages(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return pages;
			}
			case ElementType.Page:
			{
				Page page = new Page(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return page;
			}
			case ElementType.Bookmarks:
			{
				Bookmarks bookmarks = new Bookmarks(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return bookmarks;
			}
			case ElementType.Bookmark:
			{
				Bookmark bookmark = new Bookmark(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return bookmark;
			}
			case ElementType.Annotations:
			{
				Annotations annotations = new Annotations(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return annotations;
			}
			case ElementType.Annotation:
			{
				Annotation annotation = new Annotation(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return annotation;
			}
			case ElementType.Artifacts:
			{
				Artifacts artifacts = new Artifacts(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return artifacts;
			}
			case ElementType.Artifact:
			{
				Artifact artifact = new Artifact(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return artifact;
			}
			case ElementType.Text:
			{
				Text text = new Text(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return text;
			}
			case ElementType.InternalText:
			{
				InternalText internalText = new InternalText(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return internalText;
			}
			case ElementType.TextRun:
			{
				TextRun textRun = new TextRun(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return textRun;
			}
			case ElementType.Image:
			{
				Image image = new Image(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return image;
			}
			case ElementType.PS:
			{
				PS ps = new PS(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return ps;
			}
			case ElementType.XObject:
			{
				XObject xObject = new XObject(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return xObject;
			}
			case ElementType.FormXObject:
			{
				FormXObject formXObject = new FormXObject(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return formXObject;
			}
			case ElementType.Path:
			{
				CyviDor.Model.Impl.Obj.Path path = new CyviDor.Model.Impl.Obj.Path(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return path;
			}
			case ElementType.Shading:
			{
				Shading shading = new Shading(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return shading;
			}
			case ElementType.SoftMask:
			{
				SoftMask softMask = new SoftMask(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return softMask;
			}
			case ElementType.Fonts:
			{
				Fonts fonts = new Fonts(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return fonts;
			}
			case ElementType.Font:
			{
				// Builds the plain Font class. SimpleFont is abstract and has no case, so a simple
				// font must be requested by one of its concrete types below.
				Font font = new Font(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return font;
			}
			case ElementType.Type0Font:
			{
				Type0Font type0Font = new Type0Font(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return type0Font;
			}
			// Each simple font subtype has its own case and class. TrueTypeFont also implements
			// IType1Font, so an interface test treats it as both kinds, while its element type
			// stays TrueTypeFont.
			case ElementType.Type3Font:
			{
				Type3Font type3Font = new Type3Font(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return type3Font;
			}
			case ElementType.Type1Font:
			{
				Type1Font type1Font = new Type1Font(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return type1Font;
			}
			case ElementType.TrueTypeFont:
			{
				TrueTypeFont trueTypeFont = new TrueTypeFont(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return trueTypeFont;
			}
			// The enum member and the class name differ here: ElementType.DescendantFont builds a
			// DescendantCIDFont.
			case ElementType.DescendantFont:
			{
				DescendantCIDFont descendantCIDFont = new DescendantCIDFont(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return descendantCIDFont;
			}
			// The returned element has a null registry, ordering and supplement until its setters
			// run.
			case ElementType.CIDSystemInfo:
			{
				CIDSystemInfo cIDSystemInfo = new CIDSystemInfo(model);
				return cIDSystemInfo;
			}
			// The three encoding types map to three separate classes. The factory does not choose
			// among them, so the caller must already know which encoding form it needs.
			case ElementType.NameEncoding:
			{
				NameEncoding nameEncoding = new NameEncoding(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return nameEncoding;
			}
			case ElementType.DictionaryEncoding:
			{
				DictionaryEncoding dictionaryEncoding = new DictionaryEncoding(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return dictionaryEncoding;
			}
			case ElementType.StreamEncoding:
			{
				StreamEncoding streamEncoding = new StreamEncoding(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return streamEncoding;
			}
			case ElementType.FontDescriptor:
			{
				FontDescriptor fontDescriptor = new FontDescriptor(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return fontDescriptor;
			}
			case ElementType.NamedDestinations:
			{
				NamedDestinations namedDestinations = new NamedDestinations(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return namedDestinations;
			}
			// Destination and NamedDestination are separate classes, so a plain destination is
			// never built as a named one, and NamedDestinations is the collection type.
			case ElementType.Destination:
			{
				Destination destination = new Destination(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return destination;
			}
			case ElementType.NamedDestination:
			{
				NamedDestination namedDestination = new NamedDestination(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return namedDestination;
			}
			case ElementType.NamedAction:
			{
				NamedAction namedAction = new NamedAction(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return namedAction;
			}
			case ElementType.RoleMap:
			{
				CyviDor.Model.Impl.Obj.RoleMap roleMap = new CyviDor.Model.Impl.Obj.RoleMap(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return roleMap;
			}
			case ElementType.Entry:
			{
				Entry entry = new Entry(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return entry;
			}
			// Unlike the font types, whose fields start null, the returned Script starts with
			// empty text and type strings.
			case ElementType.Script:
			{
				Script script = new Script(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return script;
			}
			// These ten types share one class, which receives both elementTypeName and elementType
			// from the caller. For example, Create(ElementType.Author, "Author", m) yields a
			// TextModelElement for Author. Nothing here checks that the name matches the type.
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
			{
				TextModelElement textModelElement = new TextModelElement(elementTypeName, elementType, model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return textModelElement;
			}
			case ElementType.MarkedContainer:
			{
				MarkedContainer markedContainer = new MarkedContainer(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return markedContainer;
			}
			// The Tags collection has its own class; only the individual structure types in the
			// next group share the Tag class.
			case ElementType.Tags:
			{
				Tags tags = new Tags(model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return tags;
			}
			// Every structure type from Tag through WP maps to the single Tag class, and the enum
			// value alone tells headings, lists, tables and the rest apart. Unlike the text group,
			// elementTypeName is not passed on.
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
			{
				Tag tag = new Tag(elementType, model);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
				return tag;
			}
			// None and Model break out of the switch to the null return, as does any ElementType
			// value with no case. Callers must check for null; a model itself comes from
			// CreateModel.
			case ElementType.None:
			case ElementType.Model:
				break;
			}
			// Reached only when no case returned, so a Finish entry is still logged before the
			// null result.
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementFactory", "Create", "Finish");
			return null;
		}
	}
}
