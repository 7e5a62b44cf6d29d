using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using NHunspell;

namespace Validation
{
    /// <summary>
    /// The element lists and tests the validators ask for: fonts and text runs, annotations,
    /// actions, figures and page areas. Whole-model walks are cached per model until
    /// ResetCachedElements.
    /// </summary>
    public partial class ValidationUtilities
    {
        /// <summary>
        /// Kinds of link target that GetTargetType returns.
        /// </summary>
        public const string GotoDestination = "GotoDestination";
        public const string NamedAction = "NamedAction";
        public const string URI = "URI";

        private static SpellEngine _nhunspellEngine;
        private static HashSet<string> _nhunspellDic;

        private static readonly string[] KnownAnnotationSubtypes = { "Text", "Link", "FreeText", "Line", "Square", "Circle", "Polygon", "PolyLine", "Highlight", "Underline",
            "Squiggly", "StrikeOut", "Stamp", "Caret", "Ink", "Popup", "FileAttachment", "Sound", "Movie", "Widget", "Screen", "PrinterMark", "TrapNet", "Watermark", "3D", "Redact", "RichMedia" };

        /// <summary>
        /// Clears the element lists cached from the last validated model.
        /// </summary>
        public static void ResetCachedElements()
        {
            lock (_cachedElements)
            {
                _cachedElements.Clear();
            }
        }

        /// <summary>
        /// Every element of the model once, in document order.
        /// </summary>
        public static List<IModelElement> GetAllElements(IModel model)
        {
            lock (_cachedElements)
            {
                List<IModelElement> all = _cachedElements[model] as List<IModelElement>;
                if (all == null)
                {
                    all = new List<IModelElement>();
                    CollectElements(model, all, new HashSet<IModelElement>());
                    _cachedElements[model] = all;
                }
                return all;
            }
        }

        private static void CollectElements(IModelElement element, List<IModelElement> all, HashSet<IModelElement> seen)
        {
            if (element == null || !seen.Add(element))
            {
                return;
            }
            all.Add(element);
            if (element is IEnumerableModelElement)
            {
                foreach (IModelElement child in (IEnumerableModelElement)element)
                {
                    CollectElements(child, all, seen);
                }
            }
        }

        public static List<IModelElement> GetAllElementsOfTypes(IModel model, ElementType[] types)
        {
            return GetAllElements(model).Where(e => types.Contains(e.GetElementType())).ToList();
        }

        public static List<IModelElement> GetElementsOfType(ITag elem, ElementType type, bool recurse)
        {
            List<IModelElement> found = new List<IModelElement>();
            foreach (IModelElement child in elem)
            {
                if (child is ITag && (type == ElementType.None || ModelUtil.GetElementType(child.GetModel().GetStandardTagForTagName(((ITag)child).GetTagTypeName(), false)) == type))
                {
                    found.Add(child);
                }
                if (recurse && child is ITag)
                {
                    found.AddRange(GetElementsOfType((ITag)child, type, true));
                }
            }
            return found;
        }

        public static List<IModelElement> GetElementsOfType(ITag elem, ElementType type, params ElementType[] moreTypes)
        {
            return GetElementsOfType(elem, new[] { type }.Concat(moreTypes).ToArray());
        }

        /// <summary>
        /// The page content on the page that is of one of the types, or held in an element of one
        /// of them (the text runs of a Text).
        /// </summary>
        public static List<IPageContentElement> GetElementsOfTypeOnPage(IModel model, ElementType[] types, int pageNo)
        {
            return GetAllElements(model).OfType<IPageContentElement>().Where(e => e.GetPageNumber() == pageNo
                && (types.Contains(e.GetElementType()) || (e.GetParent() != null && types.Contains(e.GetParent().GetElementType())))).ToList();
        }

        /// <summary>
        /// The page content held in the tag, at any depth, that lies on the page.
        /// </summary>
        public static List<IPageContentElement> GetElementsOnPage(ITag tag, int pageNo)
        {
            List<IModelElement> elements = new List<IModelElement>();
            CollectElements(tag, elements, new HashSet<IModelElement>());
            return elements.OfType<IPageContentElement>().Where(e => e.GetPageNumber() == pageNo).ToList();
        }

