/*
 * Builds the tree node for a page's annotations. It wraps the element and shows a folder icon with
 * the annotations label. It adds one basic-element child per annotation, then links the element
 * back to this view model.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class AnnotationsViewModel : ContainerViewModel
    {
        private AnnotationsElement _annotations;

        public AnnotationsViewModel(AnnotationsElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _imageName = "Places-folder-brown-icon.png";

            _annotations = element;
            PDFElement = _annotations;

            //Set the AnnotationsViewModel Type
            Type = UI.ANNOTATIONS;

            foreach (AnnotationElement e in _annotations.Annotations)
            {
                Children.Add(new BasicElementViewModel(e, this));
            }

            _annotations.ViewModel = this;
        }
    }
}
