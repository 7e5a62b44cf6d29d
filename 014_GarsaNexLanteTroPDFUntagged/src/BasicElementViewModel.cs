using System.Text.RegularExpressions;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    /// <summary>
    /// Leaf or near-leaf node; its label, icon and sometimes its PDFElement depend on the element
    /// type.
    /// </summary>
    public class BasicElementViewModel : ContainerViewModel
    {
        private BasicElement _basicElement;
        private string _type = string.Empty;
        public bool IsTextRun { get; private set; } 

        public override string ToString()
        {
            // Type carries the shown text and _type a kind suffix, for example "Hello Textrun".
            return string.Format("{0} {1}", string.IsNullOrEmpty(Type) ? string.Empty : Type, _type);
        }

        public BasicElementViewModel(BasicElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _basicElement = element;

            PDFElement = _basicElement;
            // The parent must be set by the base constructor, or this throws.
            PageNumber = this.Parent.PageNumber;
            switch (_basicElement.Type)
            {
                case BasicElementType.Text:
                    Text();
                    _type = "Textrun";
                    break;

                case BasicElementType.Annotation:
                    Annotation();
                    _type = "Annotation";
                    break;

                // Page objects and images share one figure icon and label.
                case BasicElementType.PageObject:
                case BasicElementType.Image:
                    Figure();
                    break;

                default:
                    Basic();
                    break;
            }

            _basicElement.ViewModel = this;
        }

        private void Figure()
        {
            //Don't have seen an example of a Page Object yet.
            //Don't have a new figure example, we either have images or page objects.
            Type = _basicElement.Type.ToString();

            _imageName = "ImagePath.png";
        }

        private void Annotation()
        {
            //Child is AnnotationElement and needs a different PDFElement because
            //thats how Child populates the Properties View.
            AnnotationElement temp = (AnnotationElement)BasicElement.CreateBasicElement(_basicElement.ModelElement, null);

            if (temp != null)
            {
                PDFElement = temp;
                _basicElement = temp;
            }
            //Set the BasicVeiwModel Type.
            Type = temp != null ? temp.SubType : _basicElement.Type.ToString();

            //If Type equals LINK use this image.
            //else use a generic annotation image.
            _imageName = Type.Equals(UI.LINK) ? "LinkAnnotation.png" : "OtherAnnotation.png";
        }

        private void Text()
        {
            TextRunElement temp = new TextRunElement(_basicElement.ModelElement, null);

            // A blank run shows "." so the node still has a visible label; tabs and line breaks
            // become spaces to keep it on one line.
            Type = string.IsNullOrWhiteSpace(temp.Text) ? "." : Regex.Replace(temp.Text, @"\t|\n|\r", " ");
            _imageName = "Textrun.png";
            IsTextRun = true;
        }

        private void Basic()
        {
            Type = _basicElement.Type.ToString();

            _imageName = "OtherAnnotation.png";
        }
    }
}
