/*
 * Wraps a model element that can be enumerated as annotations, exposing each entry as an
 * AnnotationElement for binding. The untagged view model is stored and fetched through UiServices,
 * keyed by the wrapped model element rather than by this wrapper. The constructor casts once; if
 * the argument is not an IAnnotations, the field stays null and Annotations returns null.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.ComponentModel;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class AnnotationsElement : PDFElement
    {
        private IAnnotations _modelElement;

        public AnnotationsElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IAnnotations;
        }
        [Browsable(false)]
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

        [Browsable(false)]
        public ObservableCollection<AnnotationElement> Annotations
        {
            get
            {
                ObservableCollection<AnnotationElement> theAnnotations = null;
                // Every read builds a fresh collection of new wrappers, so two reads return
                // different instances and changes made to a returned collection do not reach the
                // model.
                if (_modelElement != null)
                {
                    theAnnotations = new ObservableCollection<AnnotationElement>();
                    foreach (IAnnotation anno in _modelElement)
                    {
                        var annoEle = new AnnotationElement(anno, null);
                        theAnnotations.Add(annoEle);
                    }
                }

                return theAnnotations;
            }
        }
    }
}
