/*
 * Builds the tree node that groups a page's artifacts, with one ArtifactViewModel child per
 * artifact. The constructor calls LoadChildern, which detaches any existing children and builds
 * new ones while the shared static ContainerViewModel.isInitialization flag is held true. Detach
 * and Drop replace the base drag-and-drop behaviour for this grouping node.
 */
using System;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class ArtifactsViewModel : ContainerViewModel
    {
        #region Member Variables
        ArtifactsElement _artifacts = null;
        #endregion

        #region Constructors
        public ArtifactsViewModel(ArtifactsElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "ArtifactsViewModel", "Begin");
            _imageName = "Places-folder-brown-icon.png";

            _artifacts = element;
            PDFElement = _artifacts;

            Type = UI.ARTIFACTS;
            // Children are built before the element's ViewModel is set to this node.
            LoadChildern();

            _artifacts.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "ArtifactsViewModel", "Finish");
        }

        #endregion

        #region DragSource Methods
        /// <summary>
        /// Does not call base.Detach; only the selection and expansion state change.
        /// </summary>
        public override void Detach()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "Detach", "Begin");
            IsSelected = false;
            IsExpanded = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "Detach", "Finish");
        }

        public override void Drop(object node, PropertyTools.DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "Drop", "Begin");
            // The requested mode is discarded, so a drop is always handled as DropPosition.Node,
            // into this node.
            base.Drop(node, PropertyTools.DropPosition.Node, copy);
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "Drop", "Finish");
        }
        #endregion

        /// <summary>
        /// Public, so it can be called again after construction to rebuild the children from the
        /// element's current Artifacts list.
        /// </summary>
        public void LoadChildern()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "LoadChildern", "Begin");
            // The flag is static and shared by all container nodes, so its prior value is saved
            // here and restored at the end rather than reset to false. If it was already true from
            // an outer load, it stays true.
            bool tempValue = ContainerViewModel.isInitialization;
            ContainerViewModel.isInitialization = true;
            // Iterates a ToList snapshot, so the loop is unaffected if Detach changes Children.
            Children.ToList().ForEach(c => { c.Detach(); c = null; });

            // One ArtifactViewModel per artifact, in list order; each builds its own children
            // during construction.
            foreach (ArtifactElement artifact in _artifacts.Artifacts)
            {

                Children.Add(new ArtifactViewModel(artifact, this));
            }
            ContainerViewModel.isInitialization = tempValue;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactsViewModel", "LoadChildern", "Finish");
        }
    }
}
