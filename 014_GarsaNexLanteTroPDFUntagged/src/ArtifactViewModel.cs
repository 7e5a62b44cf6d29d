/*
 * Builds the tree node for one artifact, whose children are its basic elements. A text element is
 * rewrapped as a TextElement built from the same model element and shown through TextViewModel.
 * Every other element gets a BasicElementViewModel. The element is linked back to this view model
 * only after the children exist.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class ArtifactViewModel : ContainerViewModel
    {

        private const string constInsertPictureHS = "InsertPictureHS.png";

        private ArtifactElement _artifact;

        public ArtifactViewModel(ArtifactElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _imageName = constInsertPictureHS;

            _artifact = element;

            //Set the ArtifactViewModel Type
            Type = UI.ARTIFACT;

            PDFElement = _artifact;
            // Reading Parent.PageNumber needs a non-null parent; the base constructor has already
            // copied this same value from it.
            PageNumber = Parent.PageNumber;

            foreach (BasicElement e in _artifact.BasicElements)
            {
                //Use the TextViewModel instead.
                if (e.Type == BasicElementType.Text)
                {
                    //while on the outside the statements seem similar
                    //TextElements and TextRunElements are decoratively different.
                    TextElement temp = new TextElement(e.ModelElement, null);
                    Children.Add(new TextViewModel(temp, this));
                }
                else
                {
                    Children.Add(new BasicElementViewModel(e, this));
                }
            }

            _artifact.ViewModel = this;
        }
    }
}
