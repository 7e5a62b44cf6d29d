/*
 * Exposes the artifacts of a wrapped model element as ArtifactElement wrappers for binding. The
 * untagged view model is stored and fetched through UiServices, keyed by the model element rather
 * than by this wrapper. When the constructor argument is not an IArtifacts, the field is null and
 * Artifacts returns null instead of an empty collection.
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
    public class ArtifactsElement : PDFElement
    {
        private IArtifacts _modelElement;

        public ArtifactsElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IArtifacts;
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
        public ObservableCollection<ArtifactElement> Artifacts
        {
            get
            {
                ObservableCollection<ArtifactElement> theArtifacts = null;
                // Each read enumerates the model again and creates new wrappers, so a binding gets
                // a new collection per read and edits to it do not reach the model.
                if (_modelElement != null)
                {
                    theArtifacts = new ObservableCollection<ArtifactElement>();
                    foreach (IArtifact arti in _modelElement)
                    {
                        var artiEle = new ArtifactElement(arti);
                        theArtifacts.Add(artiEle);
                    }
                }

                return theArtifacts;
            }
        }

    }
}
