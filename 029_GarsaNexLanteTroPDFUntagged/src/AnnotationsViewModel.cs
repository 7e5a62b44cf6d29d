/*
 * Builds the tree node that groups a page's annotations, with one child node per annotation. The
 * constructor wraps each entry of the element's Annotations list in a BasicElementViewModel, then
 * stores itself on the element as its ViewModel. Detach and Drop replace the base drag-and-drop
 * behaviour for this grouping node.
 */
using System;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class AnnotationsViewModel : ContainerViewModel
    {
        #region Member Variables

        /// <summary>
        /// The annotations element this node shows; it also becomes PDFElement, and its Annotations
        /// list supplies the children.
        /// </summary>
        private AnnotationsElement _annotations;

        #endregion

        #region Constructors


        public AnnotationsViewModel(AnnotationsElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "AnnotationsViewModel", "Begin");
            _imageName = "Places-folder-brown-icon.png";

            _annotations = element;
            PDFElement = _annotations;

            Type = UI.ANNOTATIONS;

            // Children follow the order of the element's Annotations list; an empty list leaves
            // the node with no children.
            foreach (AnnotationElement annotation in _annotations.Annotations)
            {
                Children.Add(new BasicElementViewModel(annotation, this));
            }
            _annotations.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "AnnotationsViewModel", "Finish");
        } 
        #endregion

        #region Methods

        /// <summary>
        /// Unlike BasicElementViewModel.Detach, this does not call base.Detach, so only the
        /// selection and expansion state change.
        /// </summary>
        public override void Detach()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "Detach", "Begin");
            IsSelected = false;
            IsExpanded = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "Detach", "Finish");
        }

        public override void Drop(object node, PropertyTools.DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "Drop", "Begin");
            // The requested mode is ignored and DropPosition.Node is passed instead, so any drop
            // here is handled as a drop into this node rather than before or after it.
            base.Drop(node, PropertyTools.DropPosition.Node, copy);
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "AnnotationsViewModel", "Drop", "Finish");
        }

        #endregion

    }
}
