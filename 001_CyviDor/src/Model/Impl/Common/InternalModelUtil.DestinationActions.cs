/*
 * Builds and edits the PDF objects behind bookmarks, link actions and structure attributes through
 * the Acrobat SDK layers (Cos, PD, PDS, AS), and gathers annotations and bookmarks from the model
 * tree. Text crosses into the SDK through GetPDTextBuffer, whose returned buffer each caller frees
 * with ASfree after handing it to a PD or Cos call. Destinations come in as named destinations,
 * destination objects or strings, and CreateViewDestinationAction turns them into GoTo actions
 * that SetBookmarkViewDestination attaches to a bookmark. SetGoToEAction and SetGoToRAction change
 * an existing action's subtype and move its F and T entries over from an older action.
 */
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;


namespace CyviDor.Model.Impl.Common
{
    public partial class InternalModelUtil : ModelUtil
    {
        public static OPAQUE_64_BITS CreatePdsAttributeObjectDictionary(IntPtr pdDoc, OPAQUE_64_BITS pdsElement, UInt16 owner)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreatePdsAttributeObjectDictionary", "Begin");
            // Starts as a null Cos object so the ref argument below has a defined value before
            // PDSAttrObjCreate fills it in.
            OPAQUE_64_BITS pdsAttrObj = CosLayer.CosNewNull();
            PDSLayer.PDSAttrObjCreate(pdDoc, owner, 1, ref pdsAttrObj);
            // The attribute object is attached to the element before its Cos dictionary is
            // returned, so entries the caller puts into that dictionary belong to an attribute
            // already on the element.
            PDSLayer.PDSElementAddAttrObj(pdsElement, pdsAttrObj);
            OPAQUE_64_BITS cosObj = PDSLayer.PDSAttrObjGetCosObj(pdsAttrObj);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreatePdsAttributeObjectDictionary", "Finish");
            return cosObj;
        }

