using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Microsoft.Practices.Prism.Events;

namespace Tests
{
    // A model loaded from XML through the Xml model handler with no host, and the PDFDocument over its
    // IDoc handed to DocumentFactory by reflection, as DisplayDoc does once the host has opened the file.
    // A test class deriving from it gets both over its own model XML; the pieces below build that XML.
    public abstract class TestDocument : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid() + ".xml");
        protected readonly IDoc doc;
        protected readonly PDFDocument document;

        protected TestDocument(string xml)
        {
            doc = Load(file, xml).GetDoc();
            document = Open(doc);
        }

        public void Dispose()
        {
            Close();
            File.Delete(file);
        }

        // A file of the repository, found from where this source file was compiled.
        public static string RepoFile(string relative, [CallerFilePath] string here = "") =>
            Path.Combine(Path.GetDirectoryName(here), "..", "..", relative);

        // WPF asks a control's command CanExecute with the control's parameter as soon as the command is set
        // (the inert WPF does not): each operation's command and parameter are set in the order given
        // ("Command", "CommandParameter"), and the command is asked when it is set.
        public static void SetAsWpfDoes(System.Collections.Generic.IEnumerable<GarsaNex.LanteTro.PDF.Infrastructure.Operation> operations, string[] setters)
        {
            foreach (var operation in operations)
            {
                object parameter = null;
                foreach (string setter in setters)
                    if (setter == "CommandParameter") parameter = operation.CommandParameter;
                    else operation.Command.CanExecute(parameter);
            }
        }

        // The tree control as a panel's view places it, over the panel's TreeRoot. The inert WPF registers
        // no ItemsControl.ItemsSourceProperty, whose metadata the control overrides, so one is registered first.
        // (WPF types stay out of the signature: xunit reads it before the inert WPF is installed.)
        public static void PlaceTreeControl(object treeRoot)
        {
            var itemsSource = typeof(System.Windows.Controls.ItemsControl).GetField("ItemsSourceProperty");
            if (itemsSource.GetValue(null) == null)
                itemsSource.SetValue(null, System.Windows.DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(System.Windows.Controls.ItemsControl)));
            // Mono's DependencyObject does not call a property's changed callback, which WPF calls on setting
            // Model: the rows are made as it makes them. The rows it listens to keep the control.
            new WpfTreeControl.Tree.TreeList { Model = treeRoot }.Refresh();
        }

        public static IInternalModelHandler Handler() =>
            (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);

        // Writes the xml to the file (unless it is null) and loads the file.
        public static IInternalModel Load(string file, string xml = null)
        {
            if (xml != null) File.WriteAllText(file, xml);
            IInternalModelHandler handler = Handler();
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);
            return model;
        }

        // events: the aggregator already in use, as the shell's, when panels were made before the document
        public static PDFDocument Open(IDoc doc, IEventAggregator events = null)
        {
            // Earlier tests' documents are finalized before this one is made, so their finalizers do
            // not run during this test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            DocumentFactory.TheEventAggregator = events ?? new EventAggregator();
            var document = (PDFDocument)typeof(PDFDocument).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IDoc) }, null)
                .Invoke(new object[] { doc });
            SetDocument(document);
            return document;
        }

        public static void Close() => SetDocument(null);

        static void SetDocument(PDFDocument value) =>
            typeof(DocumentFactory).GetProperty("Document", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        public const string Doc =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>";

        // no title, no language, not shown
        public const string MetaData =
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>";

        public const string Configs = "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/>";

        // everything up to the role map, with no bookmarks
        public const string Head = Doc + MetaData + Configs + "<Bookmarks id='14'/>";

        // the untagged content up to page 0's artifacts
        public const string PageStart =
            "<UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' " +
            "artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'>";

        public const string Page = PageStart + "<Artifacts id='21'/><Annotations id='22'/></Page></Pages></UntaggedContent>";

        // the collections' end for page 0 and the Document tag 24, no bookmarks
        public const string Tail =
            "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren>" +
            "<rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        // page 0 with no content and the Document tag 24 with no kids
        public static readonly string EmptyDocument = Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", "") +
            "</Tags><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            "</modelElementInfos><tagIDsToDirectChildren><TagID24/></tagIDsToDirectChildren>" + Tail;

        public static string Tag(int id, string type, string alt, string kids) =>
            $"<Tag id='{id}' elementType='{type}' tagTypeName='{type}' PdfID='' Title='' Alt='{alt}' ActualText='' E='' Lang='' " +
            $"hasTitle='0' hasAlt='{(alt == "" ? 0 : 1)}' hasActualText='0' hasE='0' hasLang='0'>{kids}</Tag>";

        public static string Info(string name, int id, int parent, string type = null) =>
            $"<{name} id='{id}'{(type == null ? "" : $" elementType='{type}'")} flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='{parent}'/>";
    }
}
