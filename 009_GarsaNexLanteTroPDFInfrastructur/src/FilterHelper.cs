/*
 * Decides which PDF model elements a selection keeps, using a combination of SelectionType flags
 * read from the user settings. CurrentSelectionType reads the "SelectionType" setting again on
 * every access. SelectAccordingtoCurrentSelectionType consults it many times while examining one
 * element. Depending on the flags, that method maps the element to itself, to a nearby tag or
 * artifact ancestor, to its filtered children, or to nothing. IsModelElementTagged and
 * IsModelElementUnTagged classify a single element by its own type and by looking at most two
 * levels up its parent chain. EscapeFiltering bypasses the settings entirely when set.
 */
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using CyviDor.Model;
    using System.Collections.Generic;

    /// <summary>
    /// Filter helper class.
    /// </summary>
    public class FilterHelper
    {
        /// <summary>
        /// Gets the current selection type.
        /// </summary>
        /// <value>
        /// The current selection type.
        /// </value>
        /// <returns>Selection type</returns>
        public SelectionType CurrentSelectionType
        {
            get
            {
                SelectionType _currentSelectionType;
                // The setting is fetched on every access and nothing is cached, so a changed
                // setting is seen by the next read, even between two reads inside one
                // SelectAccordingtoCurrentSelectionType call.
                var q = AppConfig.GetUserSettings("SelectionType");
                if (!string.IsNullOrWhiteSpace(q))
                {
                    // Enum.TryParse accepts a member name, a comma-separated list of names such as
                    // "Exact, Tagged", or a number. This overload is case-sensitive, and on
                    // failure it sets the out variable to the enum's default value.
                    if (!System.Enum.TryParse(q, out _currentSelectionType))
                    {
                        SelectionTypeHelper.AddValue(_currentSelectionType, SelectionType.Exact);
                    }
                }
                else
                {
                    // A missing or blank setting means everything is selected: Exact together with
                    // both the Tagged and Untagged categories.
                    _currentSelectionType = SelectionType.Exact | SelectionType.Tagged | SelectionType.Untagged;
                }
                return _currentSelectionType;
            }
        }

        /// <summary>
        /// Gets or sets the escape filtering.
        /// </summary>
        /// <value>
        /// The escape filtering.
        /// </value>
        /// <returns>Bool indicating filter status</returns>
        public bool EscapeFiltering { get; set; }

        /// <summary>
        /// Determines whether [is model element tagged] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the specified element is tagged; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModelElementTagged(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementTagged", "Begin");
            bool res = false;
            // An element that is itself a tag or a tag collection counts as tagged without its
            // parents being examined.
            if (element is ITag || element is ITags)
            {
                res = true;
            }
            else
            {
                // The element must not be null, since GetParent is called on it here. Only the
                // parent and the grandparent are checked for ITag; a tag further up the chain is
                // not found.
                var _parent = element.GetParent();
                if (_parent != null)
                {
                    if (_parent is ITag)
                    {
                        res = true;
                    }
                    else
                    {
                        // The grandparent may be null here, in which case the is test simply
                        // yields false.
                        _parent = _parent.GetParent();
                        if (_parent is ITag)
                        {
                            res = true;
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementTagged", "Finish");
            return res;
        }

        /// <summary>
        /// Determines whether [is model element un tagged] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///   <c>true</c> if the element is untagged; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModelElementUnTagged(IModelElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementUnTagged", "Begin");
            bool res = false;
            // Page and artifact containers and annotation collections count as untagged by their
            // type alone, whatever their parents are.
            if (element is IPage || element is IPages || element is IArtifact || element is IArtifacts || element is IAnnotations)
            {
                res = true;
            }
            else if (element is IAnnotation)
            {
                // An annotation counts only when it sits directly in an annotations collection.
                if (element.GetParent() is IAnnotations)
                {
                    res = true;
                }
            }
            else
            {
                var _parent = element.GetParent();
                if (_parent != null)
                {
                    // Text and graphic content counts only when its direct parent is an artifact;
                    // element types not listed here or below fall through and stay false.
                    if (element is IText || element is IFormXObject || element is IPath || element is IShading || element is IXObject || element is IImage)
                    {
                        if (_parent is IArtifact)
                        {
                            res = true;
                        }
                    }
                    else if (element is ITextRun)
                    {
                        // A text run may sit inside a text element, so its grandparent is also
                        // checked for an artifact.
                        if (_parent is IArtifact)
                        {
                            res = true;
                        }
                        else
                        {
                            _parent = _parent.GetParent();
                            if (_parent is IArtifact)
                            {
                                res = true;
                            }
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "IsModelElementUnTagged", "Finish");
            return res;
        }

        /// <summary>
        /// Selects the accordingto current selection type.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="isTagged">if set to <c>true</c> [is tagged].</param>
        /// <param name="isUntagged">if set to <c>true</c> [is untagged].</param>
        /// <returns>List of model elements according to the current selection type</returns>
        public List<IModelElement> SelectAccordingtoCurrentSelectionType(IModelElement modelElement, bool isTagged = false, bool isUntagged = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "SelectAccordingtoCurrentSelectionType", "Begin");
            // Each call builds a new list, which stays empty when no branch below accepts the
            // element.
            var selelectedList = new List<IModelElement>();
            // With filtering escaped, the element is returned alone and the settings are never
            // read.
            if (EscapeFiltering)
            {
                selelectedList.Add(modelElement);
            }
            else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Exact))
            {
                // Exact is tested before the Tagged and Untagged branches, so when it is included
                // the finer flags (Tags, Artifacts, TextOnly and so on) are never consulted. The
                // element is then kept as it is, subject only to its own category being enabled;
                // when the caller flags neither category, it is kept unconditionally.
                if (isTagged)
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tagged))
                    {
                        selelectedList.Add(modelElement);
                    }
                }
                else if (isUntagged)
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Untagged))
                    {
                        selelectedList.Add(modelElement);
                    }
                }
                else
                {
                    selelectedList.Add(modelElement);
                }
            }
            else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tagged) && isTagged)
            {
                // Reached only when Exact is absent, Tagged is included and the caller passed
                // isTagged. If both isTagged and isUntagged are true, this branch takes precedence
                // over the untagged one.
                if (modelElement is ITag || modelElement is ITags)
                {
                    // With Tags included, a tag is selected itself and a tag collection is
                    // expanded one level into its members, which are added without further
                    // filtering.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tags))
                    {
                        if (modelElement is ITag)
                        {
                            selelectedList.Add(modelElement);
                        }
                        else if (modelElement is ITags)
                        {
                            foreach (IModelElement tag in modelElement as ITags)
                            {
                                selelectedList.Add(tag);
                            }
                        }
                    }
                    else if (!SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        // Without Tags or Artifacts, a tag or tag collection that is also a
                        // container is walked recursively with the same flags, so its children are
                        // filtered by the text, annotation and image rules below. A non-container
                        // yields nothing.
                        if (modelElement is IModelElementContainer)
                        {
                            foreach (IModelElement element in modelElement as IModelElementContainer)
                            {
                                selelectedList.AddRange(SelectAccordingtoCurrentSelectionType(element, isTagged, isUntagged));
                            }
                        }
                    }
                }
                else if (modelElement is IText || modelElement is ITextRun)
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tags))
                    {
                        // The nearest ITag among the parent and grandparent is returned in place
                        // of the text. Two text elements under one tag each return that same tag,
                        // so results gathered across several elements can repeat it.
                        var _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is ITag)
                            {
                                selelectedList.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is ITag)
                                {
                                    selelectedList.Add(_parent);
                                }
                            }
                        }
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.TextOnly))
                    {
                        // Without Tags, text is kept only when TextOnly is included.
                        selelectedList.Add(modelElement);
                    }
                }
                else if (modelElement is IAnnotation || modelElement is IFormXObject || modelElement is IPath || modelElement is IShading || modelElement is IXObject || modelElement is IImage)
                {
                    // For annotations and graphic objects only the direct parent is checked for a
                    // tag, unlike text, which also checks the grandparent.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tags))
                    {
                        var _parent = modelElement.GetParent();
                        if (_parent != null && _parent is ITag)
                        {
                            selelectedList.Add(_parent);
                        }
                    }
                    else if (modelElement is IAnnotation)
                    {
                        // Without Tags, annotations need AnnotationOnly and graphic objects need
                        // ImagesOnly; an annotation never falls through to the ImagesOnly test.
                        if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.AnnotationOnly))
                        {
                            selelectedList.Add(modelElement);
                        }
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.ImagesOnly))
                    {
                        selelectedList.Add(modelElement);
                    }
                }
            }
            else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Untagged) && isUntagged)
            {
                // Reached when the Tagged branch did not match, either because Tagged is absent or
                // because isTagged is false, and Untagged is included and the caller passed
                // isUntagged. The first matching type test below decides, running from containers
                // down to single elements.
                if (modelElement is IPages)
                {
                    // Example: with Untagged and Artifacts set and isUntagged true, the page
                    // collection recurses into each page, and each page contributes the members of
                    // its GetArtifacts result, so the list holds every artifact of every page.
                    // With Tags included, the collection yields nothing.
                    if (!SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Tags))
                    {
                        foreach (IPage page in (modelElement as IPages))
                        {
                            selelectedList.AddRange(SelectAccordingtoCurrentSelectionType(page, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IPage)
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        // With Artifacts, the page's artifacts are added directly and its other
                        // content is not visited.
                        var _artifacts = (modelElement as IPage).GetArtifacts();
                        if (_artifacts != null)
                        {
                            foreach (IModelElement atf in _artifacts)
                            {
                                selelectedList.Add(atf);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise each child of the page is filtered recursively with the same
                        // flags.
                        foreach (IModelElement element in modelElement as IPage)
                        {
                            selelectedList.AddRange(SelectAccordingtoCurrentSelectionType(element, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IArtifacts)
                {
                    // Artifacts selects each artifact whole. TextOnly or ImagesOnly instead
                    // recurse into every artifact so that its content is filtered. With none of
                    // these flags, the collection yields nothing.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        var artifacts = modelElement as IArtifacts;
                        if (artifacts != null)
                        {
                            foreach (IModelElement atf in artifacts)
                            {
                                selelectedList.Add(atf);
                            }
                        }
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.TextOnly) || SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.ImagesOnly))
                    {
                        foreach (IModelElement element in modelElement as IArtifacts)
                        {
                            selelectedList.AddRange(SelectAccordingtoCurrentSelectionType(element, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IAnnotations)
                {
                    // Annotations are added individually, without checking each annotation's own
                    // parent.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.AnnotationOnly))
                    {
                        var annots = modelElement as IAnnotations;
                        if (annots != null)
                        {
                            foreach (IModelElement annot in annots)
                            {
                                selelectedList.Add(annot);
                            }
                        }
                    }
                }
                else if (modelElement is IArtifact)
                {
                    // A single artifact is kept whole under Artifacts, or opened up and its
                    // content filtered under TextOnly or ImagesOnly.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        selelectedList.Add(modelElement);
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.TextOnly) || SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.ImagesOnly))
                    {
                        foreach (IModelElement element in modelElement as IArtifact)
                        {
                            selelectedList.AddRange(SelectAccordingtoCurrentSelectionType(element, isTagged, isUntagged));
                        }
                    }
                }
                else if (modelElement is IText)
                {
                    // Under Artifacts, a text element is replaced by its direct parent when that
                    // parent is an artifact. TextOnly keeps the text itself only when Artifacts is
                    // absent.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        var _parent = modelElement.GetParent();
                        if (_parent != null && _parent is IArtifact)
                        {
                            selelectedList.Add(_parent);
                        }
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.TextOnly))
                    {
                        selelectedList.Add(modelElement);
                    }
                }
                else if (modelElement is IAnnotation)
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.AnnotationOnly))
                    {
                        selelectedList.Add(modelElement);
                    }
                }
                else if (modelElement is ITextRun)
                {
                    // For text runs the order is reversed compared with text elements: TextOnly is
                    // tested first, so with both TextOnly and Artifacts set, the run itself is
                    // kept rather than its artifact.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.TextOnly))
                    {
                        selelectedList.Add(modelElement);
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        // The artifact is looked for in the parent and then the grandparent, since
                        // a run can be nested in a text element.
                        var _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is IArtifact)
                            {
                                selelectedList.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is IArtifact)
                                {
                                    selelectedList.Add(_parent);
                                }
                            }
                        }
                    }
                }
                else if (modelElement is IPageElement)
                {
                    // Remaining page elements are treated like text runs under Artifacts and map
                    // to the nearest artifact ancestor within two levels.
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Artifacts))
                    {
                        var _parent = modelElement.GetParent();
                        if (_parent != null)
                        {
                            if (_parent is IArtifact)
                            {
                                selelectedList.Add(_parent);
                            }
                            else
                            {
                                _parent = _parent.GetParent();
                                if (_parent != null && _parent is IArtifact)
                                {
                                    selelectedList.Add(_parent);
                                }
                            }
                        }
                    }
                    else if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.ImagesOnly))
                    {
                        // Under ImagesOnly, only the graphic element types are kept; any other
                        // page element yields nothing.
                        if (modelElement is IFormXObject || modelElement is IPath || modelElement is IShading || modelElement is IXObject || modelElement is IImage)
                        {
                            selelectedList.Add(modelElement);
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "FilterHelper", "SelectAccordingtoCurrentSelectionType", "Finish");
            // Depending on the branch taken, the list can hold the input element, one of its
            // ancestors or its descendants, so it does not necessarily contain the element that
            // was passed in.
            return selelectedList;
        }
    }
}
