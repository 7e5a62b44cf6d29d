/*
 * Shows a text element as a tree node with one basic-element node per structure child. The label
 * is computed from the current text on every read rather than stored.
 */
using System.Text.RegularExpressions;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    internal class TextViewModel : ContainerViewModel
    {
        private TextElement _text;

        public TextViewModel(TextElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _imageName = "Textelement.png";

            _text = element;
            PDFElement = _text;
            PageNumber = this.Parent.PageNumber;

            foreach (IStructureElement e in _text.Children)
            {
                // The cast requires every child to be a BasicElement; any other type throws
                // InvalidCastException.
                BasicElement basic = (BasicElement)e;
                Children.Add(new BasicElementViewModel(basic, this));
            }

            _text.ViewModel = this;
        }

        public override string ToString()
        {
            return string.Format("{0} TextView {1}", string.IsNullOrEmpty(Type) ? string.Empty : Type,
            string.IsNullOrWhiteSpace(_text.Text) || IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
        }

        public override string Type
        {
            get
            {
                // Empty or whitespace text shows '...'. A 60-character text is cut to 50, then
                // back to its last space within those 50, and ' ...' is appended; with no space,
                // all 50 characters stay.
                string text = string.IsNullOrWhiteSpace(_text.Text) ? "..." : Regex.Replace(_text.Text, @"\t|\n|\r|\u2029", " ");

                if (text.Length > 50)
                {
                    text = text.Substring(0, 50);
                    int index = text.LastIndexOf(" ");
                    if (index > -1)
                    {
                        text = text.Substring(0, index);
                    }
                    text += " ...";
                }

                return text;
            }
        }
    }
}