        public static List<IModelElement> GetTableHeadFootBody(IModel model)
        {
            return GetElementsOfType(model, new[] { ElementType.THead, ElementType.TBody, ElementType.TFoot });
        }

        public static List<IModelElement> GetRPsRTsRBs(IModel model)
        {
            return GetElementsOfType(model, new[] { ElementType.RP, ElementType.RT, ElementType.RB });
        }

        public static string GetLogicalText(IModelElement tag)
        {
            return GetLogicalText(tag, "");
        }

        /// <summary>
        /// Entries that concern the document rather than one element.
        /// </summary>
        public static ValidationResultObject CreateFailedEntry(string validatorId, string description)
        {
            return CreateFailedEntry(validatorId, description, null);
        }

        public static ValidationResultObject CreateWarningEntry(string validatorId, string description)
        {
            return CreateWarningEntry(validatorId, description, null);
        }

        public static ValidationResultObject CreateUserVerifyEntry(string validatorId, string description)
        {
            return CreateUserVerifyEntry(validatorId, description, null);
        }

        public static bool IsTag(IModelElement element)
        {
            return element is ITag;
        }

        /// <summary>
        /// True for the standard structure types, as the model defines them.
        /// </summary>
        public static bool IsStandardTagType(ElementType type)
        {
            return ModelUtil.IsStandardTagType(type);
        }

        /// <summary>
        /// The level of a heading tag: the number after H in its name (or in its standard type);
        /// 0 for a plain H, and -1 for a tag that is not a heading.
        /// </summary>
        public static int GetHeadingLevel(ITag tag)
        {
            foreach (string name in new[] { tag.GetTagTypeName(), tag.GetModel().GetStandardTagForTagName(tag.GetTagTypeName(), false) })
            {
                Match match = Regex.Match(name ?? "", @"^H(\d*)$");
                if (match.Success)
                {
                    return match.Groups[1].Value == "" ? 0 : int.Parse(match.Groups[1].Value);
                }
            }
            return -1;
        }

        /// <summary>
        /// The path of an element in the model, from the top down, e.g. "Tags > Document > P".
        /// </summary>
        public static string GetElementPath(IModelElement element)
        {
            List<string> names = new List<string>();
            for (IModelElement e = element; e != null && !(e is IModel) && !(e is IDoc); e = e.GetParent())
            {
                names.Insert(0, e is ITag ? ((ITag)e).GetTagTypeName() : e.GetElementType().ToString());
            }
            return string.Join(" > ", names);
        }

        public static List<int> GetPageNumbersInTag(ITag tag)
        {
            List<IModelElement> elements = new List<IModelElement>();
            CollectElements(tag, elements, new HashSet<IModelElement>());
            return elements.OfType<IPageElement>().Select(e => e.GetPageNumber()).Distinct().ToList();
        }

        /// <summary>
        /// The text runs held in the container, at any depth.
        /// </summary>
        public static List<ITextRun> GetTextElementsInContainer(IModelElement container)
        {
            List<IModelElement> elements = new List<IModelElement>();
            CollectElements(container, elements, new HashSet<IModelElement>());
            return elements.OfType<ITextRun>().ToList();
        }

        #region fonts and text runs

        public static List<IModelElement> GetFonts(IModel model)
        {
            IFonts fonts = model.GetDoc()?.GetFonts();
            return fonts == null ? new List<IModelElement>() : fonts.Cast<IModelElement>().ToList();
        }

        public static List<ITextRun> GetTextRunsForFont(IFont font)
        {
            return GetAllElements(font.GetModel()).OfType<ITextRun>().Where(run => run.GetFontID() == font.GetID()).ToList();
        }

        public static bool AreFontsEqual(IFont font1, IFont font2)
        {
            return font1.GetBaseFont() == font2.GetBaseFont() && font1.GetFontSubtype() == font2.GetFontSubtype() && font1.IsEmbedded() == font2.IsEmbedded();
        }

        /// <summary>
        /// A font renders when a text run that is not invisible (render mode 3) uses it.
        /// </summary>
        public static bool IsFontUsedForRendering(IFont font)
        {
            return GetTextRunsForFont(font).Any(run => run.GetRenderMode() != 3);
        }

        public static List<IModelElement> GetTextRunsWithUnicodeMappingIssues(IModel model)
        {
            return GetAllElements(model).Where(e => e is ITextRun && ((ITextRun)e).HasUnicodeEncodingIssues()).ToList();
        }

