/*
 * Static helpers on InternalModelUtil do four jobs: turn PDF view destinations into Acrobat fit
 * parameters, walk ancestry chains of model elements, compare page rectangles, and map model
 * elements back to PDE content handles. The "Original" lookups read the ModelElementInfo records
 * kept by IInternalModel and follow either the model-parent ID chain or the Acrobat-parent ID
 * chain. GetCurrentTag instead follows the live GetParent links. The rectangle tests come in two
 * sets: ASFixedRect, where y grows upward, and AVRect, where y grows downward. In each set
 * IsOverlapping is built on IsIntersecting and IsContainedWithin. Most methods write Begin and
 * Finish entries to ActionLogger around their work.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CyviDor.Model.Impl.Common
{
    // Summary:
    //     This class groups a collection of internal utilities related to PDF models.
    public partial class InternalModelUtil : ModelUtil
    {
        #region Public Internal Methods
        /// <summary>
        /// Fills the four ref outputs from a destination object, keyed on the fit-type string it
        /// reports. Only the outputs a branch assigns are changed. initialZoom is written only for
        /// "XYZ", so for every other fit type it keeps whatever the caller passed in. The sides of
        /// initialRect that a fit type leaves open are set to 0 or Int32.MaxValue.
        /// </summary>
        public static void ExtractViewDestinationParameters(IDestination destination, ref int pageNum, ref UInt16 initialFitType, ref ASFixedRect initialRect, ref float initialZoom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ExtractViewDestinationParameters", "Begin");
            // The page number is copied before the fit type is inspected, so it is set even when
            // the fit-type string matches none of the branches below.
            pageNum = destination.GetPageNumber();
            string destType = destination.GetFitType();

            // The comparisons use exact, case-sensitive string equality. A fit type such as "xyz",
            // or any name not listed, falls through every branch and leaves initialFitType,
            // initialRect and initialZoom untouched.
            if (destType == "XYZ")
            {
                // For XYZ, a missing zoom becomes Int32.MinValue through GetValueOrDefault and is
                // then cast to float, so the caller receives -2147483648f rather than 0. That is
                // how "no zoom given" can be recognised downstream.
                initialFitType = ASLayer.ASAtomFromString("XYZ");
                // GetValueOrDefault turns a missing top into 0. The (int) value is then converted
                // into fixed-point form, so a top of 700 becomes ASInt32ToFixed(700), not the raw
                // integer 700.
                initialRect.top = ASLayer.ASInt32ToFixed((int)destination.GetTop().GetValueOrDefault());
                initialRect.left = ASLayer.ASInt32ToFixed((int)destination.GetLeft().GetValueOrDefault());
                // The unbounded sides are stored directly as 0 and Int32.MaxValue, without going
                // through ASInt32ToFixed. This mirrors how the other branches mark a side that the
                // destination does not constrain.
                initialRect.bottom = 0;
                initialRect.right = Int32.MaxValue;
                //            0                                top.GetValueOrDefault()          Int32.MaxVal x
                //            +-----------------------------------------------------------------+
                //            |                                                                 |
                //            |    *                                                            |
                //            |        *                                                        |
                //            |            *                                                    |
                //            |                *                                                |
                //            |                    * (left, top)                                |
                //            |                       |                                         |
                //            |_______________________|_________________________________________|
                //          0 | initialRect.bottom    | initialZoom
                //            |
                //            |
                //            |
                //            |
                //            |
                //            |
                //          y |
                initialZoom = (float)destination.GetZoom().GetValueOrDefault(Int32.MinValue);
            }
            else if (destType == "Fit")
            {
                // "Fit" carries no coordinates, so all four sides get the fixed placeholders:
                // bottom and left 0, top and right Int32.MaxValue.
                initialFitType = ASLayer.ASAtomFromString("Fit");
                initialRect.top = Int32.MaxValue;
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ |
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitH")
            {
                // "FitH" supplies only a top coordinate. Left and bottom are pinned to 0 and right
                // to Int32.MaxValue.
                initialFitType = ASLayer.ASAtomFromString("FitH");
                initialRect.top = ASLayer.ASInt32ToFixed((int)destination.GetTop().GetValueOrDefault());
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ | initialRect.top
                //            |                  |
                //            |__________________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitV")
            {
                // "FitV" supplies only a left coordinate. Top and right become Int32.MaxValue and
                // bottom becomes 0.
                initialFitType = ASLayer.ASAtomFromString("FitV");
                initialRect.left = ASLayer.ASInt32ToFixed((int)destination.GetLeft().GetValueOrDefault());
                initialRect.bottom = 0;
                initialRect.right = Int32.MaxValue;
                initialRect.top = Int32.MaxValue;
                //            0             _.initialRect.left
                //            +-------------+
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |_____________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitR")
            {
                // "FitR" is the only branch that reads all four sides from the destination. A
                // missing side becomes 0 through GetValueOrDefault.
                initialFitType = ASLayer.ASAtomFromString("FitR");
                initialRect.left = ASLayer.ASInt32ToFixed((int)destination.GetLeft().GetValueOrDefault());
                initialRect.bottom = ASLayer.ASInt32ToFixed((int)destination.GetBottom().GetValueOrDefault());
                initialRect.right = ASLayer.ASInt32ToFixed((int)destination.GetRight().GetValueOrDefault());
                initialRect.top = ASLayer.ASInt32ToFixed((int)destination.GetTop().GetValueOrDefault());
                //            0
                //            |
                //            |
                //            |
                //            |
                //          y |               top
                //            |              +----------+
                //            |              |          |
                //            |              |          |
                //            |              | rect     |
                //            |              |          |
                //            |       bottom |          |
                //            |              +----------+  x
                //          0 |------------ left          right
                //            initialRect.[x,y]
            }
            else if (destType == "FitB")
            {
                // "FitB" gets the same placeholder rectangle as "Fit". The only difference the
                // caller sees is the atom stored in initialFitType.
                initialFitType = ASLayer.ASAtomFromString("FitB");
                initialRect.top = Int32.MaxValue;
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
            }
            else if (destType == "FitBH")
            {
                // "FitBH" fills the rectangle the same way as "FitH", with top taken from the
                // destination.
                initialFitType = ASLayer.ASAtomFromString("FitBH");
                initialRect.top = ASLayer.ASInt32ToFixed((int)destination.GetTop().GetValueOrDefault());
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ | initialRect.top
                //            |                  |
                //            |__________________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitBV")
            {
                // "FitBV" fills the rectangle the same way as "FitV", with left taken from the
                // destination.
                initialFitType = ASLayer.ASAtomFromString("FitBV");
                initialRect.left = ASLayer.ASInt32ToFixed((int)destination.GetLeft().GetValueOrDefault());

                initialRect.bottom = 0;
                initialRect.top = Int32.MaxValue;
                initialRect.right = Int32.MaxValue;
                //            0             _.initialRect.left
                //            +-------------+
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |_____________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            // This Finish entry is reached even when no fit type matched, so a Begin/Finish pair
            // in the log does not by itself mean the outputs were assigned.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ExtractViewDestinationParameters", "Finish");
        }

        /// <summary>
        /// Parses a delimited text form of a destination into the same outputs as the IDestination
        /// overload. Token 0 is the page number and token 1 is the fit type. The tokens after those
        /// are the fit-type arguments, in the order read by each branch below. A string with too
        /// few tokens causes an IndexOutOfRangeException on the array access, and the Finish log
        /// entry is then never written.
        /// </summary>
        public static void ExtractViewDestinationParameters(string destination, ref int pageNum, ref UInt16 initialFitType, ref ASFixedRect initialRect, ref float initialZoom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ExtractViewDestinationParameters", "Begin");
            // RemoveEmptyEntries collapses runs of ViewDestinationDelimeters. Two delimiters in a
            // row therefore never produce an empty token that would shift the positions read
            // below.
            string[] viewDestinationParameters = destination.Split(ViewDestinationDelimeters, StringSplitOptions.RemoveEmptyEntries);
            // Int32.Parse throws a FormatException when token 0 is not an integer. No output has
            // been assigned before this point.
            pageNum = Int32.Parse(viewDestinationParameters[0]);
            String destType = viewDestinationParameters[1];

            // The argument layout differs by fit type. XYZ reads left, top, zoom from tokens 2 to
            // 4. FitH and FitBH read top from token 2. FitV and FitBV read left from token 2. FitR
            // reads left, bottom, right, top from tokens 2 to 5. Fit and FitB read nothing beyond
            // token 1.
            if (destType == "XYZ")
            {
                // For tokens ["3","XYZ","72","700","1.5"], the results are pageNum 3, left
                // ASCStringToFixed("72"), top ASCStringToFixed("700"), and zoom 98304 / 65536f =
                // 1.5f. Unlike the IDestination overload, the coordinates here are parsed straight
                // into fixed form with no integer step.
                initialFitType = ASLayer.ASAtomFromString("XYZ");
                initialRect.left = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);
                initialRect.top = ASLayer.ASCStringToFixed(viewDestinationParameters[3]);
                // The zoom goes through the fixed-point string conversion and is then scaled back
                // from 16.16 fixed point into the float argument.
                initialZoom = ASLayer.ASCStringToFixed(viewDestinationParameters[4]) / 65536f;
                // The remaining sides receive the same 0 and Int32.MaxValue placeholders used by
                // the IDestination overload, so both overloads produce matching rectangles for
                // XYZ.
                initialRect.bottom = 0;
                initialRect.right = Int32.MaxValue;
                //            0                                initialRect.top    initialength Int32.MaxVal x
                //            +-----------------------------------------------------------------+
                //            |                                                                 |
                //            |    *                                 initialRect.left           |
                //            |        *                              |                        |
                //            |            *                          |                        |
                //            |                *                      |                        |
                //            |                    *                  |                        |
                //            |                       |               |                        |
                //            |_______________________|_______________*_ zoom                   |
                //          0 | initialRect.bottom    |
                //            |
                //            |
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "Fit")
            {
                // "Fit" reads no argument tokens, so a string holding only a page number and "Fit"
                // is enough.
                initialFitType = ASLayer.ASAtomFromString("Fit");
                initialRect.top = Int32.MaxValue;
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ |
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitH")
            {
                // "FitH" reads exactly one argument, token 2, as the top. Any further tokens are
                // ignored.
                initialFitType = ASLayer.ASAtomFromString("FitH");
                initialRect.top = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ | initialRect.top
                //            |                  |
                //            |__________________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitV")
            {
                // "FitV" reads token 2 as the left. Top and right get Int32.MaxValue and bottom
                // gets 0.
                initialFitType = ASLayer.ASAtomFromString("FitV");
                initialRect.left = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);
                initialRect.bottom = 0;
                initialRect.right = Int32.MaxValue;
                initialRect.top = Int32.MaxValue;
                //            0             _.initialRect.left
                //            +-------------+
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |_____________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitR")
            {
                // The FitR token order is left, bottom, right, top. This differs from XYZ, which
                // puts left before top. A string needs at least six tokens for this branch.
                initialFitType = ASLayer.ASAtomFromString("FitR");
                initialRect.left = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);
                initialRect.bottom = ASLayer.ASCStringToFixed(viewDestinationParameters[3]);
                initialRect.right = ASLayer.ASCStringToFixed(viewDestinationParameters[4]);
                initialRect.top = ASLayer.ASCStringToFixed(viewDestinationParameters[5]);
                //            0
                //            |
                //            |
                //            |
                //            |
                //          y |               top
                //            |              +----------+
                //            |              |          |
                //            |              |          |
                //            |              | rect     |
                //            |              |          |
                //            |       bottom |          |
                //            |              +----------+  x
                //          0 |------------ left          right
                //            initialRect.[x,y]
            }
            else if (destType == "FitB")
            {
                // "FitB" needs no argument tokens and yields the same rectangle as "Fit".
                initialFitType = ASLayer.ASAtomFromString("FitB");
                initialRect.top = Int32.MaxValue;
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
            }
            else if (destType == "FitBH")
            {
                // "FitBH" reads token 2 as the top, exactly like "FitH".
                initialFitType = ASLayer.ASAtomFromString("FitBH");
                initialRect.top = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);
                initialRect.bottom = 0;
                initialRect.left = 0;
                initialRect.right = Int32.MaxValue;
                //            0                 Int32.MaxVal x
                //            +------------------+
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |                  |
                //            |_________________ | initialRect.top
                //            |                  |
                //            |__________________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            else if (destType == "FitBV")
            {
                // "FitBV" reads token 2 as the left, exactly like "FitV".
                initialFitType = ASLayer.ASAtomFromString("FitBV");
                initialRect.left = ASLayer.ASCStringToFixed(viewDestinationParameters[2]);

                initialRect.bottom = 0;
                initialRect.top = Int32.MaxValue;
                initialRect.right = Int32.MaxValue;
                //            0             _.initialRect.left
                //            +-------------+
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |             |
                //            |_____________|
                //          0 | initialRect.bottom
                //            |
                //            |
                //            |
                //            |
                //          y |
            }
            // As in the other overload, an unrecognised fit type still reaches this Finish entry
            // with only pageNum assigned.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ExtractViewDestinationParameters", "Finish");
        }

        /// <summary>
        /// Finds the nearest tag above a page element by following the model-parent IDs stored in
        /// ModelElementInfo, not the live parent links. The element itself is never tested, because
        /// the loop moves to the parent before checking. The method returns null once an element
        /// with model-parent ID -1 is reached without finding an ITag.
        /// </summary>
        public static ITag GetOriginalTag(IPageElement pageElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalTag", "Begin");
            IInternalModel model = (IInternalModel)pageElement.GetModel();
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(pageElement.GetID());
            // -1 marks the top of the model-parent chain. The loop stops there, and the element
            // carrying -1 is not examined again after the final move.
            while (modelElementInfo.GetModelParentID() != -1)
            {
                // The parent info is fetched first and then tested with "as ITag". A parent that
                // is not a tag yields null, and the walk continues upward.
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetModelParentID());
                ITag tag = modelElementInfo.modelElement as ITag;
                if (tag != null)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalTag", "Finish");
                    return tag;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalTag", "Finish");
            return null;
        }

        /// <summary>
        /// Finds the nearest tag by walking the live GetParent links. This can differ from
        /// GetOriginalTag, which reads the stored model-parent IDs. Beads get null at once, without
        /// any walk.
        /// </summary>
        public static ITag GetCurrentTag(IPageElement pageElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentTag", "Begin");
            if (pageElement.GetElementType() == ElementType.Bead)
            {
                return null;
            }
            else
            {
                IEnumerableModelElement parentModelElement = pageElement.GetParent();
                // The climb stops at the first ancestor that is null, a Page, or an ITag. Only the
                // ITag case produces a result, so reaching the page or running out of parents both
                // yield null.
                while ((parentModelElement != null) &&
                        !(parentModelElement.GetElementType() == ElementType.Page) &&
                        !(parentModelElement is ITag))
                {
                    parentModelElement = parentModelElement.GetParent();
                }

                // An ancestor that is both of Page type and an ITag would stop the loop and still
                // be returned here, because this test looks only at ITag.
                if (parentModelElement is ITag)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentTag", "Finish");
                    return (ITag)parentModelElement;
                }
                else
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentTag", "Finish");
                    return null;
                }
            }
        }

        /// <summary>
        /// Searches the element and its model-parent chain for the first Artifact, casting its
        /// modelElement to IArtifact. Unlike GetOriginalTag, the starting element is checked first,
        /// so an artifact passed in is returned as-is.
        /// </summary>
        public static IArtifact GetOriginalArtifact(IPageContentElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalArtifact", "Begin");
            IInternalModel model = (IInternalModel)element.GetModel();
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(element.GetID());
            // The do/while tests each element before moving up and stops once the next element is
            // of Doc type. The Doc element itself is therefore never tested, and null is returned.
            do
            {
                if (modelElementInfo.GetElementType() == ElementType.Artifact)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalArtifact", "Finish");
                    return (IArtifact)modelElementInfo.modelElement;
                }
                // This steps along the model-parent chain. The artifact-ancestor method below
                // steps along the Acrobat-parent chain instead, so the two can reach different
                // artifacts.
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetModelParentID());
            }
            while (modelElementInfo.GetElementType() != ElementType.Doc);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalArtifact", "Finish");
            return null;
        }

        /// <summary>
        /// Returns the first Artifact-typed element above the given one on the Acrobat-parent
        /// chain, stopping at the Page. The starting element is skipped because the first move to
        /// its Acrobat parent happens before the loop.
        /// </summary>
        public static IArtifact GetOriginalActualArtifactAncestor(IPageContentElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalActualArtifactAncestor", "Begin");
            IInternalModel model = (IInternalModel)element.GetModel();
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(element.GetID());
            // This first hop is why an artifact passed in is never returned here. Compare
            // GetOriginalArtifact, which does return it.
            modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetAcrobatParentID());
            // Reaching an element of Page type ends the search with null. The page itself is never
            // treated as an artifact candidate.
            while (modelElementInfo.GetElementType() != ElementType.Page)
            {
                if (modelElementInfo.GetElementType() == ElementType.Artifact)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalActualArtifactAncestor", "Finish");
                    return (IArtifact)modelElementInfo.modelElement;
                }
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetAcrobatParentID());
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalActualArtifactAncestor", "Finish");
            return null;
        }

        /// <summary>
        /// Tests containment in Acrobat page space, where top is numerically greater than bottom.
        /// Equal edges count as contained, so a rectangle is always contained within itself.
        /// </summary>
        public static bool IsContainedWithin(ASFixedRect outer, ASFixedRect inner)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsContainedWithin", "Begin");
            // For outer (0,0)-(10,10) and inner left 2, bottom 2, right 10, top 10: 2>=0, 10<=10,
            // 10<=10 and 2>=0 all hold, so the result is true.
            bool ret = inner.left >= outer.left && inner.top <= outer.top &&
                    inner.right <= outer.right && inner.bottom >= outer.bottom;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsContainedWithin", "Finish");
            return ret;
        }

        public static bool IsIntersecting(ASFixedRect asRectA, ASFixedRect asRectB)
        {
            // Every comparison is strict, so rectangles that only share an edge are not
            // intersecting. For A with left 0, right 10 and B with left 10, right 20, the test 10
            // > 10 fails.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsIntersecting", "Begin");
            // Note that this condition also confirms rectangles with zero-area (e.g. after scaling in the UI)
            // are correctly determined to be intersecting so long as the segments overlap with each other.
            bool ret = asRectA.left < asRectB.right && asRectA.right > asRectB.left &&
                    // in Acrobat space, horizontal segments grow from the top down.
                    asRectA.top > asRectB.bottom && asRectA.bottom < asRectB.top;

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsIntersecting", "Finish");
            return ret;

        }

        /// <summary>
        /// Decides whether asRect counts as overlapping the selection. If the two do not intersect,
        /// or if the selection lies entirely inside asRect, the answer is false. If asRect lies
        /// entirely inside the selection, the answer is true. Otherwise the share of asRect's own
        /// area covered by the intersection must reach IntersectionAreaRatio.
        /// </summary>
        public static bool IsOverlapping(ASFixedRect asRect, ASFixedRect selectionASRect)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Begin");
            // IsContainedWithin takes (outer, inner). This call therefore asks whether the
            // selection sits inside asRect, and a selection drawn wholly inside a larger rectangle
            // does not select it.
            if (IsIntersecting(asRect, selectionASRect) && !IsContainedWithin(asRect, selectionASRect))
            {
                // Here the arguments are swapped, asking whether asRect lies wholly inside the
                // selection. Full coverage skips the ratio computation.
                if (IsContainedWithin(selectionASRect, asRect))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                    return true;
                }
                else
                {
                    // The width is held as a long, so the area product below is computed in 64
                    // bits. A zero width is replaced by 1 so that a degenerate rectangle still has
                    // a nonzero area to divide by.
                    long width = asRect.right - asRect.left;
                    if (width == 0)
                    {
                        width = 1;
                    }

                    // The height is top minus bottom because y grows upward in this space. A zero
                    // height is bumped to 1 for the same reason as the width.
                    long height = asRect.top - asRect.bottom;
                    if (height == 0)
                    {
                        height = 1;
                    }

                    // Worked case: asRect (0,0)-(10,10) has area 100. With a selection from left 5
                    // to right 20 and bottom 0 to top 10, the intersection is 5 by 10, giving 50,
                    // so the ratio is 0.5.
                    long area = width * height;

                    // Calculate the intersection area
                    long intersectionWidth = Math.Min(asRect.right, selectionASRect.right) -
                                                                Math.Max(asRect.left, selectionASRect.left);
                    // A zero intersection width is raised to 1, which matches the treatment of
                    // zero widths above. An intersecting zero-width rectangle then still yields a
                    // positive ratio instead of 0.
                    if (intersectionWidth == 0)
                    {
                        intersectionWidth = 1;
                    }

                    long intersectionHeight = Math.Min(asRect.top, selectionASRect.top) -
                                                                Math.Max(asRect.bottom, selectionASRect.bottom);
                    if (intersectionHeight == 0)
                    {
                        intersectionHeight = 1;
                    }

                    // The intersection product uses long operands and is converted to double only
                    // after multiplying.
                    double intersectionArea = (double)(intersectionWidth * intersectionHeight);

                    // The ratio is measured against asRect's area, not the selection's. A large
                    // selection that barely clips a small rectangle can therefore still pass.
                    double result = intersectionArea / (double)area;
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                    return result >= IntersectionAreaRatio;
                }
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                return false;
            }

        }

        /// <summary>
        /// Screen-space version of the containment test. Here y grows downward, so top is
        /// numerically smaller than bottom and the top/bottom comparisons are reversed from the
        /// ASFixedRect version. Equal edges still count as contained.
        /// </summary>
        public static bool IsContainedWithin(AVRect outer, AVRect inner)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsContainedWithin", "Begin");
            bool ret = inner.left >= outer.left && inner.top >= outer.top &&
                    inner.right <= outer.right && inner.bottom <= outer.bottom;

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsContainedWithin", "Finish");
            return ret;
        }

        /// <summary>
        /// Screen-space intersection test with strict comparisons. A's top must lie above B's
        /// bottom and A's bottom below B's top, with "above" meaning a smaller y.
        /// </summary>
        public static bool IsIntersecting(AVRect avRectA, AVRect avRectB)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsIntersecting", "Begin");
            // Note that this condition also confirms rectangles with zero-area (e.g. after scaling in the UI)
            // are correctly determined to be intersecting so long as the segments overlap with each other.
            bool ret = avRectA.left < avRectB.right && avRectA.right > avRectB.left &&
                    avRectA.top < avRectB.bottom && avRectA.bottom > avRectB.top;

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsIntersecting", "Finish");
            return ret;
        }

        /// <summary>
        /// Same decision as the ASFixedRect IsOverlapping, applied to AVRect. The contained and
        /// containing checks come first, and the area ratio against IntersectionAreaRatio is used
        /// only for partial overlaps.
        /// </summary>
        public static bool IsOverlapping(AVRect avRect, AVRect selectionAVRect)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Begin");
            // The selection lying inside avRect gives false, for the same argument-order reason as
            // in the ASFixedRect version.
            if (IsIntersecting(avRect, selectionAVRect) && !IsContainedWithin(avRect, selectionAVRect))
            {
                if (IsContainedWithin(selectionAVRect, avRect))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                    return true;
                }
                else
                {
                    // These values are ints, not longs, so the products below are computed in
                    // 32-bit arithmetic. Zero sizes are again bumped to 1.
                    int width = avRect.right - avRect.left;
                    if (width == 0)
                    {
                        width = 1;
                    }

                    // The height is bottom minus top because y grows downward in this space.
                    int height = avRect.bottom - avRect.top;
                    if (height == 0)
                    {
                        height = 1;
                    }

                    // Worked case: avRect left 0, right 10, top 0, bottom 20 has area 200. A
                    // selection with the same left and right and top 15, bottom 40 intersects over
                    // a height of min(20,40) - max(0,15) = 5, giving 50, so the ratio is 0.25.
                    int area = width * height;

                    // Calculate the intersection area
                    int intersectionWidth = Math.Min(avRect.right, selectionAVRect.right) -
                                                                Math.Max(avRect.left, selectionAVRect.left);
                    if (intersectionWidth == 0)
                    {
                        intersectionWidth = 1;
                    }

                    // The intersection's vertical extent takes the smaller bottom and the larger
                    // top, which is the reverse of the ASFixedRect formula, reflecting the
                    // downward y axis.
                    int intersectionHeight = Math.Min(avRect.bottom, selectionAVRect.bottom) -
                                                                Math.Max(avRect.top, selectionAVRect.top);
                    if (intersectionHeight == 0)
                    {
                        intersectionHeight = 1;
                    }

                    // The product is formed in int and only then widened to double.
                    double intersectionArea = (double)(intersectionWidth * intersectionHeight);

                    double result = intersectionArea / (double)area;
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                    return result >= IntersectionAreaRatio;
                }
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "IsOverlapping", "Finish");
                return false;
            }

        }

        /// <summary>
        /// Resolves the PDE element handle for modelElement, and recursively for every Acrobat
        /// ancestor below the page. Each handle is stored in elementIDToPdeElement under the
        /// element's ID. The method is memoised: an ID already present ends the recursion, so
        /// repeated calls for siblings reuse the ancestors resolved earlier. Form contents fetched
        /// along the way are kept in acquiredParentFormXObjPdeContents, keyed by the form's model
        /// element.
        /// </summary>
        public static void BuildOriginalPdeElementAncestryChainMap(IntPtr pagePdeContent,
                                                                  IPageContentElement modelElement,
                                                                  IDictionary elementIDToPdeElement,
                                                                  IDictionary acquiredParentFormXObjPdeContents)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildOriginalPdeElementAncestryChainMap", "Begin");
            // The check happens before any lookup. It protects both repeated top-level calls and
            // the recursive climb once it meets an ancestor resolved earlier.
            if (elementIDToPdeElement.Contains(modelElement.GetID()))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildOriginalPdeElementAncestryChainMap", "Finish");
                return;// Ancestor already acquired
            }

            // The handle starts as NULL. When the parent's type matches none of the branches
            // below, such as an artifact that is not an actual artifact, NULL is what ends up
            // stored for this ID.
            IntPtr modelElementPdeElement = NULL;
            IInternalModel model = (IInternalModel)modelElement.GetModel();
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(modelElement.GetID());
            // The Acrobat parent decides where the element lives in the PDE tree. Its index within
            // that parent, from ModelElementInfo, is the position used for every lookup below.
            IModelElement modelElementAcrobatParent = model.GetModelElementById(modelElementInfo.GetAcrobatParentID());
            
            // The page can only be the parent of marked containers, artifacts and tags
            if (modelElementAcrobatParent.GetElementType() == ElementType.Page)
            {
                // Direct children of the page are read straight from the page's content at their
                // index, which ends the recursion.
                modelElementPdeElement = PDELayer.PDEContentGetElem(pagePdeContent, modelElementInfo.GetIndexWithinAcrobatParent());
            }
            else
            {
                // The recursive call runs first so that the parent's handle is guaranteed to be in
                // the map before it is read back on the next line.
                BuildOriginalPdeElementAncestryChainMap(pagePdeContent, (IPageContentElement)modelElementAcrobatParent,
                                                        elementIDToPdeElement, acquiredParentFormXObjPdeContents);

                // The map is a non-generic IDictionary, so the stored value is unboxed to IntPtr
                // here.
                IntPtr parentPdeElement = (IntPtr)elementIDToPdeElement[modelElementAcrobatParent.GetID()];
                // Marked containers and actual artifacts both hold their children in container
                // content, so both are resolved through PDEContainerGetContent and an index.
                if (modelElementAcrobatParent.GetElementType() == ElementType.MarkedContainer ||
                        (modelElementAcrobatParent.GetElementType() == ElementType.Artifact &&
                                ((IArtifact)modelElementAcrobatParent).IsActualArtifact()))
                {
                    IntPtr parentContainerPdeContent = PDELayer.PDEContainerGetContent(parentPdeElement);
                    modelElementPdeElement = PDELayer.PDEContentGetElem(parentContainerPdeContent,
                                                                                modelElementInfo.GetIndexWithinAcrobatParent());
                }
                else if (modelElementAcrobatParent.GetElementType() == ElementType.InternalText)
                {
                    // The text item lookup can throw. The exception is logged and IntPtr.Zero is
                    // stored, so callers find a zero handle for this ID rather than a missing key.
                    try
                    {
                        modelElementPdeElement = PDELayer.PDETextGetItem(parentPdeElement,
                                                                                (UInt32)modelElementInfo.GetIndexWithinAcrobatParent());
                    }
                    catch (Exception e)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildOriginalPdeElementAncestryChainMap", "Failed to get PDE text item at index. " + e.Message);
                        modelElementPdeElement = IntPtr.Zero;
                    }
                }
                else if (modelElementAcrobatParent.GetElementType() == ElementType.FormXObject)
                {
                    // The form's content is fetched at most once per form model element and cached
                    // in acquiredParentFormXObjPdeContents. This method never releases those
                    // contents; the AcquiredPdeFormContent records keep the form, its PDE element
                    // and the content together for whoever holds the dictionary.
                    IntPtr parentFormXObjPdeContent;
                    if (acquiredParentFormXObjPdeContents.Contains(modelElementAcrobatParent))
                    {
                        parentFormXObjPdeContent = ((AcquiredPdeFormContent)acquiredParentFormXObjPdeContents[modelElementAcrobatParent]).formPdeContent;
                    }
                    else
                    {
                        parentFormXObjPdeContent = PDELayer.PDEFormGetContent(parentPdeElement);
                        acquiredParentFormXObjPdeContents[modelElementAcrobatParent] = new AcquiredPdeFormContent((IFormXObject)modelElementAcrobatParent,
                                                                                                                  parentPdeElement,
                                                                                                                  parentFormXObjPdeContent);
                    }

                    // The child is then read by index from the form's content, in the same way as
                    // for containers.
                    modelElementPdeElement = PDELayer.PDEContentGetElem(parentFormXObjPdeContent,
                                                                                modelElementInfo.GetIndexWithinAcrobatParent());
                }
            }

            // The value is stored under GetElementID from the info record, while the early-return
            // check above uses modelElement.GetID().
            elementIDToPdeElement[modelElementInfo.GetElementID()] = modelElementPdeElement;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BuildOriginalPdeElementAncestryChainMap", "Finish");
        }

        /// <summary>
        /// True exactly when GetCosObjIdIfFormXObjectHasContent yields an ID other than -1.
        /// </summary>
        public static bool IsFormXObjectHasContent(IntPtr pdeForm)
        {
            return GetCosObjIdIfFormXObjectHasContent(pdeForm) != -1;
        }

        /// <summary>
        /// Returns the Cos object ID of a form XObject that has at least one leaf element, as
        /// judged by HasLeafElement. Otherwise it returns -1. A form whose "Ref" entry is a
        /// dictionary yields -1 without its content being examined.
        /// </summary>
        public static int GetCosObjIdIfFormXObjectHasContent(IntPtr pdeForm)
        {
            // A null Cos object is created first because PDEFormGetCosObj writes the form's Cos
            // object through the ref parameter.
            OPAQUE_64_BITS formXObject = CosLayer.CosNewNull();
            PDELayer.PDEFormGetCosObj(pdeForm, ref formXObject);
            OPAQUE_64_BITS cosObj = CosLayer.CosDictGet(formXObject, ASLayer.ASAtomFromString("Ref"));
            // Only when "Ref" is not a dictionary does the method go on to fetch and scan the form
            // content.
            if (CosLayer.CosObjGetType(cosObj) != CosLayer.DICT)
            {
                IntPtr pdeContent = PDELayer.PDEFormGetContent(pdeForm);
                if (pdeContent != IntPtr.Zero)
                {
                    // The content obtained from PDEFormGetContent is released right after the
                    // scan, whichever way the scan turns out. A null content skips both the scan
                    // and the release and falls through to -1.
                    int cosObjId = HasLeafElement(pdeContent) ? (int)CosLayer.CosObjGetID(formXObject) : -1;
                    PDELayer.PDERelease(pdeContent);
                    return cosObjId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Depth-first scan that reports whether a PDE content holds anything that counts as a
        /// leaf. It descends into marked containers and form XObjects. Text counts only when it has
        /// at least one run, elements of type None are skipped, and every other type counts
        /// immediately. An empty content returns false.
        /// </summary>
        public static bool HasLeafElement(IntPtr pdeContent)
        {
            // The element count is read once, so the loop runs over indices 0 to numElems - 1 of
            // this content only.
            int numElems = PDELayer.PDEContentGetNumElems(pdeContent);
            for (int elemIndex = 0; elemIndex < numElems; elemIndex++)
            {
                IntPtr pdeContentElem = PDELayer.PDEContentGetElem(pdeContent, elemIndex);
                ElementType elemType = GetPDEContentElementType(pdeContentElem);
                switch (elemType)
                {
                    // A marked container counts only if something inside it does. An empty
                    // container lets the loop continue with the next sibling.
                    case ElementType.MarkedContainer:
                    {
                        IntPtr containerPdeContent = PDELayer.PDEContainerGetContent(pdeContentElem);
                        if (HasLeafElement(containerPdeContent))
                        {
                            return true;
                        }
                        break;
                    }
                    // Form content is acquired here, so it is released on both the found and
                    // not-found paths before leaving this case.
                    case ElementType.FormXObject:
                    {
                        IntPtr formXObjPdeContent = PDELayer.PDEFormGetContent(pdeContentElem);
                        if (formXObjPdeContent != IntPtr.Zero)
                        {
                            if (HasLeafElement(formXObjPdeContent))
                            {
                                PDELayer.PDERelease(formXObjPdeContent);
                                return true;
                            }
                            PDELayer.PDERelease(formXObjPdeContent);
                        }
                        break;
                    }
                    // A text element with zero runs is treated as empty and does not end the scan.
                    case ElementType.InternalText:
                    {
                        if (PDELayer.PDETextGetNumRuns(pdeContentElem) > 0)
                        {
                            return true;
                        }
                        break;
                    }
                    // Elements classified as None are ignored, so a content consisting only of
                    // them returns false.
                    case ElementType.None:
                    {
                        break;
                    }
                    // Any element type not handled above is treated as a leaf and ends the scan
                    // with true.
                    default:
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the element itself if it is a marked container, an artifact, or a form XObject
        /// whose HasContent is true. Otherwise it returns the nearest Acrobat ancestor of one of
        /// those three types, or null when the page is reached first. The HasContent condition
        /// applies only to the starting element; a form XObject ancestor qualifies without that
        /// check.
        /// </summary>
        public static IModelElement GetOriginalNearestMarkedContainerOrArtifactOrFormXObject(IPageContentElement modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Begin");
            if (modelElement.GetElementType() == ElementType.MarkedContainer ||
                    modelElement.GetElementType() == ElementType.Artifact ||
                            (modelElement.GetElementType() == ElementType.FormXObject
                                    && ((IFormXObject)modelElement).HasContent()))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
                return modelElement;
            }

            IInternalModel model = (IInternalModel)modelElement.GetModel();
            // The walk starts at the Acrobat parent, because the element itself was already tested
            // above.
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(model.GetModelElementInfo(modelElement.GetID()).GetAcrobatParentID());
            while (modelElementInfo.GetElementType() != ElementType.Page)
            {
                // This test has no HasContent check, so an ancestor form without content stops the
                // walk and is returned.
                if (modelElementInfo.GetElementType() == ElementType.MarkedContainer ||
                        modelElementInfo.GetElementType() == ElementType.Artifact ||
                                modelElementInfo.GetElementType() == ElementType.FormXObject)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
                    return modelElementInfo.modelElement;
                }
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetAcrobatParentID());
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
            return null;
        }

        /// <summary>
        /// Finds the nearest form XObject on the Acrobat-parent chain, stopping at the page. When
        /// checkCurrentElement is true, the element itself is returned first if it is a form
        /// XObject with content. Ancestors qualify by type alone.
        /// </summary>
        public static IFormXObject GetOriginalNearestFormXObject(IPageContentElement modelElement, bool checkCurrentElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestFormXObject", "Begin");
            // With checkCurrentElement false, a form XObject passed in is skipped even when it has
            // content, and only its ancestors are searched.
            if (checkCurrentElement)
            {
                if (modelElement.GetElementType() == ElementType.FormXObject && ((IFormXObject)modelElement).HasContent())
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
                    return (IFormXObject)modelElement;
                }
            }

            IInternalModel model = (IInternalModel)modelElement.GetModel();
            // The walk always begins one level up, whether or not the current element was checked.
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(model.GetModelElementInfo(modelElement.GetID()).GetAcrobatParentID());
            while (modelElementInfo.GetElementType() != ElementType.Page)
            {
                // The first form XObject found is returned. Forms further out on the chain are
                // never visited.
                if (modelElementInfo.GetElementType() == ElementType.FormXObject)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestFormXObject", "Finish");
                    return (IFormXObject)modelElementInfo.modelElement;
                }
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetAcrobatParentID());
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestFormXObject", "Finish");
            return null;
        }

        /// <summary>
        /// Walks the whole Acrobat-parent chain up to the page. It returns the outermost form
        /// XObject and reports the innermost one through nearestFormXObject. For an element inside
        /// form A, which sits inside form B, nearest is A and the return value is B. With no form
        /// on the chain, both are null.
        /// </summary>
        public static IFormXObject GetOriginalOutermostFormXObject(IPageContentElement modelElement, out IFormXObject nearestFormXObject)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Begin");
            nearestFormXObject = null;
            IFormXObject outermostFormXObject = null;
            // Note that because of re-validation from the UI of any update itself, we are guaranteed to have floating FormXObjects
            // only within "Actual" Artifact FormXObjects, which are always followed by either Artifact, Form or MC;
            // meaning that we will have a MC, an Artifact or a Form as the parent (residing in the MCOC) content of any floating Form on the consumer.
            // So we don't bother with that use case, since it is practically non-existent.
            if (modelElement.GetElementType() == ElementType.FormXObject && ((IFormXObject)modelElement).HasContent())
            {
                // The starting element seeds both results when it is a form XObject with content,
                // but the method does not return early. The walk below can still replace the
                // outermost result.
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
                nearestFormXObject = (IFormXObject)modelElement;
                outermostFormXObject = nearestFormXObject;
            }

            IInternalModel model = (IInternalModel)modelElement.GetModel();
            // The climb starts from the Acrobat parent, so the starting element is never
            // considered twice.
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(model.GetModelElementInfo(modelElement.GetID()).GetAcrobatParentID());
            while (modelElementInfo.GetElementType() != ElementType.Page)
            {
                if(modelElementInfo.GetElementType() == ElementType.FormXObject)
                {
                    // Only the first form met on the way up is kept as the nearest. Later forms
                    // leave it unchanged.
                    if (nearestFormXObject == null)
                    {
                        nearestFormXObject = (IFormXObject)modelElementInfo.modelElement;
                    }
                    // Every form met overwrites this value, so after the walk it holds the form
                    // closest to the page.
                    outermostFormXObject = (IFormXObject)modelElementInfo.modelElement;
                }
                modelElementInfo = model.GetModelElementInfo(modelElementInfo.GetAcrobatParentID());
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetOriginalOutermostFormXObject", "Finish");
            // If the chain contains no form and the starting element did not qualify, both this
            // return value and nearestFormXObject are null.
            return outermostFormXObject;
        }

        #endregion
    }
}
