/*
 * Builds a page's artifacts folder node and fills it with one ArtifactViewModel per artifact
 * element, then links the element back to this view model.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class ArtifactsViewModel : ContainerViewModel
    {
        private ArtifactsElement _artifacts;

        public ArtifactsViewModel(ArtifactsElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _imageName = "Places-folder-brown-icon.png";

            _artifacts = element;
            PDFElement = _artifacts;

            //Set the ArtifactsViewModel Type
            Type = UI.ARTIFACTS;

            LoadChildern();

            _artifacts.ViewModel = this;
        }

        /// <summary>
        /// Appends without clearing first, so calling it again adds every artifact a second time.
        /// </summary>
        public void LoadChildern()
        {
            foreach (ArtifactElement e in _artifacts.Artifacts)
            {
                Children.Add(new ArtifactViewModel(e, this));
            }
        }
    }
}