        /// <summary>
        /// Text runs drawn with a mathematical or symbol font.
        /// </summary>
        public static List<IModelElement> GetTextRunsUsingFormulaFonts(IModel model)
        {
            List<int> formulaFonts = GetFonts(model).Cast<IFont>().Where(f => Regex.IsMatch(f.GetBaseFont() ?? "", "Math|Symbol", RegexOptions.IgnoreCase)).Select(f => f.GetID()).ToList();
            return GetAllElements(model).Where(e => e is ITextRun && formulaFonts.Contains(((ITextRun)e).GetFontID())).ToList();
        }

        #endregion

        #region figures and images

        public static List<IModelElement> GetImages(IModel model)
        {
            return GetAllElements(model).Where(e => e is IImage).ToList();
        }

        public static List<IModelElement> GetFiguresWithAltOrActualText(IModel model)
        {
            return GetFigures(model).Where(f => ((ITag)f).HasAltText() || ((ITag)f).HasActualText()).ToList();
        }

        /// <summary>
        /// Figures with no Caption tag beside them or inside them.
        /// </summary>
        public static List<IModelElement> GetFiguresWithoutCaption(IModel model)
        {
            return GetFigures(model).Where(f => !((IEnumerableModelElement)f).Cast<IModelElement>().Concat(f.GetParent().Cast<IModelElement>())
                .Any(e => e.GetElementType() == ElementType.Caption)).ToList();
        }

        /// <summary>
        /// Groups of figures that share one alternative text, since one description rarely fits
        /// different images.
        /// </summary>
        public static List<List<IModelElement>> GetSemanticValueFigures(List<IModelElement> figures)
        {
            return figures.Cast<ITag>().Where(f => f.HasAltText() && !string.IsNullOrWhiteSpace(f.GetAltText()))
                .GroupBy(f => f.GetAltText().Trim()).Where(g => g.Count() > 1).Select(g => g.Cast<IModelElement>().ToList()).ToList();
        }

        /// <summary>
        /// Images covered by invisible text (OCR output): text runs in the given render mode whose
        /// boxes cover at least the given percentage of the image.
        /// </summary>
        public static List<IModelElement> GetOCRedImages(IModel model, int minimumAreaIntersectionPercentage, int ocrRenderMode)
        {
            List<ITextRun> hiddenRuns = GetAllElements(model).OfType<ITextRun>().Where(run => run.GetRenderMode() == ocrRenderMode).ToList();
            return GetImages(model).Cast<IPageContentElement>().Where(image => hiddenRuns.Any(run => run.GetPageNumber() == image.GetPageNumber()
                && GetBoundingBoxesIntersectionRatio(image.GetBBox(), run.GetBBox()) * 100 >= minimumAreaIntersectionPercentage)).Cast<IModelElement>().ToList();
        }

        /// <summary>
        /// The share of the area of box1 that box2 covers, from 0 to 1.
        /// </summary>
        public static double GetBoundingBoxesIntersectionRatio(ASFixedRect box1, ASFixedRect box2)
        {
            long area1 = 0, intersection = 0;
            return GetBoundingBoxesIntersectionRatio(box1, box2, ref area1, ref intersection);
        }

        public static double GetBoundingBoxesIntersectionRatio(ASFixedRect box1, ASFixedRect box2, ref long area1, ref long intersection)
        {
            long width = Math.Min(Math.Max(box1.left, box1.right), Math.Max(box2.left, box2.right)) - Math.Max(Math.Min(box1.left, box1.right), Math.Min(box2.left, box2.right));
            long height = Math.Min(Math.Max(box1.top, box1.bottom), Math.Max(box2.top, box2.bottom)) - Math.Max(Math.Min(box1.top, box1.bottom), Math.Min(box2.top, box2.bottom));
            area1 = Math.Abs((long)box1.right - box1.left) * Math.Abs((long)box1.top - box1.bottom);
            intersection = width > 0 && height > 0 ? width * height : 0;
            return area1 == 0 ? 0 : (double)intersection / area1;
        }

        #endregion

        #region annotations

        public static List<IModelElement> GetAllAnnotations(IModel model)
        {
            return GetAllElements(model).Where(e => e is IAnnotation).ToList();
        }