        public static void ClearPdsElementExtendedAttributes(ElementType originalTagType, OPAQUE_64_BITS pdsElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ClearPdsElementExtendedAttributes", "Begin");

            // Both attribute objects and class entries are removed, leaving the element with no
            // extended attributes of either kind.
            PDSLayer.PDSElementRemoveAllAttrObjs(pdsElement);
            PDSLayer.PDSElementRemoveAllClasses(pdsElement);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "ClearPdsElementExtendedAttributes", "Finish");
        }

        public static IArtifact GetCurrentArtifact(IPageContentElement pageElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentArtifact", "Begin");

            // The search starts at the parent, so an element that is itself an Artifact is not
            // returned; the first Artifact ancestor found wins, and null means the chain ended
            // without one.
            for (IEnumerableModelElement parent = pageElement.GetParent(); parent != null; parent = parent.GetParent())
            {
                if (parent.GetElementType() == ElementType.Artifact)
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentArtifact", "Finish");
                    return (IArtifact)parent;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetCurrentArtifact", "Finish");
            return null;
        }

        public static IntPtr GetPDTextBuffer(String text, ref int textLen)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetPDTextBuffer", "Begin");
            // One extra slot is left as a zero char, so the copied text ends with a terminator;
            // for "Ab" the array holds 3 chars.
            char[] word = new char[text.Length + 1];
            text.CopyTo(0, word, 0, text.Length);
            // Two bytes per UTF-16 char: "Ab" with its terminator needs 3 × 2 = 6 bytes.
            IntPtr textBuffer = ASLayer.ASmalloc((uint)(word.Length * 2));
            Marshal.Copy(word, 0, textBuffer, word.Length);
            IntPtr ASText = ASLayer.ASTextFromUnicode(textBuffer, 1);
            // textLen is set by this call; the returned copy outlives the temporary buffer and
            // ASText freed below, and the caller owns it and must ASfree it.
            IntPtr pdTextBuffer = ASLayer.ASTextGetPDTextCopy(ASText, ref textLen);

            ASLayer.ASfree(textBuffer);
            ASLayer.ASTextDestroy(ASText);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetPDTextBuffer", "Finish");
            return pdTextBuffer;
        }

        public static void SetBookmarkTitle(String title, ref OPAQUE_64_BITS bookmarkCosObj)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetBookmarkTitle", "Begin");
            // A non-empty title is converted and its buffer freed after use; an empty title sets
            // the title with NULL and length 0 instead.
            if (title != String.Empty)
            {
                int t = 0;
                var pdTextBuffer = GetPDTextBuffer(title, ref t);
                PDLayer.PDBookmarkSetTitle(bookmarkCosObj, pdTextBuffer, t);
                ASLayer.ASfree(pdTextBuffer);
            }
            else
            {
                PDLayer.PDBookmarkSetTitle(bookmarkCosObj, NULL, 0);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetBookmarkTitle", "Finish");
        }

        public static ushort GetAtomForDestination(String dest)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAtomForDestination", "Begin");
            // Takes the text between the first char and the first ')': for "(/Chap1)" this gives
            // "/Chap1", and the leading slash is then dropped, leaving "Chap1". The input needs a
            // ')' after its first char, otherwise the length passed to Substring is negative and
            // Substring throws.
            String destination = dest.Substring(1, dest.IndexOf(')') - 1);
            if (destination.StartsWith("/"))
                destination = destination.Substring(1);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAtomForDestination", "Finish");
            return ASLayer.ASAtomFromString(destination);
        }

        public static void CreateNamedDestinationAction(IntPtr pdDoc, INamedAction namedAction, ref OPAQUE_64_BITS pdAction)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreateNamedDestinationAction", "Begin");
            // pdAction is overwritten whatever it held; the N entry is only written when the new
            // action is a dictionary.
            pdAction = PDLayer.PDActionNew(pdDoc, ASLayer.ASAtomFromString("Named"));
            if (CosLayer.CosObjGetType(pdAction) == CosLayer.DICT)
            {
                CosLayer.CosDictPut(pdAction, ASLayer.ASAtomFromString("N"), CosLayer.CosNewName(PDLayer.PDDocGetCosDoc(pdDoc), 0, ASLayer.ASAtomFromString(namedAction.GetNamedAction())));
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreateNamedDestinationAction", "Finish");
        }

        public static void InvestigateDestValues(OPAQUE_64_BITS dest)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "InvestigateDestValues", "Begin");
            if (CosLayer.CosObjGetType(dest) == CosLayer.ARRAY)
            {
                int len = CosLayer.CosArrayLength(dest);
                for (int i = 0; i < len; i++)
                {
                    var val = CosLayer.CosArrayGet(dest, i);
                    if (CosLayer.CosObjGetType(val) == CosLayer.DICT)
                    {
                        // no-op
                    }
                    else if (CosLayer.CosObjGetType(val) == CosLayer.NAME)
                    {
                        var stringVal = GetString(CosLayer.CosNameValue(val));
                    }
                    else if (CosLayer.CosObjGetType(val) == CosLayer.FIXED)
                    {
                        var floatVal = CosLayer.CosFixedValue(val);
                    }
                    else if (CosLayer.CosObjGetType(val) == CosLayer.INTEGER)
                    {
                        var intVal = CosLayer.CosIntegerValue(val);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "InvestigateDestValues", "Finish");
        }

        public static List<IModelElement> GetAnnotations(ITag tag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAnnotations", "Begin");
            // Annotations directly under this tag come first, then those found by recursing into
            // each child tag, so a tag's own annotations precede its descendants'.
            var annotations = tag.Cast<IModelElement>().Where(elem => elem is IAnnotation).ToList();
            var childrenTags = tag.Cast<IModelElement>().Where(elem => elem is ITag).Select(elem => elem as ITag).ToList();
            foreach (var childTag in childrenTags)
                annotations.AddRange(GetAnnotations(childTag));
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAnnotations", "Finish");
            return annotations;
        }
        /// <summary>
        /// Annotations under the document's tags come first, followed by each untagged page's
        /// annotations in page order; a model without a document yields an empty list.
        /// </summary>
        public static List<IModelElement> GetAnnotations(IModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAnnotations", "Begin");
            var annotations = new List<IModelElement>();
            var modelElementList = new List<IModelElement>();

            var doc = model.GetDoc();
            if (doc != null)
            {
                var tags = doc.GetTags();
                if (tags != null)
                {
                    modelElementList = tags.Cast<IModelElement>().Select(tag => tag).ToList();
                    foreach (ITag tag in tags)
                        annotations.AddRange(GetAnnotations(tag));
                }

                var untaggedContent = doc.GetUntaggedContent();
                if (untaggedContent != null)
                {
                    var pages = untaggedContent.GetPages();
                    var pagesList = pages.Cast<IPage>().Select(page => page).ToList();
                    // Page annotations are added as they are, without descending into any tags.
                    foreach (var page in pagesList)
                    {
                        var pageAnnotations = page.GetAnnotations();
                        var pageAnnotationsList = pageAnnotations.Cast<IModelElement>().Select(mod => mod).ToList();
                        annotations.AddRange(pageAnnotationsList);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetAnnotations", "Finish");
            return annotations;
        }

        /// <summary>
        /// Top-level bookmarks without children are added as they are; a bookmark with children is
        /// replaced by the post-order list from BookmarksChildren, which ends with the bookmark
        /// itself.
        /// </summary>
        public static List<IModelElement> GetBookmarks(IModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBookmarks", "Begin");
            var bookmarks = new List<IModelElement>();
            var doc = model.GetDoc();
            if (doc != null)
            {
                var docBookmarks = doc.GetBookmarks();
                foreach (IBookmark bookmark in docBookmarks)
                {
                    if (bookmark.HasChildren())
                    {
                        bookmarks.AddRange(BookmarksChildren(bookmark));
                    }
                    else
                    {
                        bookmarks.Add(bookmark);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "GetBookmarks", "Finish");
            return bookmarks;
        }

        /// <summary>
        /// Collects a bookmark and all its descendants in post-order: each child's subtree comes
        /// before the bookmark. For A with children B and C, where C has child D, the result is B,
        /// D, C, A.
        /// </summary>
        private static List<IModelElement> BookmarksChildren(IBookmark bookmark)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BookmarksChildren", "Begin");
            var bookmarks = new List<IModelElement>();
            if (bookmark.HasChildren())
            {
                // GetChildrenCount is read again on each pass, so the loop follows the count as
                // the bookmark reports it at that moment.
                for (int i = 0; i < bookmark.GetChildrenCount(); i++)
                {
                    bookmarks.AddRange(BookmarksChildren(bookmark.GetChildElementAt(i) as IBookmark));
                }
            }
            bookmarks.Add(bookmark);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "BookmarksChildren", "Finish");
            return bookmarks;
        }

        /// <summary>
        /// Builds a GoTo action whose D entry is a string holding the destination's name, so the
        /// target is found by name lookup rather than by page and view.
        /// </summary>
        public static void CreateNewNamedDestinationAction(IntPtr pdDoc, INamedDestination destination, ref OPAQUE_64_BITS newPdAction)
        {
            var DAtom = ASLayer.ASAtomFromString("D");
            newPdAction = PDLayer.PDActionNew(pdDoc, ASLayer.ASAtomFromString("GoTo"));
            var actionCosObj = PDLayer.PDActionGetCosObj(newPdAction);

            var destNameLen = 0;
            var pdTextBuffer = GetPDTextBuffer(destination.GetName(), ref destNameLen);
            // The text buffer is freed only after CosNewString has been given it and its length.
            CosLayer.CosDictPut(actionCosObj, DAtom, CosLayer.CosNewString(PDLayer.PDDocGetCosDoc(pdDoc), 0, pdTextBuffer, destNameLen));

            // S is written explicitly as GoTo on the action's Cos dictionary, next to the D
            // string.
            CosLayer.CosDictPut(actionCosObj, ASLayer.ASAtomFromString("S"), CosLayer.CosNewName(PDLayer.PDDocGetCosDoc(pdDoc), 0, ASLayer.ASAtomFromString("GoTo")));

            ASLayer.ASfree(pdTextBuffer);
        }

        /// <summary>
        /// Three cases: a named destination becomes a plain GoTo dictionary; a non-blank
        /// IDestination or string becomes an action built from a view destination; anything else,
        /// including null or blank text, returns with pdAction unchanged.
        /// </summary>
        public static void CreateViewDestinationAction(IntPtr pdDoc, Object destination, ref OPAQUE_64_BITS pdAction)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreateViewDestinationAction", "Begin");
            if (destination is INamedDestination)
            {
                // This branch builds the action dictionary directly with CosNewDict rather than
                // PDActionNew, and assigns that dictionary to pdAction.
                var actionDict = CosLayer.CosNewDict(PDLayer.PDDocGetCosDoc(pdDoc), 0, 1);
                var destNameLen = 0;
                var pdTextBuffer = GetPDTextBuffer((destination as INamedDestination).GetName(), ref destNameLen);
                CosLayer.CosDictPut(actionDict, ASLayer.ASAtomFromString("D"), CosLayer.CosNewString(PDLayer.PDDocGetCosDoc(pdDoc), 0, pdTextBuffer, destNameLen));
                CosLayer.CosDictPut(actionDict, ASLayer.ASAtomFromString("S"), CosLayer.CosNewName(PDLayer.PDDocGetCosDoc(pdDoc), 0, ASLayer.ASAtomFromString("GoTo")));
                ASLayer.ASfree(pdTextBuffer);
                pdAction = actionDict;
            }
            else if (destination != null && !String.IsNullOrWhiteSpace(destination.ToString()))
            {
                // Defaults that the matching ExtractViewDestinationParameters overload replaces:
                // page -1, fit type UInt16.MaxValue, an empty rectangle and left 0.
                int page = -1;
                UInt16 fitType = UInt16.MaxValue;
                ASFixedRect rect = new ASFixedRect();
                float left = 0.0f;
                if (destination is IDestination)
                    ExtractViewDestinationParameters(destination as IDestination, ref page, ref fitType, ref rect, ref left);
                else if(destination is String && (destination as String) != string.Empty)
                    ExtractViewDestinationParameters(destination as String, ref page, ref fitType, ref rect, ref left);
                else
                {
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreateViewDestinationAction", "Finish");
                    return;
                }

                // The page is acquired only for creating the view destination and is released once
                // the action exists.
                var pdPage = PDLayer.PDDocAcquirePage(pdDoc, page);
                var viewDest = PDLayer.PDViewDestCreate(pdDoc, pdPage, fitType, ref rect,
                    (left > 0.0f) ? (ASLayer.ASFloatToFixed(left)) : (Int32.MinValue), 0);
                InvestigateDestValues(viewDest);
                pdAction = PDLayer.PDActionNewFromDest(pdDoc, viewDest, pdDoc);
                PDLayer.PDPageRelease(pdPage);
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "CreateViewDestinationAction", "Finish");
        }

        /// <summary>
        /// Turns newPdAction into a GoToE action that opens in a new window, then moves F and T
        /// from oldPdAction: each entry present there is removed from it and put on the new action,
        /// so it ends up on only one of them.
        /// </summary>
        public static void SetGoToEAction(IntPtr pdDoc, OPAQUE_64_BITS newPdAction, OPAQUE_64_BITS oldPdAction)
        {
            var cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
            CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("S"), CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString("GoToE")));
            CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("NewWindow"), CosLayer.CosNewBoolean(cosDoc, 0, 1));

            var F = CosLayer.CosDictGet(oldPdAction, ASLayer.ASAtomFromString("F"));
            // A missing key comes back as a NULL-typed object, so only keys that exist are moved.
            if (CosLayer.CosObjGetType(F) != CosLayer.NULL)
            {
                CosLayer.CosDictRemove(oldPdAction, ASLayer.ASAtomFromString("F"));
                CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("F"), F);
            }

            var T = CosLayer.CosDictGet(oldPdAction, ASLayer.ASAtomFromString("T"));
            if (CosLayer.CosObjGetType(T) != CosLayer.NULL)
            {
                CosLayer.CosDictRemove(oldPdAction, ASLayer.ASAtomFromString("T"));
                CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("T"), T);
            }
        }

        /// <summary>
        /// Same steps as SetGoToEAction, except the subtype written to S is GoToR.
        /// </summary>
        public static void SetGoToRAction(IntPtr pdDoc, OPAQUE_64_BITS newPdAction, OPAQUE_64_BITS oldPdAction)
        {
            var cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
            CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("S"), CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString("GoToR")));
            CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("NewWindow"), CosLayer.CosNewBoolean(cosDoc, 0, 1));

            var F = CosLayer.CosDictGet(oldPdAction, ASLayer.ASAtomFromString("F"));
            if (CosLayer.CosObjGetType(F) != CosLayer.NULL)
            {
                CosLayer.CosDictRemove(oldPdAction, ASLayer.ASAtomFromString("F"));
                CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("F"), F);
            }

            var T = CosLayer.CosDictGet(oldPdAction, ASLayer.ASAtomFromString("T"));
            if (CosLayer.CosObjGetType(T) != CosLayer.NULL)
            {
                CosLayer.CosDictRemove(oldPdAction, ASLayer.ASAtomFromString("T"));
                CosLayer.CosDictPut(newPdAction, ASLayer.ASAtomFromString("T"), T);
            }
        }

        public static void SetBookmarkViewDestination(IntPtr pdDoc, Object destination, ref OPAQUE_64_BITS bookmarkCosObj)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetBookmarkViewDestination", "Begin");
            // Any valid action already on the bookmark is destroyed first, so with a null
            // destination the bookmark is left without a new action.
            var bookmarkActionCosObj = PDLayer.PDBookmarkGetAction(bookmarkCosObj);
            if (PDLayer.PDActionIsValid(bookmarkActionCosObj) == 1)
            {
                PDLayer.PDActionDestroy(bookmarkActionCosObj);
            }

            if (destination != null)
            {
                // Starts as a null object because CreateViewDestinationAction may return without
                // assigning it; the validity check below then keeps an unset or invalid result off
                // the bookmark.
                var cosObj = CosLayer.CosNewNull();
                CreateViewDestinationAction(pdDoc, destination, ref cosObj);
                if (PDLayer.PDActionIsValid(cosObj) == 1)
                {
                    PDLayer.PDBookmarkSetAction(bookmarkCosObj, cosObj);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "SetBookmarkViewDestination", "Finish");
        }
    }
}
