/*
 * Each test loads a hand-built model string through TestDocument.Load and checks what it reads
 * back: element types, attributes, parent links, lookups by id and by page, and whether elements
 * reached by different routes are the same object. The round-trip test writes the loaded model
 * with the handler, reloads that file, and compares the Doc element's XML and the element types.
 * The other tests cover the bounding-box union over a nested tag, a file that is not XML, and a
 * second load of a model that is already loaded.
 */
using System;
using System.IO;
using System.Xml;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using Xunit;
using static Tests.TestDocument;

namespace Tests.CyviDor
{
    // The Xml model path, with no host: a model file made here loads through the Xml handler,
    // writes back and reloads.
    public class XmlModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own file name in the
        /// temp folder and no test reads another's model.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid() + ".xml");

        /// <summary>
        /// File.Delete does not throw when the file does not exist, so tests that never write it
        /// still clean up.
        /// </summary>
        public void Dispose() => File.Delete(file);

        /// <summary>
        /// Builds a Text element holding one TextRun, whose id is one higher and whose numChars is
        /// the text's length. For example, Run(42, "Hello") gives Text 42 around TextRun 43 with
        /// numChars 5, and lookups use the Text id.
        /// </summary>
        static string Run(int id, string text) =>
            $"<Text id='{id}'><TextRun id='{id + 1}' pageNum='0' BBox='' optional='0' fontId='-1' renderMode='0' splittable='0' " +
            $"unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        // Doc with metadata, one page, bookmarks (one nested) and Document > H1, P (text runs), Figure (image).
        static readonly string ModelXml =
            Doc + "<MetaData id='9' hasDocLang='1' isPDFUACompliant='0' hasDispDocTitle='1' hasDCTitle='1' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'>Report</Title><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'>en-US</DocLang>" +
            "<DisplayDocTitle id='6'>1</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            Configs + "<Bookmarks id='14'><Bookmark id='30' Type='GoTo' Title='Chapter 1' Dest='[0 /Fit]'>" +
            "<Bookmark id='31' Type='GoTo' Title='Section 1.1' Dest='[0 /Fit]'/></Bookmark></Bookmarks><RoleMap id='15'/>" + Page +
            "<Tags id='18'>" + Tag(24, "Document", "",
                Tag(25, "H1", "", Run(40, "Title")) + Tag(26, "P", "", Run(42, "Hello")) +
                Tag(27, "Figure", "A chart", "<Image id='44' pageNum='0' BBox='' optional='0'/>")) + "</Tags>" +
            "<NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "H1") + Info("Tag", 26, 24, "P") + Info("Tag", 27, 24, "Figure") + Info("Text", 42, 26) +
            Info("Bookmark", 30, 14) + Info("Bookmark", 31, 30) + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='H1'/><Tag id='26' elementType='P'/><Tag id='27' elementType='Figure'/></TagID24></tagIDsToDirectChildren>" +
            "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren>" +
            "<rootBookmarkDirectChildren><Bookmark id='30'/></rootBookmarkDirectChildren></ModelElementCollections></Doc>";

        /// <summary>
        /// Every load uses this test's file; the round-trip test calls it with null right after
        /// WriteModel has filled that file.
        /// </summary>
        IInternalModel Load(string xml) => TestDocument.Load(file, xml);

