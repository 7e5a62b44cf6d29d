namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using CyviDor.Model;
    using Microsoft.Practices.Prism.ViewModel;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Representation of PDF element
    /// </summary>
    /// <seealso cref="Microsoft.Practices.Prism.ViewModel.NotificationObject" />
    public abstract class PDFElement : NotificationObject
    {
        /// <summary>
        /// The _model element
        /// </summary>
        private IModelElement _modelElement;

        /// <summary>
        /// The _parent
        /// </summary>
        protected PDFElement _parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFElement"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        public PDFElement(IModelElement modelElement)
        {
            // The detach before attach keeps a single subscription for the handler.
            PropertyChanged -= OnPropertyChanged;
            _modelElement = modelElement;
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the wrapper resets the verification status of the underlying
            // model element.
            if (_modelElement != null)
            {
                _modelElement.SetVerificationStatus(null, null);
            }
        }

        /// <summary>
        /// Gets the model element.
        /// </summary>
        /// <value>
        /// The model element.
        /// </value>
        [Browsable(false)]
        public virtual IModelElement ModelElement
        {
            get
            {
                return _modelElement; ;
            }

            // The setter is empty, so the model element is fixed at construction.
            protected set { }
        }

        /// <summary>
        /// Gets the parent element.
        /// </summary>
        /// <value>
        /// The parent element.
        /// </value>
        [Browsable(false)]
        public IEnumerableModelElement ModelParent
        {
            get { return _modelElement.GetParent(); }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [Browsable(false)]
        public int ID
        {
            get { return this.ModelElement.GetID(); }
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [Browsable(false)]
        public PDFElement Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    RaisePropertyChanged(() => Parent);
                }
            }
        }

        /// <summary>
        /// Parentses the list of model element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>A list of parents for the given element</returns>
        public static List<IModelElement> ParentsListOfModelElement(IModelElement element)
        {
            var result = new List<IModelElement>();
            // Climbs parents until a structural boundary type (document, page, content stream,
            // artifact, annotation, struct element or undefined) is reached.
            while (element != null &&
                    element.GetElementType() != ElementType.PDDoc &&
                    element.GetElementType() != ElementType.PDPage &&
                    element.GetElementType() != ElementType.ContentStream &&
                    element.GetElementType() != ElementType.PDArtifact &&
                    element.GetElementType() != ElementType.Annot &&
                    element.GetElementType() != ElementType.PDStructElem &&
                    element.GetElementType() != ElementType.Undefined)
            {
                result.Add(element);
                element = element.GetParent();
            }

            // The boundary element itself is included, so it becomes the first item after
            // reversal.
            if (element != null)
            {
                result.Add(element);
            }

            // The result is ordered from the top boundary down to the element itself, and is empty
            // for a null input.
            return result.Reverse<IModelElement>().ToList();
        }

        /// <summary>
        /// Determines whether [is top parent of type] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="elementType">Type of the element.</param>
        /// <returns>
        ///   <c>true</c> if [is top parent of type] [the specified element]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTopParentOfType(IModelElement element, ElementType elementType)
        {
            bool result = false;
            var parents = ParentsListOfModelElement(element);
            if (parents != null && parents.Count > 0)
            {
                var topelememt = parents.FirstOrDefault();
                if (topelememt != null)
                {
                    // True when the nearest boundary ancestor, or the element itself if it is a
                    // boundary, has the given type.
                    result = topelememt.GetElementType() == elementType;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [Browsable(false)]
        public string ErrorMessage { get; set; }
    }
}
