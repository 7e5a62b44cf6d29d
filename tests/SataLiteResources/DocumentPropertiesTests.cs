/*
 * Loads a model whose document language is EN-US, then checks two things: that the metadata shows
 * the language and country as names and writes chosen names back as a code, and that both Help
 * addresses open local pages with a heading.
 */
using System;
using System.IO;
using GarsaNex.LanteTro.PDF.Help;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Xunit;

namespace Tests.SataLiteResources
{
    // What the Properties and Help panels read from the resources and settings.
    public class DocumentPropertiesTests : TestDocument
    {
        // document language en-US
        static readonly string ModelXml =
            Doc + MetaData.Replace("hasDocLang='0'", "hasDocLang='1'").Replace("<DocLang id='5'/>", "<DocLang id='5'>EN-US</DocLang>") + Configs +
            "<Bookmarks id='14'/><RoleMap id='15'/><UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos/><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public DocumentPropertiesTests() : base(ModelXml) { }

        [Fact]
        public void DocumentLanguageAndCountryCodesShowTheirNamesAndChosenNamesStoreTheirCodes()
        {
            Assert.Equal("English", document.MetaData.Language);
            Assert.Equal("United States", document.MetaData.Country);

            // names that hold other names of the lists (Norwegian, Oman)
            document.MetaData.Language = "Norwegian Bokmål";
            document.MetaData.Country = "Romania";
            // The language code and the country code are joined by a hyphen in the model, here NB
            // and RO.
            Assert.Equal("NB-RO", doc.GetMetadata().GetLanguage());
        }

        [Fact]
        public void HelpAddressesNameShippedPages()
        {
            // One address comes from the Help panel and one from the checker's HelpUrl setting;
            // each must be a file URI naming an existing file that holds an h1.
            foreach (string address in new[] { new HelpViewModel().HelpUrl.AbsoluteUri, CheckerAppConfig.GetUserSettings("HelpUrl") })
            {
                var page = new Uri(address);
                Assert.True(page.IsFile);
                Assert.Contains("<h1>", File.ReadAllText(page.LocalPath));
            }
        }
    }
}
