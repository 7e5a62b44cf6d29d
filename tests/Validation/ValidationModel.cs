/*
 * Produces the XML of a test document where a fault name changes one piece, either by dropping or
 * altering a correct feature or by adding a structure such as TBody sections, doubled cells or a
 * Warichu. The local helpers Tag and Text draw new ids from one shared counter, and each Tag call
 * adds an Info entry to a list that is written into modelElementInfos at the end. A fault name
 * that matches no case, such as "clean", leaves the document unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviDor.Model;
using static Tests.TestDocument;

namespace Tests.Validation
{
    // Builds a one-page document model as the Xml model reads it (no host), with one fault put in
    // on request, and loads it through the Xml model handler.
    static class ValidationModel
    {
        /// <summary>
        /// The fault picks the XML content, and the file path is handed on unchanged to
        /// TestDocument.Load along with that XML.
        /// </summary>
        public static IModel Load(string fault, string file) => TestDocument.Load(file, Xml(fault));

        public static string Xml(string fault)
        {
            // Ids above 100 go to tags, text, runs, images and annotations, while the fixed ids
            // below 100 belong to Doc parts: 23 is the page and 50 is the font that every run
            // refers to.
            int id = 100;
            // The page entry pairs page id 23 with 16, the id of the Pages element, just as each
            // tag entry below pairs with 18, the Tags element.
            var infos = new List<string> { Info("Page", 23, 16) };
            string Tag(string type, string kids, string alt = "")
            {
                // Arguments are evaluated before the call, so children take lower ids than their
                // parent: in Tag("H1", Text("Sales")) the Text takes 101, its run 102 and H1 103.
                int tagId = ++id;
                infos.Add(Info("Tag", tagId, 18, type));
                return $"<Tag id='{tagId}' elementType='{type}' tagTypeName='{type}' PdfID='' Title='' Alt='{alt}' ActualText='' E='' Lang='' hasTitle='0' " +
                    $"hasAlt='{(alt == "" ? 0 : 1)}' hasActualText='0' hasE='0' hasLang='0' BBox='0,0,100,100' Placement='Block' Scope='Column' hasScope='1'>{kids}</Tag>";
            }
            // numChars is the string's Length.
            string Text(string text) =>
                $"<Text id='{++id}'><TextRun id='{++id}' pageNum='0' BBox='0,0,10,10' optional='0' fontId='50' renderMode='0' splittable='0' " +
                $"unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";
            // With "tbodies" each row is wrapped in its own TBody, so the table holds two TBody
            // sections.
            string Body(string row) => fault == "tbodies" ? Tag("TBody", row) : row;
            // With "wide" each row gets a second cell of the same type, which makes a two-column
            // table.
            string Cell(string type, string text) => Tag(type, Text(text)) + (fault == "wide" ? Tag(type, Text(text)) : "");

            // An empty title or language also sets hasDCTitle or hasDocLang to 0 in the MetaData
            // element.
            string title = fault == "title" ? "" : "Report", lang = fault == "language" ? "" : "en-US";
            // With "untagged" the Tags element is empty and no tag entries are added. The extra LI
            // for "list" sits after the L tag as a sibling, holding only an LBody.
            string tags = fault == "untagged" ? "" : Tag("Document",
                Tag("H1", Text("Sales")) + Tag("P", Text(fault == "spelling" ? "Helo" : "Hello")) + Tag(fault == "headings" ? "H3" : "H2", Text("Part")) +
                Tag("Figure", $"<Image id='{++id}' pageNum='0' BBox='0,0,100,100' optional='0'/>", fault == "figure" ? "" : "A chart") +
                Tag("Table", Body(Tag("TR", Cell(fault == "table" ? "TD" : "TH", "Name"))) + Body(Tag("TR", Cell("TD", "Ann")))) +
                Tag(fault == "link" ? "P" : "Link", $"<Annotation id='{++id}' pageNum='0' BBox='0,0,4000000,4000000' optional='0' Subtype='Link' Title='' Hidden='0' N='1' " +
                    "Contents='Home page' hasContents='1' TU='' Ff='0' Parent='' FT='' hasTU='0' T='' hasT='0' hasFf='0' IsMap='0' Target='[0 /Fit]' TargetType='GotoDestination'/>" + Text("Home")) +
                Tag("L", Tag("LI", Tag("Lbl", Text("1.")) + Tag("LBody", Text("one")))) + (fault == "list" ? Tag("LI", Tag("LBody", Text("two"))) : "") +
                (fault == "warichu" ? Tag("P", Tag("Warichu", Tag("WP", Text("(")) + Tag("WT", Text("note")) + Tag("WP", Text(")")))) : ""));
            // infos is read only here, after every Tag call has run, so it holds all entries;
            // "font" clears isEmbedded and "metadata" sets DisplayDocTitle to 0.
            return "<Doc id='20' SessionID='s1' numPages='1' filePath='report.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
                $"<MetaData id='9' hasDocLang='{(lang == "" ? 0 : 1)}' isPDFUACompliant='1' hasDispDocTitle='1' hasDCTitle='{(title == "" ? 0 : 1)}' isSection508Compliant='0' " +
                "isWCAG2Compliant='0' isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
                $"<Title id='1'>{title}</Title><Author id='2'>Ann</Author><Subject id='3'>Sales</Subject><Keywords id='4'>sales</Keywords><DocLang id='5'>{lang}</DocLang>" +
                $"<DisplayDocTitle id='6'>{(fault == "metadata" ? 0 : 1)}</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'>&lt;x:xmpmeta/&gt;</XMP></MetaData>" +
                "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'>" +
                "<TrueTypeFont id='50' name='Arial' size='12' textSize='12' sizeFloat='12' textSizeFloat='12' scaledSize='12' encoding='WinAnsiEncoding' bold='0' italic='0' " +
                $"color='0' smallCaps='0' allCaps='0' isEmbedded='{(fault == "font" ? 0 : 1)}' subtype='TrueType' toUnicode='' symbolic='0' encodingTypeName='' encodingEntry='' fontDescriptor='' baseFont='Arial'/>" +
                "</Fonts><Bookmarks id='14'/><RoleMap id='15'/><UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' " +
                "cropBox='' bleedBox='' artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'><Artifacts id='21'/><Annotations id='22'/></Page></Pages></UntaggedContent>" +
                $"<Tags id='18'>{tags}</Tags><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>{string.Concat(infos)}</modelElementInfos>" +
                "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";
        }
    }
}
