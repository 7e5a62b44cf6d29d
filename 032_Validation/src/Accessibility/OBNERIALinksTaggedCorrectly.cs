/*
 * Checks that each Link annotation sits inside a Link tag and that the page content it covers is
 * tagged inside that same tag. Validate gathers Link annotations by page number and sends each one
 * in a Link tag through ValidateLinkAnnotation. That method demands a Link parent and then hands
 * off to ValidateLinkTag, and Validate flags every visible annotation in the untagged table.
 * ValidateLinkTag finds the page elements that overlap each annotation of a Link tag and fails
 * each one whose tag ancestry does not reach that tag. The tested-tag table and the cached page
 * content are shared by these calls within one run, and Validate resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using System.Text.RegularExpressions;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIALinksTaggedCorrectly : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {


        /// <summary>
        /// Points getMethod at the link-annotation lookup and registers the OBNERIA_2018 section C
        /// profile; it returns true on every call.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIALinksTaggedCorrectly",
            "Initialize", "Begin");
            if (!Initialized)
            {
                // Initialization runs only once; a second call leaves the id and the profiles as
                // they are, so the OBNERIA_2018 key is added only one time.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                Initialized = true;
                _id = "ACCESS_180";
                StandardProfile standard = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_C,
                    TestName = Resources.OBNERIA_CHECKPOINT_C1,
                    Description = Resources.OBNERIA_CHECKPOINT_C1_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, standard);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
        "OBNERIALinksTaggedCorrectly",
        "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Link tags already checked in the current run, used as a set keyed by the tag object; the
        /// stored value is always true.
        /// </summary>
        protected Hashtable _linkTagsTested;

        /// <summary>
        /// Page elements for page pageNo; pageNo -1 means nothing is cached yet, so the first
        /// annotation of a run always loads its page.
        /// </summary>
        protected List<IPageContentElement> pageContent;
        protected int pageNo = -1;
        /// <summary>
        /// Only Text elements are requested when a page is loaded.
        /// </summary>
        ElementType[] types = new ElementType[] { ElementType.Text};

        /// <summary>
        /// Content counts as covered by a link only when its overlap ratio with the annotation box
        /// is more than this value.
        /// </summary>
        protected int minimumIntersectionRatio;

        /// <summary>
        /// Matches two or more leader marks in a row (ellipsis, period, hyphen or underscore, each
        /// with optional spaces); IsMatch searches anywhere in the text, so "Intro .... 3" matches
        /// while "Intro - 3" does not.
        /// </summary>
        private static string reg = @"(\s*[…]\s*|\s*[.]\s*|\s*[-]\s*|\s*[_]\s*){2,}";

        private Regex leadersRegEx = new Regex(reg);

        /// <summary>
        /// Checks one Link tag as a whole: every Link annotation among its children is compared
        /// against the page, not only linkAnnot, but each failure records linkAnnot as
        /// AdditionalInfo. Returns FAILED if any overlapping element lies outside the tag, else
        /// PASSED.
        /// </summary>
        protected ValidationResult ValidateLinkTag(IModelElement linkAnnot, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "ValidateLinkTag", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            bool isLeader = false;

            IModelElementContainer linkTag = linkAnnot.GetParent() as IModelElementContainer;
            IModelElementContainer realLinkTag = linkTag;
            // Climbs from the Link tag itself through its tag ancestors; reaching a TOCI marks the
            // link as part of a table of contents entry, whose leader and lone punctuation runs
            // are ignored below.
            while (realLinkTag is ITag && (realLinkTag as ITag).GetElementType() != ElementType.TOCI)
                realLinkTag = realLinkTag.GetParent() as IModelElementContainer;
            if (realLinkTag is ITag && (realLinkTag as ITag).GetElementType() == ElementType.TOCI)
                isLeader = true;

            // A tag shared by several annotations is checked only once per run; later calls return
            // PASSED, and the run result already holds any earlier failure.
            if (_linkTagsTested.ContainsKey(linkTag))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                    "OBNERIALinksTaggedCorrectly",
                    "ValidateLinkTag", "Finish");
                return res;
            }
            // Keeps only children that are annotations with subtype exactly "Link"; other children
            // are skipped.
            foreach (IAnnotation o in linkTag.Cast<IModelElement>()
                .Where(link => link is IAnnotation && (link as IAnnotation).GetSubtype() == "Link")
                .Select(link => link as IAnnotation).ToList())
            {

                // Page content is reloaded only when the page changes, so consecutive annotations
                // on one page reuse the same list.
                if (pageNo != o.GetPageNumber())
                {
                    pageContent = ValidationUtilities.GetElementsOfTypeOnPage(o.GetModel(), types, o.GetPageNumber());
                    pageNo = o.GetPageNumber();
                }
                List<IPageContentElement> list = new List<IPageContentElement>();
                foreach (IPageContentElement p in pageContent)
                {
                    long num = 0L;
                    long num2 = 0L;
                    // The overlap must strictly exceed minimumIntersectionRatio for the element to
                    // count as covered.
                    if (ValidationUtilities.GetBoundingBoxesIntersectionRatio(o.GetBBox(), p.GetBBox(), ref num, ref num2) > this.minimumIntersectionRatio)
                    {
                        if (p is ITextRun)
                        {
                            string text = (p as ITextRun).GetText();
                            if (isLeader)
                            {
                                // In a TOCI link a run is left out if it holds a leader sequence,
                                // is empty or whitespace, or is a single punctuation character:
                                // "....", " " and ")" are skipped, while "Chapter 2" is kept.
                                if (!this.leadersRegEx.IsMatch(text) && !string.IsNullOrWhiteSpace(text)
                                    && (text.Length != 1 || !char.IsPunctuation(text[0]) && text != "."))
                                    list.Add(p);
                            }
                            else
                                list.Add(p);

                        }
                        else
                        {
                            // Quote, Formula, Code and Note elements are never required to be
                            // inside the link; continue moves to the next page element, not just
                            // out of the switch.
                            switch (p.GetElementType())
                            {
                                case ElementType.Quote:
                                case ElementType.Formula:
                                case ElementType.Code:
                                case ElementType.Note:
                                    continue;
                            }
                            list.Add(p);
                        }
                    }
                }

                foreach (IModelElement e in list)
                {
                    IModelElement parent = e;
                    //checking if there is a link tag up the tree
                    do
                    {
                        // Starts at the element's parent and climbs until it meets this Link tag,
                        // null or a TOC; stopping at null or a TOC leaves parent unequal to
                        // linkTag, so the element is reported.
                        parent = parent.GetParent();
                    } while (parent != linkTag && parent != null && parent.GetElementType() != ElementType.TOC);
                    if (parent != linkTag)
                    {
                        ValidationResultObject result = ValidationUtilities.CreateFailedEntry(sID, "Element should be tagged within a Link tag", e);
                        result.AdditionalInfo = linkAnnot;
                        result.FixObjectId = FixObjectIds.ELEMENT_SHOULD_BE_IN_LINK;
                        resList.Add(result);
                        res = ValidationResult.FAILED;
                    }
                }

            }
            // Marked after the scan, so the early return above skips this tag for every later
            // annotation in the run.
            _linkTagsTested[linkTag] = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "ValidateLinkTag", "Finish");
            return res;
        }

        /// <summary>
        /// Fails the annotation directly when its parent is not a Link tag; otherwise the result is
        /// whatever ValidateLinkTag returns for that parent.
        /// </summary>
        protected ValidationResult ValidateLinkAnnotation(IModelElement linkAnnot, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "ValidateLinkAnnotation", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            if (linkAnnot.GetParent().GetElementType() != ElementType.Link)
            {
                ValidationResultObject result = ValidationUtilities.CreateFailedEntry(sID, Resources.LINK_ANNOTATION_NOT_IN_LINK_TAG, linkAnnot);
                result.FixObjectId = FixObjectIds.LINK_ANNOTATION_NOT_IN_LINK_TAG;
                resList.Add(result);
                res = ValidationResult.FAILED;
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "ValidateLinkAnnotation", "Finish");
                return ValidateLinkTag(linkAnnot, ref resList);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "ValidateLinkAnnotation", "Finish");
            return res;
        }

        /// <summary>
        /// Returns SKIPPED when disabled, and NOT_APPLICABLE when the model has no Link annotations
        /// at all, in either table.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "Validate", "Begin");
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // The tested-tag table and the cached page are reset on every run, so results from one
            // model do not carry over to the next.
            _linkTagsTested = new Hashtable();
            pageNo = -1;
            ValidationResult res = ValidationResult.PASSED;

            Hashtable pageHash = new Hashtable();
            Hashtable untaggedHash = new Hashtable();
            // Fills both tables keyed by page number with lists of Link annotations; the second
            // holds the ones reported below as untagged.
            ValidationUtilities.GetAnnotationsAndPagesOfType(model, "Link", pageHash, untaggedHash);

            if (pageHash.Keys.Count == 0 && untaggedHash.Keys.Count == 0)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID,
                    Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE));
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            List<int> keys = new List<int>();
            keys.AddRange(pageHash.Keys.Cast<int>().Select(i => i));
            // Sorting the page numbers gives results in page order and lets ValidateLinkTag reuse
            // its cached page for consecutive annotations.
            keys.Sort();
            foreach (int i in keys)
            {
                foreach (IAnnotation item in (pageHash[i] as List<IAnnotation>))
                {
                    ValidationResult valRes = ValidateLinkAnnotation(item, ref resList);
                    // ValidateLinkAnnotation yields PASSED or FAILED, so one failure leaves res
                    // FAILED even when later annotations pass.
                    if (valRes != ValidationResult.PASSED)
                    {
                        res = valRes;
                    }
                }
            }
            keys.Clear();
            keys.AddRange(untaggedHash.Keys.Cast<int>().Select(i => i));
            keys.Sort();
            foreach (int i in keys)
            {
                foreach (IAnnotation item in (untaggedHash[i] as List<IAnnotation>))
                {
                    // Hidden untagged annotations are let through; only visible ones fail.
                    if (!item.IsHidden())
                    {
                        ValidationResultObject result = ValidationUtilities.CreateFailedEntry(sID,
                          Resources.FAILED_UNTAGGED_VISIBLE_ANNOTATION, item);
                        result.FixObjectId = FixObjectIds.LINK_ANNOTATION_UNTAGGED;
                        resList.Add(result);
                        res = ValidationResult.FAILED;
                    }
                }
            }
            // The single passed entry is added only when no annotation failed.
            if (res == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, Resources.LINK_ANNOT_TEXT_IN_LINK_TAG_PASSED));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                   "OBNERIALinksTaggedCorrectly",
                   "Validate", "Finish");
            return res;
        }
    }
}