        public static List<IModelElement> GetNonHiddenAnnotations(IModel model)
        {
            return GetAllAnnotations(model).Where(a => !((IAnnotation)a).IsHidden()).ToList();
        }

        public static List<IModelElement> GetNonHiddenOtherAnnotations(IModel model)
        {
            return GetOtherAnnotations(model).Where(a => !((IAnnotation)a).IsHidden()).ToList();
        }

        public static List<IModelElement> GetPrinterMarkAnnotation(IModel model)
        {
            return GetAllAnnotations(model).Where(a => ((IAnnotation)a).GetSubtype() == "PrinterMark").ToList();
        }

        public static List<IModelElement> GetUnKnownAnnotations(IModel model)
        {
            return GetAllAnnotations(model).Where(a => !KnownAnnotationSubtypes.Contains(((IAnnotation)a).GetSubtype())).ToList();
        }

        public static bool IsAnnotationVisible(IAnnotation annotation)
        {
            return annotation != null && !annotation.IsHidden();
        }

        /// <summary>
        /// True when the annotation lies inside the crop box of its page.
        /// </summary>
        public static bool isWithinPrintableArea(IAnnotation annotation)
        {
            IPage page = annotation.GetModel().GetPage(annotation.GetPageNumber());
            if (page == null)
            {
                return false;
            }
            ASFixedRect box = annotation.GetBBox(), crop = page.GetCropBox();
            return Math.Min(box.left, box.right) >= Math.Min(crop.left, crop.right) && Math.Max(box.left, box.right) <= Math.Max(crop.left, crop.right)
                && Math.Min(box.top, box.bottom) >= Math.Min(crop.top, crop.bottom) && Math.Max(box.top, box.bottom) <= Math.Max(crop.top, crop.bottom);
        }

        /// <summary>
        /// True when both annotations are on the page and the first comes before the second in
        /// the page's annotation order, so each close pair is reported once.
        /// </summary>
        public static bool CheckAnnotIndex(IModel model, int pageNo, IAnnotation annot, IAnnotation other, Dispatcher dispatcher)
        {
            List<IModelElement> pageAnnots = GetAllAnnotations(model).Where(a => ((IAnnotation)a).GetPageNumber() == pageNo).ToList();
            int first = pageAnnots.IndexOf(annot), second = pageAnnots.IndexOf(other);
            return first >= 0 && second >= 0 && first < second;
        }

        /// <summary>
        /// Form fields with no tooltip whose parent tag has no alternative text either.
        /// </summary>
        public static List<IModelElement> GetWidgetAnnotionWithoutToolTipParentWithoutAlt(IModel model)
        {
            return GetFormWidgets(model).Where(w =>
            {
                IWidgetAnnotationExtendedAttributes widget = ((IAnnotation)w).GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
                ITag parent = w.GetParent() as ITag;
                return (widget == null || !widget.HasTooltip() || string.IsNullOrWhiteSpace(widget.GetTooltip())) && (parent == null || !parent.HasAltText());
            }).ToList();
        }

        /// <summary>
        /// Link tags that hold a figure or an image.
        /// </summary>
        public static List<IModelElement> GetLinksWithGraphics(IModel model)
        {
            return GetLinks(model).Where(link =>
            {
                List<IModelElement> inside = new List<IModelElement>();
                CollectElements(link, inside, new HashSet<IModelElement>());
                return inside.Any(e => e != link && (e is IImage || e.GetElementType() == ElementType.Figure));
            }).ToList();
        }

        /// <summary>
        /// Article threads whose beads are not in reading order (page, then top to bottom), each
        /// with its beads.
        /// </summary>
        public static List<Tuple<IModelElement, List<IModelElement>>> GetUnorderedArticleThreads(IModel model)
        {
            List<Tuple<IModelElement, List<IModelElement>>> unordered = new List<Tuple<IModelElement, List<IModelElement>>>();
            IThreads threads = model.GetDoc()?.GetThreads();
            if (threads == null)
            {
                return unordered;
            }
            foreach (IThread thread in threads)
            {
                List<IBead> beads = thread.Cast<IModelElement>().OfType<IBead>().ToList();
                List<IBead> ordered = beads.OrderBy(b => b.GetPageNumber()).ThenByDescending(b => b.GetBBox().top).ToList();
                if (!beads.SequenceEqual(ordered))
                {
                    unordered.Add(Tuple.Create((IModelElement)thread, beads.Cast<IModelElement>().ToList()));
                }
            }
            return unordered;
        }