        [Fact]
        public void LoadedModelReadsBackTypesAttributesAndLinks()
        {
            IInternalModel model = Load(ModelXml);
            Assert.True(model.IsLoaded());
            Assert.Equal(ModelElementFactoryType.Xml, model.GetModelElementFactoryType());
            IDoc doc = model.GetDoc();
            Assert.Equal("Report", doc.GetMetadata().GetTitle());
            Assert.Equal("en-US", doc.GetMetadata().GetLanguage());

            // The first child under Tags is the Document tag 24, and its three children are the
            // H1, P and Figure listed for TagID24 in the collections.
            ITag document = (ITag)doc.GetTags().GetFirstChildElement();
            Assert.Equal(ElementType.Document, document.GetElementType());
            Assert.Equal(3, document.GetChildrenCount());
            ITag figure = (ITag)model.GetModelElementById(27);
            Assert.Equal(ElementType.Figure, figure.GetElementType());
            Assert.Equal("A chart", figure.GetAltText());
            // Assert.Same checks reference identity: the tag found by id and the tag reached by
            // walking the tree must be one object.
            Assert.Same(document, figure.GetParent());
            Assert.Equal(ElementType.Image, figure.GetFirstChildElement().GetElementType());
            Assert.Equal("Hello", ((IText)model.GetModelElementById(42)).GetText());
            // Id 42 is the Text wrapper made by Run, so its parent is the P tag 26.
            Assert.Same(model.GetModelElementById(26), model.GetModelElementById(42).GetParent());

            IPage page = model.GetPage(0);
            Assert.Same(model.GetModelElementById(23), page);
            // The page sits under the Pages container of the untagged content, not under the tag
            // tree.
            Assert.Same(doc.GetUntaggedContent().GetPages(), page.GetParent());
            Assert.Equal("0,0,40108032,51904512", page.GetMediaBox().ToString());
            Assert.Equal("0,0,0,0", page.GetCropBox().ToString()); // the empty box, read without the host
            IBookmark chapter = (IBookmark)doc.GetBookmarks().GetFirstChildElement();
            Assert.Equal("Chapter 1", chapter.GetTitle());
            Assert.Equal("Section 1.1", ((IBookmark)chapter.GetFirstChildElement()).GetTitle());
            // The collections' root bookmark entry is the same object as the tree's first
            // bookmark.
            Assert.Same(chapter, model.GetModelElementCollections().rootBookmarkDirectChildren[0]);
        }

        [Fact]
        public void WrittenModelReloadsToTheSameElements()
        {
            IInternalModel model = Load(ModelXml);
            Handler().WriteModel(model, file);
            string docXml = ((XmlElement)model.GetDoc()).OuterXml;
            // The collections block given in the source XML is not inside the Doc element, so the
            // comparison below covers the document tree alone.
            Assert.DoesNotContain("ModelElementCollections", docXml);

            IInternalModel reloaded = Load(null);
            Assert.Equal(docXml, ((XmlElement)reloaded.GetDoc()).OuterXml);
            foreach (int id in new[] { 23, 24, 25, 26, 27, 30, 31, 42 })
                Assert.Equal(model.GetModelElementById(id).GetElementType(), reloaded.GetModelElementById(id).GetElementType());
            // The reload rebuilds parent and page links as well as element types.
            Assert.Same(reloaded.GetModelElementById(24), reloaded.GetModelElementById(25).GetParent());
            Assert.Same(reloaded.GetModelElementById(23), reloaded.GetPage(0));
        }

        // The union of a tag's boxes takes in the boxes before a nested tag as well as the nested tag's.
        [Fact]
        public void BBoxUnionKeepsTheBoxesBeforeANestedTag()
        {
            string Image(int id, string box) => $"<Image id='{id}' pageNum='0' BBox='{box}' optional='0'/>";
            // The empty Document tag is replaced by P 25, which holds image 44 followed by Span 26
            // holding image 45, and both new tags get Info entries under their parents.
            IInternalModel model = Load(EmptyDocument.Replace(Tag(24, "Document", "", ""), Tag(24, "Document", "",
                Tag(25, "P", "", Image(44, "0,0,10,10") + Tag(26, "Span", "", Image(45, "20,20,30,30")))))
                .Replace("</modelElementInfos>", Info("Tag", 25, 24, "P") + Info("Tag", 26, 25, "Span") + "</modelElementInfos>"));
            var union = new InternalModelUtil.PDFRect();
            InternalModelUtil.CalculateBBoxUnion((IEnumerableModelElement)model.GetModelElementById(25), ref union, true);
            // Boxes 0,0,10,10 and 20,20,30,30 union to 0,0,30,30. If the first image were dropped
            // on reaching the Span, the result would be 20,20,30,30.
            Assert.Equal("0,0,30,30", union.ToString());
        }

        [Fact]
        public void FileThatIsNotXmlIsRefusedAndLeavesTheModelUnloaded()
        {
            IInternalModel model = Handler().GetModelElementFactory().CreateModel();
            File.WriteAllText(file, "%PDF-1.7 not a model");
            Assert.Throws<XmlException>(() => Handler().ReLoadModelFromXmlFile(model, file));
            // After the XmlException the model is neither loaded nor still marked as loading.
            Assert.False(model.IsLoaded());
            Assert.False(model.IsLoading());
        }

        [Fact]
        public void LoadedModelRefusesASecondLoad()
        {
            IInternalModel model = Load(ModelXml);
            // A model that has finished loading throws ModelException instead of loading the same
            // XML again.
            Assert.Throws<ModelException>(() => model.LoadModelFromXmlString(ModelXml));
        }
    }
}
