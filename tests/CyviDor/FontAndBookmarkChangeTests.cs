using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Acrobat.StructureValidator;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Common.Modifier;
using Tests.Validation;
using Validation;
using Xunit;
using static Tests.TestDocument;

namespace Tests.CyviDor
{
    // The document model with no host: a Type0 font written to XML and read back, then checked by 032's
    // Type0/CID font checks; changes handed to the model modifier as the editor's change manager hands
    // them over; the integrity validator's delete-parent-tree flag.
    [Collection("validation")]
    public class FontAndBookmarkChangeTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid() + ".xml");
        readonly ValidationFolder folder;
        public FontAndBookmarkChangeTests(ValidationFolder folder) { this.folder = folder; }
        public void Dispose() => File.Delete(file);

        const string Rest = "<RoleMap id='15'/><UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>{0}</modelElementInfos><rootTagDirectChildren/><rootBookmarkDirectChildren>{1}</rootBookmarkDirectChildren>" +
            "</ModelElementCollections></Doc>";

        // Its encoding's registry (A) differs from its descendant font's (B).
        const string Type0Font =
            "<Type0Font id='50' name='Mincho' size='12' textSize='12' sizeFloat='12' textSizeFloat='12' scaledSize='12' encoding='90ms-RKSJ-H' bold='0' italic='0' " +
            "color='0' smallCaps='0' allCaps='0' isEmbedded='1' subtype='Type0' toUnicode='' symbolic='0' encodingTypeName='' encodingEntry='' fontDescriptor='' " +
            "baseFont='Mincho' encRegistry='A' encOrdering='Japan1' encSupplement='2' hasEncodingDictionary='1' registry='B' ordering='Japan1' supplement='2' " +
            "descendantSubtype='CIDFontType2' descendantCID='' encodingStream=''/>";

        // A CIDFontType2 descendant with no CIDToGIDMap, set as the font builder sets it, is written with the
        // font and read back through the model with its CID system info; ACCESS_52 and 53 each report the font.
        [Fact]
        public void Type0FontWrittenAndReloadedGivesBackItsDescendantAndTheCIDFontChecksRunOnIt()
        {
            IInternalModel model = Load(file, Head.Replace("<Fonts id='13'/>", "<Fonts id='13'>" + Type0Font + "</Fonts>") + string.Format(Rest, "", ""));
            var info = (ICIDSystemInfo)model.Create(ElementType.CIDSystemInfo, true);
            info.SetRegistry("B");
            var descendant = (IDescendantCIDFont)model.Create(ElementType.DescendantFont, true);
            descendant.SetCIDSystemInfo(info);
            descendant.SetHasCIDToGIDMap(false);
            ((IType0Font)model.GetDoc().GetFonts().Cast<IModelElement>().Single()).SetDescendantCIDFont(descendant);
            Handler().WriteModel(model, file);
            IInternalModel reloaded = Load(file);
            var font = Assert.IsAssignableFrom<IType0Font>(reloaded.GetDoc().GetFonts().Cast<IModelElement>().Single());
            Assert.Equal("B", font.GetDescendantCIDFont().GetCIDSystemInfo().GetRegistry());

            var checks = new[] { "ACCESS_47", "ACCESS_49", "ACCESS_50", "ACCESS_52", "ACCESS_53" }.Select(folder.Manager.GetValidatorForID).ToList();
            var results = folder.Manager.ValidateModel(reloaded, checks, null);
            Assert.Equal(ValidationResult.FAILED, results.Single(r => r.ValidatorId == "ACCESS_47").Result); // the registries differ
            Assert.Equal(ValidationResult.PASSED, results.Single(r => r.ValidatorId == "ACCESS_49").Result);
            Assert.All(new[] { "ACCESS_52", "ACCESS_53" }, id => Assert.Same(font, results.Single(r => r.ValidatorId == id && r.Result == ValidationResult.FAILED).GetElementsWithIssues().Single()));
        }

        // A descendant whose CIDToGIDMap is the name Custom, set in the font builder's order (type, then map),
        // keeps both: ACCESS_53 reports the font.
        [Fact]
        public void DescendantKeepsItsMapTypeAndMapAndACCESS_53ReportsANameOtherThanIdentity()
        {
            IInternalModel model = Load(file, Head.Replace("<Fonts id='13'/>", "<Fonts id='13'>" + Type0Font + "</Fonts>") + string.Format(Rest, "", ""));
            var descendant = (IDescendantCIDFont)model.Create(ElementType.DescendantFont, true);
            descendant.SetHasCIDToGIDMap(true);
            descendant.SetCIDToGIDMapType("name");
            descendant.SetCIDToGIDMap("Custom");
            Assert.Equal("name", descendant.GetCIDToGIDMapType());
            var font = (IType0Font)model.GetDoc().GetFonts().Cast<IModelElement>().Single();
            font.SetDescendantCIDFont(descendant);

            var results = folder.Manager.ValidateModel(model, new[] { folder.Manager.GetValidatorForID("ACCESS_53") }.ToList(), null);
            Assert.Same(font, results.Single(r => r.ValidatorId == "ACCESS_53" && r.Result == ValidationResult.FAILED).GetElementsWithIssues().Single());
        }

        // On a machine whose culture writes a decimal comma, a fractional font size reads back (the font
        // builder reads it when it looks for a font it has made).
        [Fact]
        public void FractionalFontSizeReadsBackUnderACommaCulture()
        {
            IInternalModel model = Load(file, Head.Replace("<Fonts id='13'/>", "<Fonts id='13'>" + Type0Font + "</Fonts>") + string.Format(Rest, "", ""));
            var font = (IFont)model.GetDoc().GetFonts().Cast<IModelElement>().Single();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                font.SetSizeAsFloat(12.5f);
                Assert.Equal(12.5f, font.GetSizeAsFloat());
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        // In the host-backed (Obj) model, a bookmark moved to the front of its own parent is moved there,
        // and a bookmark cannot become its own child.
        [Fact]
        public void BookmarkPrependedInItsOwnParentMovesToTheFrontAndCannotBeItsOwnChild()
        {
            IInternalModel model = ((IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Obj)).GetModelElementFactory().CreateModel();
            var parent = (IModelElementContainer)model.Create(ElementType.Bookmark, true);
            var kids = Enumerable.Range(0, 3).Select(i => parent.AppendChildElement(model.Create(ElementType.Bookmark, true))).ToList();
            parent.PrependChildElement(kids[2]);
            Assert.Equal(new[] { 2, 0, 1 }.Select(i => kids[i].GetID()), parent.Cast<IModelElement>().Select(kid => kid.GetID()));
            Assert.Throws<ArgumentException>(() => parent.AppendChildElement(parent));
        }

        // The flag DeleteAndValidateIntegrity sets must outlive the GetInstance that fetches the validator
        // for the repair (ValidateStructureIntegrity); ResetValidator, run after every repair, clears it.
        [Fact]
        public void DeleteParentTreeFlagLastsUntilTheValidatorIsReset()
        {
            FieldInfo flag = typeof(IntegrityValidator).GetField("bStaticDeleteParentTree", BindingFlags.Static | BindingFlags.NonPublic);
            flag.SetValue(null, true);
            IntegrityValidator.GetInstance();
            Assert.True((bool)flag.GetValue(null));
            IntegrityValidator.ResetValidator();
            Assert.False((bool)flag.GetValue(null));
        }

        // An untagged document whose one top-level bookmark is deleted: the outline's root changes.
        [Fact]
        public void DeletedTopLevelBookmarkReachesTheModifiersBookmarkRootPath()
        {
            string bookmark = "<Bookmark id='30' flatIndex='0' acrobatParentID='14' indexWithinAcrobatParent='0' modelParentID='14'/>";
            IInternalModel model = Load(file, Head.Replace("<Bookmarks id='14'/>", "<Bookmarks id='14'><Bookmark id='30' Type='GoTo' Title='Chapter 1' Dest='[0 /Fit]'/></Bookmarks>") +
                string.Format(Rest, bookmark, "<Bookmark id='30'/>"));
            model.GetDoc().GetBookmarks().RemoveChildElement(model.GetModelElementById(30));

            // as PDFDocument.ApplyChanges hands the change manager's changes to the model
            var modifier = new ModelModifier(model, new Hashtable { [30] = null });
            // the stand-in host has no outline to write into, so the writing stops; the decision is taken before
            Record.Exception(() => modifier.ModifyModel());
            Assert.True((bool)typeof(ModelModifier).GetField("processBookmarkRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(modifier));
        }
    }
}
