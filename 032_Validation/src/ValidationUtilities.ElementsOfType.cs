/*
 * Collects structure elements of a CyviDor document model for validation checks. It walks the tag
 * tree from the document's top-level tags downward and selects elements by tag type name, by
 * ElementType, by heading status or by annotation subtype. Most public getters are thin wrappers
 * that pass one or two ElementType values to GetElementsOfType, while the tag-name and heading
 * searches recurse through their own ITag overloads. GetTargetType stands apart: it classifies a
 * link target string and reports a page number through a ref parameter. Each method logs Begin on
 * entry to the shared ActionLogger instance and Finish before each normal return, so the shown
 * recursive searches log at every tag they visit.
 */
using CyviDor;
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    public partial class ValidationUtilities
    {
        /// <summary>
        /// Searches the whole tag tree for tags whose type name equals tagName, using ordinal,
        /// case-sensitive string equality. Matches among the top-level tags come first, followed by
        /// the matches from each top-level tag's subtree in order.
        /// </summary>
        public static List<ITag> GetElementsOfTagName(IModel model, string tagName)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfTagName", "Begin");
            List<ITag> elems = new List<ITag>();
            IDoc doc = model.GetDoc();
            // A missing document or tag collection is not an error here: the method logs Finish
            // and returns the empty list created above, never null.
            if (doc != null)
            {
                ITags docTag = doc.GetTags();
                if (docTag != null)
                {
                    elems = docTag.Cast<ITag>().Where(tag => tag.GetTagTypeName() == tagName).ToList<ITag>();
                    // The foreach casts each top-level entry to ITag, so the collection is
                    // expected to hold only tags. The recursion runs below every top-level tag,
                    // whether or not that tag matched.
                    foreach (ITag child in docTag)
                    {
                        elems.AddRange(GetElementsOfTagName(child, tagName));
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfTagName", "Finish");
            return elems;
        }

        /// <summary>
        /// Runs the same search below one tag. elem itself is never tested, only its descendants,
        /// and children that are not ITag are skipped along with everything inside them. Example:
        /// if elem holds tags P and Div, and Div holds a P, a search for P returns the direct P
        /// first, then the one found through Div.
        /// </summary>
        public static List<ITag> GetElementsOfTagName(ITag elem, string tagName)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfTagName", "Begin");
            List<ITag> elems = new List<ITag>();

            elems = elem.Cast<IModelElement>().Where(tag => tag is ITag && (tag as ITag).GetTagTypeName() == tagName).Select(tag => tag as ITag).ToList<ITag>();
            // Collected separately from the matches because the recursion must descend into every
            // tag child, not just those whose name matched.
            List<ITag> children = elem.Cast<IModelElement>().Where(tag => tag is ITag).Select(tag => (ITag)tag).ToList<ITag>();
            if (children.Any())
            {
                foreach (ITag child in children)
                {
                    elems.AddRange(GetElementsOfTagName(child, tagName));
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfTagName", "Finish");
            return elems;
        }

        /// <summary>
        /// Any entry of types may match. Putting ElementType.None anywhere in types makes
        /// every top-level element match, whatever else the array holds.
        /// </summary>
        public static List<IModelElement> GetElementsOfType(IModel model, ElementType[] types)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfType", "Begin");
            List<IModelElement> elems = new List<IModelElement>();
            IDoc doc = model.GetDoc();
            if (doc != null)
            {
                ITags docTag = doc.GetTags();
                if (docTag != null)
                {
                    // The None test runs inside the lambda for each element, and an empty types
                    // array matches nothing at this level. Only the top level is filtered here.
                    // Deeper levels are left to the ITag overload called below, once per top-level
                    // tag.
                    elems = docTag.Cast<IModelElement>().Where(tag => types.Contains(tag.GetElementType()) || types.Contains(ElementType.None)).ToList();
                    foreach (ITag child in docTag)
                    {
                        elems.AddRange(GetElementsOfType(child, types));
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOfType", "Finish");
            return elems;
        }

        /// <summary>
        /// Returns heading tags anywhere below tag, excluding tag itself, in pre-order: a heading
        /// is added before any headings nested inside it. Heading status is decided by the model's
        /// IsHeadingTag on the tag type name, not by ElementType. The model is taken from the tag,
        /// so the tag must also be an IModelElement for the cast to succeed.
        /// </summary>
        public static List<IModelElement> GetHeadingsInTag(ITag tag)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetHeadingsInTag", "Begin");
            IModel model = ((IModelElement)tag).GetModel();
            List<IModelElement> headings = new List<IModelElement>();
            foreach (ITag child in tag.Cast<IModelElement>().Where(child => child is ITag).Select(child => (ITag)child).ToList())
            {
                if (model.IsHeadingTag(child.GetTagTypeName(), true))
                    headings.Add((IModelElement)child);
                // The recursion runs for every child, heading or not, so a heading nested inside a
                // non-heading container is still found.
                headings.AddRange(GetHeadingsInTag(child));
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetHeadingsInTag", "Finish");
            return headings;
        }

        /// <summary>
        /// Top-level counterpart of GetHeadingsInTag, using the same pre-order. It tests each
        /// top-level tag and then everything below it. Unlike the other model-level searches, it
        /// does not check GetDoc or GetTags for null, so the model must have a document and a tag
        /// collection or the call throws.
        /// </summary>
        public static List<IModelElement> GetHeadings(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetHeadings", "Begin");
            List<IModelElement> headings = new List<IModelElement>();
            foreach (ITag child in model.GetDoc().GetTags())
            {
                if (model.IsHeadingTag(child.GetTagTypeName(), true))
                    headings.Add((IModelElement)child);
                headings.AddRange(GetHeadingsInTag(child));
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetHeadings", "Finish");
            return headings;
        }

        /// <summary>
        /// Single-type lookup delegated to the GetElementsOfType overload that takes one
        /// ElementType. The wrappers below follow the same pattern and differ only in the type they
        /// pass.
        /// </summary>
        public static List<IModelElement> GetTables(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTables", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Table);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTables", "Finish");
            return Ret;
        }
        /// <summary>
        /// Returns one of the GotoDestination, NamedAction or URI values and overwrites pageNo on
        /// every path, so the caller's incoming value is never kept. -1 means no page.
        /// </summary>
        public static string GetTargetType(string target, ref int pageNo)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTargetType", "Begin");
            // Only the first character decides the class: '[' is an explicit destination, '(' is a
            // named action, and anything else, including null or empty, is reported as a URI.
            if (!string.IsNullOrEmpty(target) && target[0] == '[')//the target is a destination
            {
                try
                {
                    // Example: "[12 0 0]" has its bracket dropped and is split on spaces with
                    // empty entries removed, so "12" is parsed and pageNo becomes 12. A leading
                    // space, as in "[ 7", still yields 7.
                    string[] coords = target.Substring(1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    pageNo = int.Parse(coords[0]);
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTargetType", "Finish");
                    return GotoDestination;
                }
                catch (Exception)
                {
                    // Reached when the first token is missing or is not an int. Examples are "["
                    // alone (no token to index), "[abc", or a number beyond int range. Such
                    // targets fall back to URI with no page.
                    pageNo = -1;
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTargetType", "Finish");
                    return URI;
                }
            }
            else if (!string.IsNullOrEmpty(target) && target[0] == '(')//the target is a defined action
            {
                pageNo = -1;
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTargetType", "Finish");
                return NamedAction;
            }
            else //the destination is some sort of URI
            {
                pageNo = -1;
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTargetType", "Finish");
                return URI;
            }
        }
        public static List<IModelElement> GetNotes(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetNotes", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Note);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetNotes", "Finish");
            return Ret;
        }

        /// <summary>
        /// Matches ElementType.H only. GetHeadings instead asks the model which tag names count as
        /// headings, so the two lists can differ.
        /// </summary>
        public static List<IModelElement> GetUnnumberedHeadings(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUnnumberedHeadings", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.H);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUnnumberedHeadings", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetForms(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetForms", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Form);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetForms", "Finish");
            return Ret;
        }

        /// <summary>
        /// TH elements are also returned by GetTableCells, so a header cell appears in both
        /// results.
        /// </summary>
        public static List<IModelElement> GetTableHeaders(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableHeaders", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.TH);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableHeaders", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetFigures(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFigures", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Figure);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFigures", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetLinks(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLinks", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Link);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLinks", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetFormula(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormula", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Formula);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormula", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetLists(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLists", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.L);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLists", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetRubies(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetRubies", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Ruby);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetRubies", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetWarichus(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetWarichus", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Warichu);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetWarichus", "Finish");
            return Ret;
        }

        /// <summary>
        /// Goes through the array overload, so an element of either type matches, and the result
        /// does not separate WP from WT.
        /// </summary>
        public static List<IModelElement> GetWTsWPs(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetWTsWPs", "Begin");
            ElementType[] types = { ElementType.WP, ElementType.WT };
            List<IModelElement> Ret = GetElementsOfType(model, types);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetWTsWPs", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetTableRows(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableRows", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.TR);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableRows", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetTableCells(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableCells", "Begin");
            ElementType[] types = { ElementType.TD, ElementType.TH };
            List<IModelElement> Ret = GetElementsOfType(model, types);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTableCells", "Finish");
            return Ret;
        }
        public static List<IModelElement> GetFormXObjects(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormXObjects", "Begin");
            // Passes a one-element array, so this wrapper goes straight to the array overload
            // rather than the single-type one used by its neighbours.
            ElementType[] types = { ElementType.FormXObject };
            List<IModelElement> Ret = GetElementsOfType(model, types);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormXObjects", "Finish");
            return Ret;
        }
        public static List<IModelElement> GetListItems(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetListItems", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.LI);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetListItems", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetListBodies(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetListBodies", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.LBody);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetListBodies", "Finish");
            return Ret;
        }

        public static List<IModelElement> GetLabels(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLabels", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Lbl);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLabels", "Finish");
            return Ret;
        }
        public static List<IModelElement> GetTOCs(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTOCs", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.TOC);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTOCs", "Finish");
            return Ret;
        }
        public static List<IModelElement> GetTOCIs(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTOCIs", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.TOCI);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTOCIs", "Finish");
            return Ret;
        }
        public static List<IModelElement> GetDocuments(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetDocuments", "Begin");
            List<IModelElement> Ret = GetElementsOfType(model, ElementType.Document);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetDocuments", "Finish");
            return Ret;
        }
        /// <summary>
        /// Keeps annotations whose subtype is exactly "Link", compared case-sensitively. Each entry
        /// from GetAnnotations is cast to IAnnotation. The as conversion yields null for an
        /// annotation that is not an IModelElement, and that null stays in the list.
        /// </summary>
        public static List<IModelElement> GetLinkAnnotations(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLinkAnnotations", "Begin");
            List<IModelElement> annotations = GetAnnotations(model).Cast<IAnnotation>().Where((annotation) =>
            {
                return annotation.GetSubtype() == "Link";
            }).Select((annotation) =>
            {
                return annotation as IModelElement;
            }).ToList();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLinkAnnotations", "Finish");
            return annotations;
        }

        /// <summary>
        /// Same filter for subtype "Widget". Together with GetLinkAnnotations and
        /// GetOtherAnnotations, it splits the annotations so that only those of subtype Popup are
        /// left out of all three.
        /// </summary>
        public static List<IModelElement> GetFormWidgets(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormWidgets", "Begin");
            List<IModelElement> annotations = GetAnnotations(model).Cast<IAnnotation>().Where((annotation) =>
            {
                return annotation.GetSubtype() == "Widget";
            }).Select((annotation) =>
            {
                return annotation as IModelElement;
            }).ToList();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFormWidgets", "Finish");
            return annotations;
        }

        /// <summary>
        /// Keeps each annotation whose subtype is none of Widget, Link or Popup. This includes one
        /// whose subtype is null or differs only in letter case, such as "link". GetSubtype may be
        /// called up to three times per annotation.
        /// </summary>
        public static List<IModelElement> GetOtherAnnotations(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetOtherAnnotations", "Begin");
            List<IModelElement> annotations = GetAnnotations(model).Cast<IAnnotation>().Where((annotation) =>
            {
                return annotation.GetSubtype() != "Widget" && annotation.GetSubtype() != "Link" && annotation.GetSubtype() != "Popup";
            }).Select((annotation) =>
            {
                return annotation as IModelElement;
            }).ToList();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetOtherAnnotations", "Finish");
            return annotations;
        }
    }
}
