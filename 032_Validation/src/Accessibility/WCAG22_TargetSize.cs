/*
 * Flags annotations for user verification when their box is below the configured minimum height or
 * width, or when their centre lies closer to another annotation on the same page than the minimum
 * width. The public Validate gets annotations through getMethod, keeps the supported subtypes,
 * groups them by page and runs the per-page Validate on each page, merging the page results. The
 * per-page pass sends links to HandleLink and the other listed subtypes to HandleAnnot. These
 * methods share three instance lists: allAnnotations and linkElements, which are rebuilt by the
 * public Validate, and checkedAnnotations, which records flagged or grouped annotations and is
 * cleared when the public Validate finishes.
 */
#region header

using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using System;

using System.Linq;



#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_TargetSize.
    /// </summary>
    internal class WCAG22_TargetSize : AccessibilityValidatorImpl
    {
        #region Member Data
        /// <summary>
        /// These subtype names are compared with IAnnotation.GetSubtype in the filter and in the
        /// per-page switch. Matching is exact and case-sensitive, since plain string equality and a
        /// string switch are used.
        /// </summary>
        public const string Sound = "Sound";
        public const string Movie = "Movie";
        public const string Screen = "Screen";
        public const string FileAttachment = "FileAttachment";
        public const string RichMedia = "RichMedia";
        public const string Text = "Text";
        public const string Link = "Link";
        public const string FreeText = "FreeText";
        public const string Popup = "Popup";//Popup .. Kid of "Text" (Sticky note)
        public const string Widget = "Widget";
        /// <summary>
        /// Only annotations whose subtype is in this array reach the checks. Popup is listed here
        /// but has no case in the per-page switch, so it falls to the default branch there.
        /// </summary>
        private string[] _supportedElements = new[] { Text, Link, FreeText, Popup, FileAttachment, Sound, Movie, Screen, Widget };
        #endregion //Member Data

        #region Constructors and Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WCAG22_TargetSize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "WCAG22_TargetSize","Begin");
            // Starting uninitialized lets the first Initialize call configure the check.
            Initialized = false;
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "WCAG22_TargetSize", "Finish");

        }
        #endregion //Constructors and Destructor

        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Initialize", "Begin");

            // Setup runs once; repeat calls return true without re-adding the WCAG 2.2 profile.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_294";
                // The public Validate calls getMethod with the model, so annotations in general,
                // not only form widgets, are the candidate elements.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Validation.Properties.WCAG22_Resources.TargetSize_Passed;
                NotApplicableMessage = Validation.Properties.WCAG22_Resources.TargetSize_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Validation.Properties.WCAG22_Resources.WCAG_2_5_8_TargetSize,
                    Description = Validation.Properties.WCAG22_Resources.WCAG_2_5_8_TargetSize_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
               
            }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Initialize", "Finish");

            return true;
        }

        /// <summary>
        /// Returns the filter array itself, not a copy, so a caller that changes an entry changes
        /// which subtypes Validate keeps.
        /// </summary>
        public string[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        /// <summary>
        /// A link that is not small in both dimensions goes through the size and spacing check in
        /// HandleAnnot. If it is small in both, every unchecked link with the same target is grouped with it, and
        /// the group is flagged only when none of its members meets the minimum size.
        /// </summary>
        protected ValidationResult HandleLink(IModel model, IAnnotation annot, ValidationResult retVal, ref List<IModelElement> pageAnnots, 
            ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "HandleLink", "Begin");
                // Both minimums come from application settings and are read on every call.
                int minimumHeight = Settings.Default.MinimumAnnotationHeight;
                int minimumWidth = Settings.Default.MinimumAnnotationWidth;
            GetAnnotationBBox(annot, out int height, out int width);
            // A link that is small in only one dimension still goes to HandleAnnot, which flags it
            // because it tests the two sizes with or. With minimums of 20 by 20, a link 30 high
            // and 10 wide is flagged there, while one 10 by 10 takes the grouping path below.
            if (!(height < minimumHeight && width < minimumWidth))
                retVal = HandleAnnot(model, annot, pageAnnots, retVal, ref resList);
            if (height < minimumHeight && width < minimumWidth)
            {
                var linkExAtts = (((IExtensibleModelElement)annot).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes);
                // A missing attribute set or target becomes an empty string, so all links without
                // a target compare equal and form one group.
                string target = ((linkExAtts != null && linkExAtts.GetTarget() != null) ? linkExAtts.GetTarget().ToString() : string.Empty);
                List<IAnnotation> sameLinkerAnnots = new List<IAnnotation>();

                // Links already placed in a group are in checkedAnnotations, so this block only
                // runs for links that have not been grouped yet.
                if (!checkedAnnotations.Contains(annot))
                {
                    // linkElements holds the links of every page, so a group can take in links
                    // from pages other than the one being checked.
                    foreach (IModelElement annotation in linkElements.ToList())
                    {
                        if (!checkedAnnotations.Contains(annotation))
                        {
                            // annot is added on the first unchecked link met, so it is in the
                            // group exactly once. It is always met, because it is itself in
                            // linkElements and not yet checked.
                            if(!sameLinkerAnnots.Contains(annot))
                            sameLinkerAnnots.Add(annot);
                            IAnnotation annotationToCheck = (IAnnotation)annotation;
                            if (annot != annotationToCheck)
                            {
                                var linkLoopExAtts = (((IExtensibleModelElement)annotationToCheck).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes);
                                string targetToCopmare = ((linkLoopExAtts != null && linkLoopExAtts.GetTarget() != null) ? linkLoopExAtts.GetTarget().ToString() : string.Empty);
                                if (targetToCopmare == target)
                                {
                                    sameLinkerAnnots.Add(annotationToCheck);

                                }
                            }
                        }
                    }
                    if (sameLinkerAnnots != null && sameLinkerAnnots.Count > 0)
                    {
                        // The loop stops at the first member that is at least as large as both
                        // minimums. With minimums of 20 by 20, links of 10 by 10 and 25 by 25
                        // sharing a target are not flagged, because the second one qualifies.
                        bool atLeastOneNotCheked = false;
                        foreach (IAnnotation annotationWithSameLinks in sameLinkerAnnots)
                        {
                            GetAnnotationBBox(annotationWithSameLinks, out int heightInner, out int widthInner);
                            if (heightInner >= minimumHeight && widthInner >= minimumWidth)
                            {
                                atLeastOneNotCheked = true;
                                break;
                            }
                        }
                        if (!atLeastOneNotCheked)
                        {
                            // When no member qualifies, every member gets its own
                            // user-verification entry, including members on other pages.
                            foreach (IAnnotation annotationWithSameLinks in sameLinkerAnnots)
                            {
                                var verifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.WCAG22_Resources.TargetSize_UserVerify, ""), annotationWithSameLinks, "24-001");
                                resList.Add(verifyEntry);
                                retVal = ValidationResult.USER_VERIFICATION;
                            }

                        }
                        // The whole group is marked checked whether or not it was flagged, so its
                        // other small links skip grouping when their turn comes.
                        // checkedAnnotations only gates this branch, so a larger group member
                        // still gets its own HandleAnnot check.
                        checkedAnnotations.AddRange(sameLinkerAnnots);
                    }
                }
        }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "HandleLink", "Finish");
            return retVal;

        }
        /// <summary>
        /// Supported annotations of the current run, set by the public Validate.
        /// </summary>
        private List<IModelElement> allAnnotations = new List<IModelElement>();
        /// <summary>
        /// Annotations already flagged or grouped. HandleLink reads it, HandleAnnot and HandleLink
        /// add to it, and the public Validate clears it when it finishes.
        /// </summary>
        private List<IModelElement> checkedAnnotations = new List<IModelElement>();
        /// <summary>
        /// Links among allAnnotations, across all pages; HandleLink searches it for links with the
        /// same target.
        /// </summary>
        private List<IModelElement> linkElements = new List<IModelElement>();
        /// <summary>
        /// Flags annot for user verification when it is below either minimum size, or else when
        /// another annotation on the same page lies within the spacing radius. It returns on the
        /// first finding, so each call adds at most one entry; with no finding it returns retVal
        /// unchanged.
        /// </summary>
        protected ValidationResult HandleAnnot(IModel model, IAnnotation annot, List<IModelElement> pageAnnots,
            ValidationResult retVal, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Begin");
            int minimumHeight = Settings.Default.MinimumAnnotationHeight;
            int minimumWidth = Settings.Default.MinimumAnnotationWidth;
            GetAnnotationBBox(annot, out int height, out int width);
            if (height < minimumHeight || width < minimumWidth)
            {
                checkedAnnotations.Add(annot);
                var verifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.WCAG22_Resources.TargetSize_UserVerify, ""), annot, "24-001");
                resList.Add(verifyEntry);
                retVal = ValidationResult.USER_VERIFICATION;
                return retVal;
            }
  
            // pageAnnots holds every supported annotation of the page, not only those of annot's
            // subtype, so a link can be flagged for sitting near a widget.
            foreach (var objectToCheck in pageAnnots)
            {
                if (annot != objectToCheck)
                {
                    IAnnotation annotationToCheck = (IAnnotation)objectToCheck;
                    // For x, the centre is the box's left edge plus half its width; for y, it is
                    // the box's vertical midpoint. Both are rounded and made non-negative, and
                    // annot's centre is recomputed on every pass of the loop.
                    int annotToMidX = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annot.GetBBox().left + (annot.GetBBox().GetWidth() / 2)));
                    int annotToMidY = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annot.GetBBox().GetMidPointY()));
                    int annotLoopMidX = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annotationToCheck.GetBBox().left + (annotationToCheck.GetBBox().GetWidth() / 2)));
                    int annotLoopMidY = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annotationToCheck.GetBBox().GetMidPointY()));
                   // The centre distance is compared with minimumWidth only. With a minimum of 20,
                   // centres at (100, 200) and (110, 205) are sqrt(100 + 25), about 11.2, apart,
                   // so the pair counts as close if ValidationUtilities.CheckAnnotIndex also
                   // returns true for it.
                   if ( (Math.Sqrt(Math.Pow((annotToMidX - annotLoopMidX), 2) + Math.Pow((annotToMidY - annotLoopMidY), 2)) < minimumWidth)
                        && ValidationUtilities.CheckAnnotIndex(model, annot.GetPageNumber(), annot, annotationToCheck, PDFLibraryDispatcher))
                    {
                        checkedAnnotations.Add(annot);
                        var verifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.WCAG22_Resources.TargetSize_UserVerify, ""), annot, "24-001");
                        resList.Add(verifyEntry);
                        retVal = ValidationResult.USER_VERIFICATION;
                        return retVal;
                    }

                }

            }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Begin");
            return retVal;
        }
        /// <summary>
        /// Checks one page's annotations, dispatching each by subtype, and returns the running
        /// result. It starts from the retVal passed in, so a page with no findings keeps an earlier
        /// USER_VERIFICATION or WARNING.
        /// </summary>
        public ValidationResult Validate(IModel model, List<IModelElement> tags, ValidationResult retVal,
            ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Begin");

            // Iterating a copy of the list keeps the loop independent of any change to tags made
            // through the ref parameter handed to HandleLink.
            foreach (IAnnotation annot in tags.ToList())
            {
                switch (annot.GetSubtype())
                {
                    case Link:
                        ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                        retVal = HandleLink(model, annot, retVal, ref tags, ref resList);
                        break;
                    case Text:
                    case Movie:
                    case Sound:
                    case FileAttachment:
                    case RichMedia:
                    case Screen:
                    case Widget:
                    case FreeText:
                        ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                        retVal = HandleAnnot(model, annot, tags, retVal, ref resList);
                        break;
                    default:
                        ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                        // Any unlisted subtype counts as PASSED without overriding a result already raised.
                        if (retVal != ValidationResult.USER_VERIFICATION && retVal != ValidationResult.WARNING && retVal != ValidationResult.FAILED)
                            retVal = ValidationResult.PASSED; //Kept this as Passed to be in sync with ValidatorPanel, although Skipped would have been ideal. 
                        break;
                }
            }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
            return retVal;
        }

        private static void GetAnnotationBBox(IAnnotation annot, out int height, out int width)
        {
            CyviDor.Acrobat.Sdk.Structs.ASFixedRect box = annot.GetBBox();
            // Rounding happens after subtracting, and the sign is dropped, so a box gives the same
            // height whichever of top and bottom is larger; top 700 and bottom 680 give 20.
            height = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(box.bottom - box.top));

            width = Math.Abs(CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(box.right - box.left));
        }
        /// <summary>
        /// Looks for another link on the list whose rounded centre lies within annot's rounded box,
        /// with x between left and right and y between bottom and top. It returns
        /// ValidationUtilities.CheckAnnotIndex for the first such link, or false when there is
        /// none.
        /// </summary>
        private bool CheckIntersectionAnnotationsBBox(IModel model, IAnnotation annot, List<IModelElement> pageAnnots)
        {
            var ttt = annot.GetBBox();
            var rightBbox = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(ttt.top);
            var leftBbox = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(ttt.bottom);
            var topBbox = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(ttt.left);
            var bottomBbox = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(ttt.right);
            foreach (var objectToCheck in pageAnnots.Cast<IAnnotation>().Where(annotation => annotation.GetSubtype() == Link).Select(annotation => annotation).ToList())
            {
                IAnnotation annotationToCheck = (IAnnotation)objectToCheck;
                if (annot != annotationToCheck)
                {
                    var annotationToCheckBBox = annotationToCheck.GetBBox();
                    int annotToCheckY = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annotationToCheckBBox.GetMidPointY());
                    int annotToCheckX = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFixedRoundToInt32(annotationToCheckBBox.GetMidPointX());
                    if (topBbox <= annotToCheckX && bottomBbox >= annotToCheckX && rightBbox >= annotToCheckY && leftBbox <= annotToCheckY)
                    {
                        return ValidationUtilities.CheckAnnotIndex(model, annot.GetPageNumber(), annot, annotationToCheck, PDFLibraryDispatcher);
                    }
                }
            }

            return false;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Begin");
            ValidationResult retVal = ValidationResult.PASSED;
            // A disabled check returns SKIPPED without adding any entry to resList.
            if (Enabled == false)
            {
                ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var annotations = getMethod(model); 
            // Both not-applicable exits add one entry and return before the shared list is
            // cleared, and nothing has been added to checkedAnnotations on these paths.
            if (annotations == null || annotations.Count == 0)
            {
                var notAppEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notAppEntry);
                ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            allAnnotations = annotations.Cast<IAnnotation>().Where(annot => _supportedElements.Contains(annot.GetSubtype())).Select(annot => annot).ToList<IModelElement>();
            if (allAnnotations.Count == 0)
            {
                var notAppEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notAppEntry);
                ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            linkElements = allAnnotations.Cast<IAnnotation>().Where(annot => annot.GetSubtype() == Link).Select(annot => annot).ToList<IModelElement>();

            // Grouping by page number lets HandleAnnot compare each annotation only with others on
            // the same page.
            Dictionary<int, List<IModelElement>> dictOfPages = new Dictionary<int, List<IModelElement>>();
            foreach (var annot in allAnnotations)
            {
                int pageIndex = (annot as IAnnotation).GetPageNumber();

                if (dictOfPages.ContainsKey(pageIndex))
                {
                    dictOfPages[pageIndex].Add(annot);
                }
                else 
                {
                    dictOfPages[pageIndex] = new List<IModelElement> { annot };
                }
            }
            foreach (var annotationsPerPage in dictOfPages)
            {
                // A FAILED result sticks. Otherwise a later USER_VERIFICATION or WARNING page
                // result replaces the current one, and PASSED never lowers it.
                ValidationResult tempRetVal = Validate(model, annotationsPerPage.Value, retVal, ref resList);
                if (tempRetVal == ValidationResult.FAILED)
                {
                    retVal = ValidationResult.FAILED;
                }
                else if (tempRetVal == ValidationResult.USER_VERIFICATION && retVal != ValidationResult.FAILED)
                {
                    retVal = ValidationResult.USER_VERIFICATION;
                }
                else if (tempRetVal == ValidationResult.WARNING && retVal != ValidationResult.FAILED)
                {
                    retVal = ValidationResult.WARNING;
                }
            }


            // A passed entry is added only when no page raised anything, since each finding has
            // already put its own entries in resList.
            if (retVal == ValidationResult.PASSED)
            {
                var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
            }
            // Clearing here means a later run on the same instance starts with no annotation
            // treated as already grouped.
            checkedAnnotations.Clear();
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TargetSize", "Validate", "Finish");
            return retVal;
        }
        #endregion //Methods
    }
}
