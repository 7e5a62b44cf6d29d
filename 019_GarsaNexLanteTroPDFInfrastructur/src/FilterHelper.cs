/*
 * Decides whether elements of the PDF model count as tagged or untagged, and turns one element
 * into the list of elements the user's selection mode asks for. The mode is a SelectionType flag
 * set that CurrentSelectionType reads from the user settings.
 * SelectAccordingtoCurrentSelectionType tests that mode against the isTagged and isUntagged hints
 * supplied by the caller, while the two Is methods answer the tagged and untagged question from an
 * element's type and ancestors. Containers are expanded by recursing into their children with the
 * same hints. Leaf content is either kept, dropped, or replaced by the tag or artifact found one
 * or two parent levels up.
 */
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF;
using System.Collections.Generic;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Ths class will help in vairous fltering for
    /// Structure Tree as well as Pdf Document object
    /// </summary>
    public class FilterHelper
    {
        /// <summary>
        /// Gets or sets the escape filtering.
        /// </summary>
        /// <value>
        /// The escape filtering.
        /// </value>
        /// Note: This property is used to immediate disable all filtering functionality
        public bool EscapeFiltering { get; set; }

        /// <summary>
        /// Gets the current selection type.
        /// </summary>
        /// <value>
        /// The current selection type.
        /// </value>
        public SelectionType CurrentSelectionType
        {
            get
            {
                // Nothing is cached: the setting is read again on every get, and
                // SelectAccordingtoCurrentSelectionType reads this property many times within a
                // single call.
                SelectionType _options;
                string _selectionType = AppConfig.GetUserSettings("SelectionType");
                if (!string.IsNullOrWhiteSpace(_selectionType))
                {
                    // Enum.TryParse also accepts comma-separated names, so stored text such as
                    // "Exact, Tagged" yields the combined flags. When parsing fails, the out value
                    // is left at the enum's default and Exact is merged into it through AddValue,
                    // which also restores or adds the Tagged and Untagged markup.
                    if (!Enum.TryParse<SelectionType>(_selectionType, out _options))
                    {
                        _options = _options.AddValue(SelectionType.Exact);
                    }
                }
                else
                {
                    // With no stored setting the mode is exact selection over both tagged and
                    // untagged content, so the Exact branch keeps every element whatever hints are
                    // passed.
                    _options = SelectionType.Exact | SelectionType.Tagged | SelectionType.Untagged;
                }
                return _options;
            }
        }

        /// <summary>
        /// Determines whether [is model element tagged] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public bool IsModelElementTagged(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementTagged", "Begin");
            // An element counts as tagged when it is itself a tag or tag collection, or when its
            // parent or grandparent is a tag; ancestors above the grandparent are not inspected. A
            // null element falls through to element.GetParent() and throws NullReferenceException.
            bool _isTagged = false;
            if (element is ITag || element is ITags)
            {
                _isTagged = true;
            }
            else
            {
                IModelElement _parent = element.GetParent();
                if (_parent != null)
                {
                    if (_parent is ITag)
                    {
                        _isTagged = true;
                    }
                    else
                    {
                        // One more level up covers an element whose parent is an ordinary
                        // container and whose grandparent is the tag.
                        _parent = _parent.GetParent();
                        if (_parent is ITag)
                        {
                            _isTagged = true;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementTagged", "Finish");
            return _isTagged;
        }

        /// <summary>
        /// Determines whether  the specified [is model element Pdf object is not tagged] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public bool IsModelElementUnTagged(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementUnTagged", "Begin");
            // Untagged status is decided by type: pages, page collections, artifacts, artifact
            // collections and annotation collections are untagged outright, while other content
            // counts only when it sits inside an artifact; an element of any unlisted type returns
            // false.
            bool _isUnTagged = false;
            if (element is IPage || element is IPages || element is IArtifact || element is IArtifacts || element is IAnnotations)
            {
                _isUnTagged = true;
            }
            else if (element is IAnnotation)
            {
                // An annotation is untagged only while it hangs directly under an annotation
                // collection; under any other parent it stays false.
                if (element.GetParent() is IAnnotations)
                {
                    _isUnTagged = true;
                }
            }
            else
            {
                IModelElement _parent = element.GetParent();
                if (_parent != null)
                {
                    // Texts and graphic objects look only at their direct parent.
                    if (element is IText || element is IFormXObject || element is IPath || element is IShading || element is IXObject || element is IImage)
                    {
                        if (_parent is IArtifact)
                        {
                            _isUnTagged = true;
                        }
                    }
                    else if (element is ITextRun)
                    {
                        if (_parent is IArtifact)
                        {
                            _isUnTagged = true;
                        }
                        else
                        {
                            // Text runs also check the grandparent, so a run one container below
                            // the artifact is still untagged.
                            _parent = _parent.GetParent();
                            if (_parent is IArtifact)
                            {
                                _isUnTagged = true;
                            }
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementUnTagged", "Finish");
            return _isUnTagged;
        }

        /// <summary>
        /// Just to facilitate easy selection type filtering, this function might call itself recursively as a
        /// part of selection . There are many criteria(SelectionType) to select a MOdelELement from given element.
        /// In such cases recursive call is thrown to get the desired result.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="isTagged">if set to <c>true</c> [is tagged].</param>
        /// <param name="isUntagged">if set to <c>true</c> [is untagged].</param>
        public List<IModelElement> SelectAccordingtoCurrentSelectionType(IModelElement modelElement, bool isTagged = false, bool isUntagged = false)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "SelectAccordingtoCurrentSelectionType", "Begin");
            // The result is empty when the mode excludes the element, holds the element itself
            // when it is kept, and otherwise holds expanded children or lifted ancestors. Entries
            // are not deduplicated, so lifting several runs that share one tag adds that tag
            // several times.
            List<IModelElement> _selctionTypeAccordingtoCurrentSelectionTypes = new List<IModelElement>();
            // All the filters are disabled
            if (this.EscapeFiltering)
            {
                // EscapeFiltering bypasses every mode check and returns exactly the input element.
                _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
            }
            // Exact selection type
            // Automatic Tagged/Untagged 
            else if (CurrentSelectionType.IncludeValue(SelectionType.Exact))
            {
                // isTagged is tested before isUntagged, so when both are true only the Tagged flag
                // matters. Example: with mode Exact|Untagged, isTagged true gives an empty list,
                // while both hints false returns the element.
                if (isTagged)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Tagged))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
                else if (isUntagged)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Untagged))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
                else
                {
                    _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                }
            }
            // Tagged selection type
            else if (CurrentSelectionType.IncludeValue(SelectionType.Tagged) && isTagged)
            {
                // This branch runs only when Exact is absent, Tagged is set and the caller passed
                // isTagged; otherwise control falls to the Untagged test below.
                if (modelElement is ITag || modelElement is ITags)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Tags))
                    {
                        if (modelElement is ITag)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                        }
                        else if (modelElement is ITags)
                        {
                            // With Tags set, a tag collection is flattened one level into its
                            // member tags without recursion.
                            foreach (IModelElement _tag in modelElement as ITags)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_tag);
                            }
                        }
                    }
                    else if (!CurrentSelectionType.IncludeValue(SelectionType.Artifacts) && modelElement is IModelElementContainer)
                    {
                        // Without Tags and without Artifacts, a tag or tag collection that is also
                        // a container is opened, and each child is filtered recursively with the
                        // same hints; with Artifacts set it yields nothing.
                        foreach (IModelElement _child in (IModelElementContainer)modelElement)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.AddRange(SelectAccordingtoCurrentSelectionType(_child, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IText || modelElement is ITextRun)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Tags))
                    {
                        // Tags mode lifts text to the tag that owns it, checking the parent and
                        // then the grandparent; text with no tag within two levels is dropped.
                        IModelElement _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is ITag)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is ITag)
                                {
                                    _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                                }
                            }
                        }
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
                else if (modelElement is IAnnotation || modelElement is IFormXObject || modelElement is IPath || modelElement is IShading || modelElement is IXObject || modelElement is IImage)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Tags))
                    {
                        // Annotations and graphics are lifted only from a direct tag parent,
                        // unlike text, which also checks the grandparent.
                        IModelElement _parent = modelElement.GetParent();
                        if (_parent != null && _parent is ITag)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                        }
                    }
                    else if (modelElement is IAnnotation)
                    {
                        // Without Tags, annotations need AnnotationOnly and the other graphic
                        // types need ImagesOnly. The annotation test comes first, so an annotation
                        // never qualifies through ImagesOnly.
                        if (CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                        }
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
            }
            // Untagged selection type
            else if (CurrentSelectionType.IncludeValue(SelectionType.Untagged) && isUntagged)
            {
                // The else-if chain is decided by the first matching type test, so the collection
                // types are tested before the element types.
                if (modelElement is IPages)
                {
                    // With Tags set, a page collection yields nothing in untagged mode.
                    if (!CurrentSelectionType.IncludeValue(SelectionType.Tags))
                    {
                        foreach (IModelElement _page in (IPages)modelElement)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.AddRange(SelectAccordingtoCurrentSelectionType(_page, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IPage)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        // Artifacts mode takes the page's artifacts directly without visiting its
                        // other content; a page without artifacts yields an empty list.
                        IArtifacts _artifacts = ((IPage)modelElement).GetArtifacts();
                        if (_artifacts != null)
                        {
                            foreach (IModelElement _artifact in _artifacts)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_artifact);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise every page element is filtered recursively and lands in one of
                        // the type branches below.
                        foreach (IModelElement _pageElement in (IPage)modelElement)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.AddRange(SelectAccordingtoCurrentSelectionType(_pageElement, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IArtifacts)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        IArtifacts _artifacts = (IArtifacts)modelElement;
                        if (_artifacts != null)
                        {
                            foreach (IModelElement _artifact in _artifacts)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_artifact);
                            }
                        }
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly) || CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                    {
                        // Text or image modes open each artifact, so its content is judged by the
                        // IArtifact branch and the leaf branches.
                        foreach (IModelElement _artifact in (IArtifacts)modelElement)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.AddRange(SelectAccordingtoCurrentSelectionType(_artifact, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IAnnotations)
                {
                    // Annotation collections yield their members only in AnnotationOnly mode, and
                    // the members are added without passing through the IAnnotation branch.
                    if (CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                    {
                        IAnnotations _annotations = (IAnnotations)modelElement;
                        if (_annotations != null)
                        {
                            foreach (IModelElement _artifact in _annotations)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_artifact);
                            }
                        }
                    }
                }
                else if (modelElement is IArtifact)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly) || CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                    {
                        // Without Artifacts, an artifact is opened and its contents are recursed
                        // into; with TextOnly, for example, its texts come back through the IText
                        // branch.
                        foreach (IModelElement _pageElement in (IArtifact)modelElement)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.AddRange(SelectAccordingtoCurrentSelectionType(_pageElement, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IText)
                {
                    // Artifacts is checked before TextOnly here, so when both are set a text
                    // inside an artifact is replaced by that artifact.
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        IModelElement _parent = modelElement.GetParent();
                        if (_parent != null && _parent is IArtifact)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                        }
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
                else if (modelElement is IAnnotation)
                {
                    if (CurrentSelectionType.IncludeValue(SelectionType.AnnotationOnly))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                }
                else if (modelElement is ITextRun)
                {
                    // For text runs TextOnly is checked first, the reverse of the IText branch, so
                    // with both flags set a run is kept as itself rather than lifted to its
                    // artifact.
                    if (CurrentSelectionType.IncludeValue(SelectionType.TextOnly))
                    {
                        _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        // The artifact is looked up at the parent and then at the grandparent, one
                        // level deeper than for IText.
                        IModelElement _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is IArtifact)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is IArtifact)
                                {
                                    _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                                }
                            }
                        }
                    }
                }
                else if (modelElement is IPageElement)
                {
                    // Remaining page elements use the same two-level artifact lookup in Artifacts
                    // mode; in ImagesOnly mode only the listed graphic types are kept.
                    if (CurrentSelectionType.IncludeValue(SelectionType.Artifacts))
                    {
                        IModelElement _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is IArtifact)
                            {
                                _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is IArtifact)
                                {
                                    _selctionTypeAccordingtoCurrentSelectionTypes.Add(_parent);
                                }
                            }
                        }
                    }
                    else if (CurrentSelectionType.IncludeValue(SelectionType.ImagesOnly))
                    {
                        if (modelElement is IFormXObject || modelElement is IPath || modelElement is IShading || modelElement is IXObject || modelElement is IImage)
                        {
                            _selctionTypeAccordingtoCurrentSelectionTypes.Add(modelElement);
                        }
                    }
                }

            }

            ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "SelectAccordingtoCurrentSelectionType", "Finish");
            return _selctionTypeAccordingtoCurrentSelectionTypes;
        }

    }
}
