/*
 * Presents one TextElement as a node in the untagged-content tree. The constructor builds a
 * BasicElementViewModel child for each element child, subscribes to the element's PropertyChanged
 * and stores itself on the element's ViewModel, so later model changes reach the UI through
 * Text_PropertyChanged. Type turns the element's text into a short one-line label, which ToString
 * also uses, and CanDrop limits what may be dropped onto the node.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Linq.Expressions;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    // View Model wrapper for TextElement
    internal class TextViewModel : ContainerViewModel
    {
        TextElement _text;
        public TextViewModel(TextElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "TextViewModel", "Begin");

            _imageName = "Textelement.png";
            _text = element;
            PDFElement = _text;
            PageNumber = Parent.PageNumber;

            // add Basic children from the text element
            foreach (IStructureElement elem in element.Children)
            {
                // The cast assumes every child of a text element is a BasicElement; any other type
                // throws InvalidCastException here.
                BasicElement child = (BasicElement) elem;
                Children.Add(new BasicElementViewModel(child, this));
            }
            _text.PropertyChanged -= Text_PropertyChanged;  // emsure it is added only once
            _text.PropertyChanged += Text_PropertyChanged;  // Track SaveLock changes
            _text.ViewModel = this;       // Track the state of the VIEWModel in the Model.

            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "TextViewModel", "Finish");

        }
        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "ToString", "Begin");

            // Yields the Type label and "TextView", plus "collapse" only when the text is
            // non-blank, the node is collapsed and it has at least one child; e.g. text "Hello
            // world", collapsed with two children, gives "Hello world TextView collapse".
            var result = string.Format("{0} TextView {1}",
                 string.IsNullOrEmpty(Type) ? string.Empty : Type,
                 string.IsNullOrWhiteSpace(_text.Text) ? string.Empty :
                 (IsExpanded ? string.Empty :
                 (Children == null || (Children != null && Children.Count == 0) || (Children != null && Children.Count==0)? string.Empty : "collapse")));
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "ToString", "Finish");
            return result;
        }

        // Track property changed on TextElement for lock changes, new children, structure change, etc. and notify UI
        private void Text_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "Text_PropertyChanged", "Begin");

            if (e.PropertyName == "Text" || e.PropertyName == "Children" || e.PropertyName == "Parent")
            {   // Text changed
                // Type is computed from the text, so changes to Text, Children or Parent also
                // announce Type and bound labels refresh.
                RaisePropertyChanged(() => Type);
            }
            RaisePropertyChanged(e.PropertyName);       // IsLocked and other propagated properties
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "Text_PropertyChanged", "Finish");

        }

        public override string Type
        {
            get
            {
                // Tabs, line breaks and the Unicode paragraph separator become spaces so the label
                // stays on one line; null or blank text shows as "...".
                string text = string.IsNullOrWhiteSpace(_text.Text) ? "..." : Regex.Replace(_text.Text, "\\t|\\n|\\r|\u2029", " ");
                if (text.Length > 50)       // limit typed text to 50 chars so Type doesn't cause slow down
                {
                    text = text.Substring(0, 50);
                    // Example: a 60-character text whose last space within the first 50 is at
                    // index 47 becomes 47 characters plus " ...", 51 in all; with no space the
                    // full 50 are kept before " ...".
                    int ndx = text.LastIndexOf(" ");   // get rid of last partial word
                    if (ndx > -1)
                    {
                        text = text.Substring(0, ndx);
                    }
                    text += " ...";
                }
                return text;
            }
        }

        // only allow TextViewModels or BasicElementViewModels that are text runs to be dropped on a TextViewModel
        public override bool CanDrop(object node, DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "CanDrop", "Begin");

            // Objects that are not tree view models are accepted before the base check runs.
            if (!(node is IUntaggedViewModel))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "CanDrop", "Finish");

                return true;
            }
            if (!base.CanDrop(node, mode, copy))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "CanDrop", "Finish");

                return false;
            }

            bool okDrop = true;

            var pobj = node as IUntaggedViewModel;
            if (pobj is TextViewModel)
            {
                okDrop = true;
            }
            else if (pobj is BasicElementViewModel)
            {
                // okDrop is still true here, so the result is just IsTextRun.
                okDrop &= (pobj as BasicElementViewModel).IsTextRun;
            }
            else
            {
                okDrop = false;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "TextViewModel", "CanDrop", "Finish");

            return okDrop;
        }
    }
}
