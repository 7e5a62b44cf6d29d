/*
 * Builds the tree node for one artifact, with a child node for each of its basic elements. Text
 * runs are wrapped in a TextElement and shown as TextViewModel nodes, and every other kind becomes
 * a BasicElementViewModel.
 */
using System;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class ArtifactViewModel : ContainerViewModel
    {
        #region Member Variables
        ArtifactElement _artifact = null;
        private const string constInsertPictureHS = "InsertPictureHS.png";
        #endregion

        #region Constructors
        public ArtifactViewModel(ArtifactElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactViewModel", "ArtifactViewModel", "Begin");
            _imageName = constInsertPictureHS;

            _artifact = element;
            Type = UI.ARTIFACT;
            PDFElement = _artifact;
            // Reads the parent's page number, so a non-null parent must be passed and must hold
            // its PageNumber before this node is built.
            PageNumber = Parent.PageNumber;

            foreach (BasicElement basicElement in _artifact.BasicElements)
            {
                // Only Textrun elements take the text-node path; each other type, including
                // Annotation, Path and Image, falls to BasicElementViewModel.
                if (basicElement.Type == BasicElementType.Textrun)
                {
                    // A new TextElement is built from the element's ModelElement with null as its
                    // second argument.
                    TextElement textChild = new TextElement(basicElement.ModelElement, null);
                    Children.Add(new TextViewModel(textChild, this));
                }
                else
                {
                    Children.Add(new BasicElementViewModel(basicElement, this));
                }
            }
            _artifact.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "ArtifactViewModel", "ArtifactViewModel", "Finish");
        }

        #endregion
    }
}
