/*
 * Extension methods that treat SelectionType as a bit set and keep its combinations consistent.
 * IncludeValue is the membership test used by the other two methods and by the filtering code.
 * AddValue merges a new choice into the current set, keeping values that may coexist and replacing
 * the rest, and then restores the Tagged and Untagged markup. RemoveValue clears a choice only
 * while another value of its group stays set. Both return a new value, and storing it is left to
 * the caller.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Structure Tree Selection Types.
    /// For example: the user may select only tagged Pdf objects. In that case he/she 
    /// will set the selection type as tagged.
    /// </summary>
    public static class SelectionTypeHelper
    {
        /// <summary>
        /// Remove the selection type
        /// </summary>
        /// <param name="selectionTypes">current selection types</param>
        /// <param name="selectionType">selection type to remove</param>
        /// <returns></returns>
        public static SelectionType RemoveValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "RemoveValue", "Begin");
            SelectionType _result = selectionTypes;
            // Values without a case label here, such as Exact, are never removed, and the input
            // comes back unchanged. Example: removing Tagged from Tagged|Untagged gives Untagged,
            // but removing it from Tagged alone returns Tagged, since that would leave no markup.
            switch (selectionType)
            {
                case SelectionType.TextOnly:
                    if (selectionTypes.IncludeValue(SelectionType.AnnotationOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.ImagesOnly:
                    if (selectionTypes.IncludeValue(SelectionType.AnnotationOnly) || selectionTypes.IncludeValue(SelectionType.TextOnly))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.AnnotationOnly:
                    // AnnotationOnly can also be cleared while Artifacts remains, matching the
                    // combination AddValue allows between them.
                    if (selectionTypes.IncludeValue(SelectionType.TextOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly) || selectionTypes.IncludeValue(SelectionType.Artifacts))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Tags:
                    // Tags is cleared only while Artifacts stays; Artifacts can go while either
                    // Tags or AnnotationOnly stays.
                    if (selectionTypes.IncludeValue(SelectionType.Artifacts))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Artifacts:
                    if (selectionTypes.IncludeValue(SelectionType.Tags) || selectionTypes.IncludeValue(SelectionType.AnnotationOnly))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Tagged:
                    if (selectionTypes.IncludeValue(SelectionType.Untagged))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
                case SelectionType.Untagged:
                    if (selectionTypes.IncludeValue(SelectionType.Tagged))
                    {
                        _result = selectionTypes & ~selectionType;
                    }
                    break;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "RemoveValue", "Finish");
            return _result;
        }

        /// <summary>
        /// Add the selection type
        /// </summary>
        /// <param name="selectionTypes">current selection types</param>
        /// <param name="selectionType">selection type to add</param>
        /// <returns></returns>
        public static SelectionType AddValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "AddValue", "Begin");
            // Markup is collected from both operands, so adding Tagged or Untagged is also
            // recorded here.
            SelectionType _previousMarkup = SelectionType.None;
            //Preserve Tagged and Untagged markup value
            if (selectionTypes.IncludeValue(SelectionType.Tagged) || selectionType.IncludeValue(SelectionType.Tagged))
            {
                _previousMarkup = SelectionType.Tagged;
            }

            if (selectionTypes.IncludeValue(SelectionType.Untagged) || selectionType.IncludeValue(SelectionType.Untagged))
            {
                _previousMarkup |= SelectionType.Untagged;
            }

            switch (selectionType)
            {
                case SelectionType.Exact:
                    //Remove all selection types  but tagged
                    if (_previousMarkup > 0)
                    {
                        // Exact replaces every other choice; the markup recorded above is added
                        // back after the switch, and with none recorded both markups are set.
                        selectionTypes = selectionType;
                    }
                    else
                    {
                        selectionTypes = selectionType | SelectionType.Tagged | SelectionType.Untagged;
                    }
                    break;
                case SelectionType.TextOnly:
                case SelectionType.ImagesOnly:
                    // Text and image modes may coexist with each other and with AnnotationOnly,
                    // and replace the set otherwise. Example: adding ImagesOnly to TextOnly|Tagged
                    // gives TextOnly|ImagesOnly|Tagged, while adding it to Tags|Tagged gives
                    // ImagesOnly|Tagged.
                    if (selectionTypes.IncludeValue(SelectionType.TextOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly) || selectionTypes.IncludeValue(SelectionType.AnnotationOnly))
                    {
                        selectionTypes |= selectionType;
                    }
                    else
                    {
                        selectionTypes = selectionType;
                    }

                    break;
                case SelectionType.AnnotationOnly:
                    // AnnotationOnly joins text or image modes when Artifacts is absent, or joins
                    // Artifacts when no Tags, text or image mode is set; otherwise it replaces the
                    // set.
                    if (!selectionTypes.IncludeValue(SelectionType.Artifacts) && (selectionTypes.IncludeValue(SelectionType.TextOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly)))
                    {
                        selectionTypes |= selectionType;
                    }
                    else if (selectionTypes.IncludeValue(SelectionType.Artifacts) && !(selectionTypes.IncludeValue(SelectionType.Tags) || selectionTypes.IncludeValue(SelectionType.TextOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly)))
                    {
                        selectionTypes |= selectionType;
                    }
                    else
                    {
                        selectionTypes = selectionType;
                    }
                    break;
                case SelectionType.Tags:
                    // Because && binds tighter than ||, Tags is merged when Artifacts is set
                    // without AnnotationOnly, or when Tags is already present; otherwise it
                    // replaces the set.
                    if (selectionTypes.IncludeValue(SelectionType.Artifacts) && !selectionTypes.IncludeValue(SelectionType.AnnotationOnly) || selectionTypes.IncludeValue(SelectionType.Tags))
                    {
                        selectionTypes |= selectionType;
                    }
                    else
                    {
                        selectionTypes = selectionType;
                    }
                    break;
                case SelectionType.Artifacts:
                    // Artifacts merges with itself, with Tags, or with AnnotationOnly when no text
                    // or image mode is set.
                    if (selectionTypes.IncludeValue(SelectionType.Artifacts) || selectionTypes.IncludeValue(SelectionType.Tags) || (selectionTypes.IncludeValue(SelectionType.AnnotationOnly) && !(selectionTypes.IncludeValue(SelectionType.TextOnly) || selectionTypes.IncludeValue(SelectionType.ImagesOnly))))
                    {
                        selectionTypes |= selectionType;
                    }
                    else
                    {
                        selectionTypes = selectionType;
                    }
                    break;
                case SelectionType.Tagged:
                case SelectionType.Untagged:
                    // Markup values are only merged in and never drop other choices.
                    selectionTypes |= selectionType;
                    break;
                default:
                    // Any value without a case label replaces the whole set before the markup is
                    // restored.
                    selectionTypes = selectionType;
                    break;
            }

            if (_previousMarkup > 0)
            {
                if (_previousMarkup.IncludeValue(SelectionType.Tagged))
                {
                    selectionTypes |= SelectionType.Tagged;
                }
                if (_previousMarkup.IncludeValue(SelectionType.Untagged))
                {
                    selectionTypes |= SelectionType.Untagged;
                }
            }
            else
            {
                // With no markup recorded, both Tagged and Untagged are set, so the result always
                // carries at least one markup flag.
                selectionTypes |= SelectionType.Tagged | SelectionType.Untagged;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "AddValue", "Finish");
            return selectionTypes;
        }

        /// <summary>
        /// Include the selection type
        /// </summary>
        /// <param name="selectionTypes">current selection types</param>
        /// <param name="selectionType">selection type to include</param>
        /// <returns></returns>
        public static bool IncludeValue(this SelectionType selectionTypes, SelectionType selectionType)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "IncludeValue", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeHelper", "IncludeValue", "Finish");
            // True only when every bit of selectionType is set in selectionTypes. Passing a
            // combined value therefore tests all of its bits, and a value with no bits set always
            // returns true.
            return (selectionTypes & selectionType) == selectionType;
        }
    }
}