        #endregion

        #region actions

        /// <summary>
        /// The actions of the document, its pages and its annotations. Actions are read from the
        /// host's document, so a model with no host document (one loaded from XML) has none.
        /// </summary>
        public static List<IAction> GetActions(IModel model, ActionUtilities actionUtilities)
        {
            List<IAction> actions = new List<IAction>();
            if (!(model is IInternalModel) || ((IInternalModel)model).GetPDDoc() == IntPtr.Zero || actionUtilities == null)
            {
                return actions;
            }
            List<IModelElement> owners = new List<IModelElement> { model.GetDoc() };
            owners.AddRange(GetPages(model));
            owners.AddRange(GetAllAnnotations(model));
            foreach (IModelElement owner in owners)
            {
                OPAQUE_64_BITS action = actionUtilities.GetActionAForElement(owner);
                if (CyviDor.Acrobat.Sdk.Functions.CosLayer.CosObjGetType(action) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosNull)
                {
                    actions.Add(actionUtilities.BuildAction(owner, action, CyviDor.Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("U")));
                }
                Hashtable additional = actionUtilities.BuildActions(owner, actionUtilities.GetActionAAForElement(owner));
                if (additional != null)
                {
                    actions.AddRange(additional.Values.OfType<IAction>());
                }
            }
            actions.RemoveAll(a => a == null);
            return actions;
        }

        /// <summary>
        /// The actions chained after the action (its Next entries), at any depth.
        /// </summary>
        public static List<IAction> GetActions(IAction action)
        {
            List<IAction> chained = new List<IAction>();
            foreach (IAction next in action.OfType<IAction>())
            {
                chained.Add(next);
                chained.AddRange(GetActions(next));
            }
            return chained;
        }

        private static List<IAction> GetActionsOfType(IModel model, ActionUtilities actionUtilities, Dispatcher dispatcher, string actionType)
        {
            List<IAction> actions = null;
            if (dispatcher != null)
            {
                dispatcher.Invoke(DispatcherPriority.Send, new Action(() => { actions = GetActions(model, actionUtilities); }));
            }
            else
            {
                actions = GetActions(model, actionUtilities);
            }
            return actions.Concat(actions.SelectMany(GetActions)).Where(a => a.GetActionType() == actionType).ToList();
        }

        public static List<IAction> GetJavaScripts(IModel model, ActionUtilities actionUtilities, Dispatcher dispatcher)
        {
            return GetActionsOfType(model, actionUtilities, dispatcher, "JavaScript");
        }

        public static List<IAction> GetLaunchActions(IModel model, ActionUtilities actionUtilities, Dispatcher dispatcher)
        {
            return GetActionsOfType(model, actionUtilities, dispatcher, "Launch");
        }

        public static List<IAction> GetMouseDownActions(IModel model, ActionUtilities actionUtilities)
        {
            return GetActions(model, actionUtilities).Where(a => a.GetTrigger() == "Mouse Down").ToList();
        }

        public static List<IAction> GetMouseEnterActions(IModel model, ActionUtilities actionUtilities)
        {
            return GetActions(model, actionUtilities).Where(a => a.GetTrigger() == "Mouse Enter").ToList();
        }

        /// <summary>
        /// The navigation actions that lead inside the document, by page number of their owner.
        /// </summary>
        public static Hashtable GetInternalNavigationActions(IModel model, ActionUtilities actionUtilities, Dispatcher dispatcher)
        {
            Hashtable byPage = new Hashtable();
            foreach (INavigationAction action in GetActionsOfType(model, actionUtilities, dispatcher, "GoTo").OfType<INavigationAction>())
            {
                int page = action.GetOwner() is IPageElement ? ((IPageElement)action.GetOwner()).GetPageNumber() : -1;
                if (byPage[page] == null)
                {
                    byPage[page] = new List<INavigationAction>();
                }
                ((List<INavigationAction>)byPage[page]).Add(action);
            }
            return byPage;
        }

        #endregion
    }
}
