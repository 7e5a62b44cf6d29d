/*
 * Wraps an annotations model element as a PDF element so a UI can list its annotations and edit
 * that list. The constructor casts the model to IAnnotations once and keeps it, and the view
 * model, the child list and the three edit methods all work through that reference, while
 * PDFElement holds the same model as ModelElement. Each public method writes a Begin and a Finish
 * entry to the shared action logger.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class AnnotationsElement : PDFElement
    {
        /// <summary>
        /// Null when the model passed in does not implement IAnnotations; Annotations then returns
        /// null, and the edit methods throw NullReferenceException.
        /// </summary>
        private IAnnotations _modelElement;

        public AnnotationsElement(IModelElement modelElement)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "AnnotationsElement", "Begin");
            _modelElement = modelElement as IAnnotations;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "AnnotationsElement", "Finish");
        }

        [System.ComponentModel.Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            // The view model is looked up and stored by UiServices, keyed on the model element;
            // this class keeps no copy of it.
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
        public ObservableCollection<AnnotationElement> Annotations
        {
            get
            {
                // Builds a new collection and new child wrappers on every read, so adding to or
                // removing from the returned collection does not change the model; the methods
                // below do that.
                ObservableCollection<AnnotationElement> annotations = null;
                if (_modelElement != null)
                {
                    annotations = new ObservableCollection<AnnotationElement>();
                    foreach (IAnnotation element in _modelElement)
                    {
                        AnnotationElement childElement = new AnnotationElement(element, null);
                        annotations.Add(childElement);
                    }
                }
                return annotations;
            }
        }

        public void RemoveChild(PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "RemoveChild", "Begin");
            _modelElement.RemoveChildElement(child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "RemoveChild", "Finish");
        }

        public void AppendChild(PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "AppendChild", "Begin");
            _modelElement.AppendChildElement(child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "AppendChild", "Finish");
        }
        public void InsertChildAt(int index, PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "InsertChildAt", "Begin");
            // Negative indexes become 0, and an index above the child count becomes count minus
            // one, floored at 0, so with no children an index of 5 inserts at 0.
            index = (index < 0) ? 0 : index;
            index = (index > _modelElement.GetChildrenCount()) ? System.Math.Max(_modelElement.GetChildrenCount() - 1, 0) : index;
            _modelElement.InsertChildElementAt(index, child.ModelElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AnnotationsElement", "InsertChildAt", "Finish");
        }

    }
}
