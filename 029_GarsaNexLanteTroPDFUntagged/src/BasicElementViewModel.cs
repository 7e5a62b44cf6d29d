/*
 * Builds the tree node for a single basic element, such as a text run, an annotation, a path or an
 * image. The constructor switches on the element type to pick the node's display label (Type),
 * icon and kind label. CanDrop limits what a text-run node accepts. Only the annotation path
 * subscribes to the element's PropertyChanged, so that ErrorMessage changes are written to the
 * log, and Detach removes that handler.
 */
using System;
using System.Text.RegularExpressions;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class BasicElementViewModel : ContainerViewModel
    {
        #region Member Variables

        /// <summary>
        /// The kind label that ToString appends; only the Textrun and Annotation branches set it,
        /// so it stays empty for the other kinds.
        /// </summary>
        private string _type = string.Empty;
        BasicElement _basicElement;

        #endregion

        #region ToString
        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "ToString", "Begin");
            // Joins Type and the kind label with a space. For example, Type "Hello" with _type
            // "Textrun" gives "Hello Textrun", and a Path node with an empty _type gives "Path "
            // with a trailing space.
            string returnString = string.Format("{0} {1}", string.IsNullOrEmpty(Type) ? string.Empty : Type, this._type);
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "ToString", "Finish");
            return returnString;
        } 

        #endregion

        public BasicElementViewModel(BasicElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "BasicElementViewModel", "Begin");

            _basicElement = element;
            PDFElement = _basicElement;
            PageNumber = Parent.PageNumber;

            // Each helper sets Type and _imageName. Path and Image share Figure, and any other
            // type goes to Basic.
            switch (_basicElement.Type)
            {
                case BasicElementType.Textrun:
                    Text();
                    this._type = "Textrun";
                    break;

                case BasicElementType.Annotation:
                    Annotation();
                    this._type = "Annotation";
                    break;

                case BasicElementType.Path:
                case BasicElementType.Image:
                    Figure();
                    break;

                default:
                    Basic();
                    break;
            }

            // Set after the switch, so if Annotation replaced _basicElement with a new element,
            // the back reference goes on that new element.
            _basicElement.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "BasicElementViewModel", "Finish");
        }

        public override bool CanDrop(object node, PropertyTools.DropPosition mode, bool copy)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "CanDrop", "Begin");
            // Nodes that are not untagged view models are always accepted, and the base check is
            // skipped for them.
            if (!(node is IUntaggedViewModel))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "CanDrop", "Finish");
                return true;
            } // do not interfere with plain MVVM (or other types of drag/drop)
            if (!base.CanDrop(node, mode, copy)) { LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "CanDrop", "Finish"); return false; } // see if one of the base classes disagrees
            bool canDropPrivate = true;
            IUntaggedViewModel UntaggedViewModel = node as IUntaggedViewModel;
            // Only text-run targets add a rule: they accept a TextViewModel or a text-run
            // BasicElementViewModel and refuse every other untagged node. Other targets accept
            // whatever the base allows.
            if (IsTextRun)
            {
                if (UntaggedViewModel is TextViewModel)
                {
                    canDropPrivate = true;
                }
                else if (UntaggedViewModel is BasicElementViewModel)
                {
                    canDropPrivate &= (UntaggedViewModel as BasicElementViewModel).IsTextRun;
                }
                else
                    canDropPrivate = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "CanDrop", "Finish");
            return canDropPrivate;
        }
        /// <summary>
        /// Only Text sets this to true, so it is false for annotations, figures and other kinds.
        /// </summary>
        public bool IsTextRun { get; private set; }
        private void Figure()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Figure", "Begin");
            Type = _basicElement.Type.ToString();
            //Image file
            _imageName = "PathIamge.png";
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Figure", "Finish");
        }
        private void Annotation()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Annotation", "Begin");
            // The factory builds a new element from the same ModelElement. The direct cast throws
            // if the factory returns a different element type, and a null result skips the
            // replacement below.
            AnnotationElement newAnnotationElement = (AnnotationElement)BasicElement.CreateBasicElement(_basicElement.ModelElement, null);
            if (newAnnotationElement != null)
            {
                this.PDFElement = newAnnotationElement;
                _basicElement = newAnnotationElement;
                // Removing the handler before adding it keeps the handler from being attached
                // twice to the same element.
                this.PDFElement.PropertyChanged -= OnPropertyChanged;
                this.PDFElement.PropertyChanged += OnPropertyChanged;
            }
            // SubType is used when the factory returned an element; otherwise the enum name is the label.
            Type = newAnnotationElement != null ? newAnnotationElement.SubType : _basicElement.Type.ToString();
            //Image file
            this._imageName = Type.Equals(UI.LINK) ? "LinkAnnotation.png" : "OtherAnnotation.png";
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Annotation", "Finish");
        }
        private void Text()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Text", "Begin");
            TextRunElement textElement = new TextRunElement(_basicElement.ModelElement, null);
            // Text that is null, empty or whitespace only is shown as "."; otherwise each tab,
            // newline and carriage return becomes a space, so "Hello\r\nWorld" becomes "Hello
            // World" with two spaces.
            Type = string.IsNullOrWhiteSpace(textElement.Text) ? "." : Regex.Replace(textElement.Text, @"\t|\n|\r", " ");
            //Image file
            this._imageName = "Textrun.png";
            IsTextRun = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Text", "Finish");
        }
        private void Basic()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Basic", "Begin");
            Type = _basicElement.Type.ToString();
            //Image file
            _imageName = "OtherAnnotation.png";
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Basic", "Finish");
        }

        /// <summary>
        /// Stops listening to the element's property changes and performs the base removal functionality.
        /// </summary>
        public override void Detach()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Detach", "Begin");
            // Removes the handler from the current PDFElement, which is the replacement element
            // when Annotation swapped it.
            PDFElement.PropertyChanged -= OnPropertyChanged;
            base.Detach();
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "Detach", "Finish");
        }

        /// <summary>
        /// Occurs when a property value of the element changes; writes error messages as warnings.
        /// </summary>
        /// <param name="sender">The INotifyPropertyChangedObject instance that raised the event.</param>
        /// <param name="e">Data for the event.</param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "OnPropertyChanged", "Begin");
            // Every other property change is ignored. The sender is cast to PDFElement, and its
            // ErrorMessage is written as a warning.
            if (e.PropertyName == "ErrorMessage")
            {
                Infrastructure.LogManager.WriteMessage(((PDFElement)sender).ErrorMessage, System.Diagnostics.EventLogEntryType.Warning, true, false);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "BasicElementViewModel", "OnPropertyChanged", "Finish");
        }
    }
}
