/*
 * Wraps an artifacts model element as a PDF element and exposes its artifacts as a list of child
 * wrappers, plus remove, append and insert operations. The model is cast to IArtifacts once in the
 * constructor, and every member works through that reference. The view model itself lives in
 * UiServices, keyed on the model element. Calls are logged as Begin and Finish pairs through the
 * shared action logger.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class ArtifactsElement : PDFElement
    {
        /// <summary>
        /// Null if the model does not implement IArtifacts; Artifacts then returns null, and the
        /// child methods throw NullReferenceException.
        /// </summary>
        private IArtifacts _modelElement;

        public ArtifactsElement(IModelElement modelElement)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "ArtifactsElement", "Begin");
            _modelElement = modelElement as IArtifacts;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "ArtifactsElement", "Finish");
        }

        [System.ComponentModel.Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<ArtifactElement> Artifacts
        {
            get
            {
                // Each read enumerates the model and creates fresh ArtifactElement wrappers, so
                // the returned collection is a snapshot: editing it leaves the model untouched,
                // and two reads give different wrapper objects.
                ObservableCollection<ArtifactElement> artifacts = null;
                if (_modelElement != null)
                {
                    artifacts = new ObservableCollection<ArtifactElement>();
                    foreach (IArtifact element in _modelElement)
                    {
                        ArtifactElement childElement = new ArtifactElement(element);
                        artifacts.Add(childElement);
                    }
                }
                return artifacts;
            }
        }

        /// <summary>
        /// Passes the child's underlying model element, not the wrapper, to the model container.
        /// </summary>
        public void RemoveChild(PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "RemoveChild", "Begin");
            _modelElement.RemoveChildElement(child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "RemoveChild", "Finish");
        }

        public void AppendChild(PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "AppendChild", "Begin");
            _modelElement.AppendChildElement(child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "AppendChild", "Finish");
        }
        /// <summary>
        /// The index is corrected rather than rejected, so no out-of-range index reaches
        /// InsertChildElementAt.
        /// </summary>
        public void InsertChildAt(int index, PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "InsertChildAt", "Begin");
            // Negative indexes insert at the front.
            index = (index < 0) ? 0 : index;
            // An index equal to the count still appends; larger values become count minus one (never
            // below zero), so with 4 children an index of 9 inserts at 3, before the last child.
            index = (index > _modelElement.GetChildrenCount()) ? System.Math.Max(_modelElement.GetChildrenCount() - 1, 0) : index;
            _modelElement.InsertChildElementAt(index, child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ArtifactsElement", "InsertChildAt", "Finish");
        }

    }
}
