using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.UI;
using GarsaNex.LanteTro.PDF.Untagged;
using Xunit;

namespace Tests.Shell
{
    // The shell's Operation tab: one button per operation of the rows selected in a panel.
    public class OperationTabTests : TestDocument
    {
        public OperationTabTests() : base(EmptyDocument) { }

        // WPF sets the button's attributes in the order the XAML gives them: that order is followed on the
        // operations of a row selected in the Untagged panel.
        [Fact]
        public void OperationTabButtonsGetTheirParameterBeforeTheirCommand()
        {
            string button = Regex.Match(File.ReadAllText(RepoFile("028_GarsaNexLanteTroPDFUI/src/shell2.xaml")), "<RibbonGroup x:Name=\"groupOperation\"[\\s\\S]*?(<RibbonButton[^>]*>)").Groups[1].Value;
            string[] setters = Regex.Matches(button, " (Command|CommandParameter)=").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            var shell = new ShellViewModel(DocumentFactory.TheEventAggregator);
            var page = new UntaggedViewModel().TreeRoot.Children.Single();
            page.IsUserSelected = true; // a click on page 0's row
            page.IsSelected = true;

            Assert.Equal(2, setters.Length);
            Assert.Contains(shell.MenuOptions, o => o.Text == GarsaNex.LanteTro.PDF.SataLiteResources.Operations.Expand);
            SetAsWpfDoes(shell.MenuOptions, setters); // Expand and Collapse parse their parameter
        }
    }
}
