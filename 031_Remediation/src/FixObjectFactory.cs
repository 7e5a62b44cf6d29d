/*
 * Maps one validation result to the remediation fixes that can be offered for it. GetFixObjects
 * switches on the result's FixObjectId and runs guard predicates against the result's elements and
 * the document held by DocumentFactory. It builds a list of fix objects, each constructed with the
 * same remediation services and validation result. Any failed guard clears one flag, which is
 * returned as the only key of the result dictionary with the list as its value. GetFixObject
 * rebuilds a fix through reflection for another result and can carry its parameters over. Every
 * method logs a Begin and a Finish entry to the shared action logger on each path.
 */
namespace Remediation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CyviDor.Model;
    using LoggerLibrary;
    using GarsaNex.LanteTro.PDF.Infrastructure;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using Properties;
    using Validation;

    /// <summary>
    /// Factory class for FixObject objects.
    /// </summary>
    public class FixObjectFactory
    {
        // The tags that hold table rows and cells.
        private static readonly ElementType[] TableContainerTypes = { ElementType.Table, ElementType.THead, ElementType.TBody, ElementType.TFoot, ElementType.TR };

        /// <summary>
        /// Gets all of the Fixes that are supported for
        /// the given ValidationResultObject. 
        /// </summary>
        /// <param name="obj">
        /// ValidationResultObject containing information about the
        /// validation check (i.e. any issues including Model Elements 
        /// whose attributes violate the validation checks). 
        /// </param>
        /// <param name="remediationServices">
        /// The current remediation services for the library
        /// </param>
        /// <returns>
        /// A dictionary with a bool indicating if all Fix Objects in 
        /// the collecation are required to remediate all elements with issues.
        /// 
        /// </returns>
        public static Dictionary<bool, List<IFixObject>> GetFixObjects(ValidationResultObject obj, IRemediationServices remediationServices)
        {
            // Logging starts before the null check, so a null result still writes a matching Begin
            // and Finish pair before returning.
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "GetFixObjects", "Begin");

            // The flag starts true and is only ever cleared, never set back. A case that runs no
            // guard, or whose guards all pass, leaves it true. An id that matches no case also
            // leaves it true, so the caller gets true mapped to an empty list.
            var objectsRequired = true;
            var fixObjects = new List<IFixObject>();

            // A null result returns null instead of a dictionary, so a caller must test for null
            // before reading the single key.
            if (obj == null)
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "GetFixObjects", "Finish");
                return null;
            }

            // The variable is reused for every construction. Each fix object receives the same
            // remediationServices and validation result, and only the list keeps the instances, in
            // the order they are added.
            FixObjImpl fo = null;
            // The id is compared as an int, so each case label casts its FixObjectIds member the
            // same way. Labels stacked over one body share the same set of fixes and the same
            // guards.
            switch ((int)obj.FixObjectId)
            {
                #region Document Remediation
            // Document state checking
            case (int)FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC:
                // Document-level fixes are offered only while DocumentFactory holds a document.
                // Without one, the flag is cleared and this case adds nothing.
                if (CheckDocNotNull())
                {
                    fo = new ViewerPreferencesFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;
            #endregion

            #region Structure Element Remediation
            // Structure Hierarchy
            case (int)FixObjectIds.INCORRECT_ELEMENT_NESTING:
                // All three nesting fixes require every element with issues to have a parent. A
                // single parentless element withholds all three and clears the flag.
                if (ContainsParent(obj))
                {
                    fo = new ProvideAltActualOrExpansionTextFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            // check annot tab order
            case (int)FixObjectIds.PAGE_TAB_ORDER:
                // CheckPageNotNull treats the first element as a page and looks for it among the
                // untagged root's pages. The tab order fix is offered only when that page is
                // found.
                if (CheckPageNotNull(obj))
                {
                    fo = new TabOrderFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion

            #region Tables
            case (int) FixObjectIds.LAYOUT_TABLE:
            case (int)FixObjectIds.NON_ORGANIZED_TABLE:
                // Both table ids offer the same pair, presentation table or data table. They are
                // offered only when the first element's view model is a table whose structure
                // element is role mapped.
                if (IsElementTable(obj))
                {
                    fo = new PresentationTableFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new DataTableFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion

            // replace replacement text
            case (int)FixObjectIds.ELEMENT_NO_ALTERNATIVE_TEXT:
            case (int)FixObjectIds.TAG_ALT_TEXT:
                // Alternate text needs a parent on every element with issues, for both the
                // element-level id and the tag-level id.
                if (ContainsParent(obj))
                {
                    fo = new ProvideAltTextFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #region Appearance Stream Remediation

            case (int)FixObjectIds.FORM_ANNOTATION_UNTAGGED:
                // The three untagged-annotation ids share one fix and one guard: the first
                // element's view model must be an IUntaggedViewModel. Otherwise nothing is added
                // and the flag is cleared.
                if (CanTagUntaggedAnnotation(obj))
                {
                    fo = new TagUntaggedAnnotationInPlaceFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            case (int)FixObjectIds.LINK_ANNOTATION_UNTAGGED:
                // Same guard and fix as the form annotation case just above, applied to untagged
                // link annotations.
                if (CanTagUntaggedAnnotation(obj))
                {
                    fo = new TagUntaggedAnnotationInPlaceFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            case (int)FixObjectIds.OTHER_ANNOTATION_UNTAGGED:
                // Same guard and fix again, applied to untagged annotations of other kinds.
                if (CanTagUntaggedAnnotation(obj))
                {
                    fo = new TagUntaggedAnnotationInPlaceFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

                // Widget
            case (int)FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP:
                // The tooltip fix has no guard. It is always offered and the flag keeps its value.
                fo = new FormAnnotationNoTooltipFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;
            case (int)FixObjectIds.EMPTY_TAG:
                // Untagging the empty tag and the cleanup fixes are judged separately. Either half
                // can clear the flag while the other half still adds its fixes.
                if (ContainsParent(obj))
                {
                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                // Cleanup depends only on the document having a current tag root view model, not
                // on the elements with issues.
                if (CanCleanUp())
                {
                    fo = new FullCleanupFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                    // The cleanup variant that skips empty cells is left out whenever any element
                    // with issues is itself a TH or TD.
                    if (!IsTableCell(obj))
                    {
                        fo = new CleanupSkipEmptyCellsFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    }
                }
                else
                {
                    objectsRequired = false;
                }

                break;

                // Form field 
            case (int)FixObjectIds.FORM_ANNOTATION_NOT_IN_FORM_TAG:
                // Converting the parent to a form tag and creating a new form tag both need a
                // parent on every element.
                if (ContainsParent(obj))
                {
                    fo = new FormAnnotationConvertParentToFormFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new FormAnnotationCreateFormFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    // Only the first element with issues is checked, read as an IAnnotation. When
                    // that annotation is hidden, untagging is added as a third choice.
                    if ((obj.GetElementsWithIssues().FirstOrDefault() as IAnnotation).IsHidden())
                    {
                        fo = new UntagElementFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    }
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            
                // Link 
            case (int)FixObjectIds.LINK_ANNOTATION_NOT_IN_LINK_TAG:
                // The link case mirrors the form case: create a link tag, or convert the parent to
                // one, but only when every element has a parent.
                if (ContainsParent(obj))
                {
                    fo = new LinkAnnotationCreateLinkFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new LinkAnnotationConvertParentToLink(remediationServices, obj);
                    fixObjects.Add(fo);

                    // As in the form case, a hidden first annotation also gets the untag choice.
                    if ((obj.GetElementsWithIssues().FirstOrDefault() as IAnnotation).IsHidden())
                    {
                        fo = new UntagElementFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    }
                }
                else
                {
                    objectsRequired = false;
                }

                break;

                // Other 
            case (int)FixObjectIds.OTHER_ANNOTATION_NOT_IN_ANNOT_TAG:
                // The other-annotation case follows the same pattern with an Annot tag: convert
                // the parent or create a new one.
                if (ContainsParent(obj))
                {
                    fo = new OtherAnnotationConvertParentToAnnotFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new OtherAnnotationCreateAnnotFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    // Again only the first annotation's hidden state decides whether untagging is
                    // offered.
                    if ((obj.GetElementsWithIssues().FirstOrDefault() as IAnnotation).IsHidden())
                    {
                        fo = new UntagElementFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    }
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #endregion

            case (int)FixObjectIds.HEADING_NESTING_INCORRECT:
                // Two independent guards run here. Leveling up the heading's children needs
                // CanLevelUpChildren, and the nesting and convert fixes need parents. Each failing
                // guard clears the flag while the other still adds its fixes.
                if (CanLevelUpChildren(obj))
                {
                    fo = new LevelUpChildrenFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (ContainsParent(obj))
                {
                    fo = new HeadingNestingIncorrectFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;


            #region Language
            case (int)FixObjectIds.DOCUMENT_LANGUAGE_MISSING:
                // The language, author, subject and keywords cases each need only a loaded
                // document and add a single document metadata fix.
                if (CheckDocNotNull())
                {
                    fo = new DocumentLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.DOCUMENT_AUTHOR_MISSING:
                if (CheckDocNotNull())
                {
                    fo = new DocumentAuthorFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;


            case (int)FixObjectIds.DOCUMENT_SUBJECT_MISSING:
                if (CheckDocNotNull())
                {
                    fo = new DocumentSubjectFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.DOCUMENT_KEYWORDS_MISSING:
                if (CheckDocNotNull())
                {
                    fo = new DocumentKeywordsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.TAG_NO_LANGUAGE:
                // The document language fix depends only on a loaded document, whatever the tag's
                // position.
                if (CheckDocNotNull())
                {
                    fo = new DocumentLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                
                // The first element and its parent are read directly, so this case expects at
                // least one element with a parent. A tag-level language fix is added only when
                // that parent is not the Document element, and this check never clears the flag.
                if (obj.GetElementsWithIssues().FirstOrDefault().GetParent().GetElementType() != ElementType.Document)
                {
                    fo = new TagLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                
                break;

            case (int)FixObjectIds.HEADING_CONTAINS_HEADING:
                // Converting the heading and leveling up its children are guarded separately, so
                // either can clear the flag without removing the other.
                if (ContainsParent(obj))
                {
                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (CanLevelUpChildren(obj))
                {
                    fo = new LevelUpChildrenFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }


                break;
            #endregion

            #region List Remediation
            case (int)FixObjectIds.INCORRECT_LIST_STRUCTURE:
                // Regenerating the list has no guard. It is always offered for a list structure
                // issue.
                fo = new RegenerateListFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            case (int)FixObjectIds.NO_LABELS_LISTNUM_NOT_NONE:

                // The numbering fix needs the first element's structure element to be a
                // ListElement. This applies both when labels are absent and when numbering is
                // unspecified.
                if (IsListElement(obj))
                {
                    fo = new ListNumberingFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.UNSPECIFIED_LIST_NUMBERING:
                
                if (IsListElement(obj))
                {
                    fo = new ListNumberingFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.INCORRECT_LIST_NUMBERING: 
                // Regeneration is always offered here. The numbering fix follows only for a list
                // element, and a non-list element does not clear the flag in this case.
                fo = new RegenerateListFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                if (IsListElement(obj))
                {
                    fo = new ListNumberingFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                break;
            #endregion

            #region Standard Structure
            case (int)FixObjectIds.STANDARD_TAG_ROLEMAPPED:
                // The remap fix needs the first element to be a role map entry that the document's
                // role maps already contain.
                if (CheckRolemapEntryExists(obj))
                {
                    fo = new StandardTagRemappedFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion

            #region Non Standard Structure
            case (int)FixObjectIds.ROLEMAP_MISSING:
                // CheckRoleMapContainsCustomTag returns true when the tag name in AdditionalInfo
                // is non-blank and no role map entry maps from it. That is the condition under
                // which creating a role map is offered.
                if (CheckRoleMapContainsCustomTag(obj))
                {
                    fo = new CreateRoleMapFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.INVALID_LINKED_HEADER:
                // The linked-header fix needs a TH or TD among the elements. The table editor
                // below is added either way, and neither outcome clears the flag.
                if (IsTableCell(obj))
                {
                    fo = new InvalidLinkedHeadersFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            #endregion

            #region Table Remediation
            // Headers
            case (int)FixObjectIds.TABLE_HEADER_MISSING_SCOPE:
                // The scope fix needs the first element to be a table header structure element.
                // Without one, the other header fixes can still appear and the flag stays set.
                if (IsTableHeaderElement(obj))
                {
                    fo = new TableHeaderSpecifyScopeFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                if (ContainsParent(obj))
                {
                    fo = new ConvertTagToFixObject(remediationServices, obj);
                    // The target tag type is set at creation, so this instance converts the header
                    // to TD. GetFixObject always copies these parameters for
                    // ConvertTagToFixObject.
                    fo.SetFixParameters(Resources.TAG_TYPE, "TD");
                    fixObjects.Add(fo);

                    fo = new TableHeadersColumnsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new TableHeadersColumnsAndRowsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new TableHeadersRowsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                // The table editor is the fallback for every header case and is added without a
                // guard.
                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            case (int)FixObjectIds.TD_NO_COL_HEADERS:
                
                // Column header fixes need parents on all elements. The table editor is still
                // added when they are withheld, and the flag is never cleared here.
                if (ContainsParent(obj))
                {
                    fo = new TableHeadersColumnsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new TableHeadersColumnsAndRowsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
              
                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            case (int)FixObjectIds.TD_NO_ROW_HEADERS:
                
                // This is the row counterpart of the column case. Rows-only and the combined
                // rows-and-columns fix need parents, and the editor is unconditional.
                if (ContainsParent(obj))
                {
                    fo = new TableHeadersRowsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new TableHeadersColumnsAndRowsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            case (int)FixObjectIds.TABLE_MISSING_SUMMARY:
                // The summary fix uses the same role-mapped table test as the layout table case.
                if (IsElementTable(obj))
                {
                    fo = new TableSummaryFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion 

            #region OCR Selectability

            case (int)FixObjectIds.SUSPECTS_SET_TO_TRUE:
                // This fix concerns the document as a whole, so a loaded document is its only
                // requirement.
                if (CheckDocNotNull())
                {
                    fo = new SuspectsFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion 
            case (int)FixObjectIds.LINK_NO_CONTENTS:
                // The link contents fix has no guard and never clears the flag.
                fo = new LinkContentsFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;
            #region Ignore Elements

            case (int)FixObjectIds.TABLE_NOT_REGULAR:
                // An irregular table is only given the table editor, without a guard.
                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            #endregion Ignore Elements

            #region Image

            case (int)FixObjectIds.IMAGE_NOT_IN_FIG_FORMULA_OR_ARTIFACTED:
                // Untagging and converting the parent to Figure or Formula need a parent on every
                // element. Creating a new Figure or Formula parent does not, so those two are
                // always added and the flag is never cleared here.
                if (ContainsParent(obj))
                {
                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ImageConvertParentToFigureFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ImageConvertParentToFormulaFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                
                fo = new ImageCreateFigureAsParentFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                fo = new ImageCreateFormulaAsParentFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            #endregion
            #region Alternate

            case (int)FixObjectIds.ALT_TEXT_NO_CONTENT:
                // Removing the alternate representation needs the first element's view model to
                // hold a role-mapped structure element.
                if (IsStructureElement(obj))
                {
                    fo = new RemoveAlternateRepresentationFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion

            #region Articles and Document Hierarchy

            case (int)FixObjectIds.MULTIPLE_DOCUMENT_TAGS:
                // None of this case's guards clear the flag. Flattening tags and creating a
                // Document is always offered, and the other fixes join as their guards allow.
                if (CanLevelUpChildren(obj))
                {
                    fo = new LevelUpChildrenFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new FlattenTagsAndCreateDocumentFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                if (ContainsParent(obj))
                {
                    fo = new ConvertTagToFixObject(remediationServices, obj);
                    // This instance is preset to convert the extra Document tag to Part, while the
                    // plain ConvertTagFixObject after it carries no preset type.
                    fo.SetFixParameters(Resources.TAG_TYPE, "Part");
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                
                break;
            #endregion

            // bookmarks
            case (int)FixObjectIds.REGENERATE_BOOKMARKS:
                // Regenerating bookmarks needs a document with a bookmark root. Either one missing
                // clears the flag.
                if (IsBookmarkRootNotNull())
                {
                    fo = new RegenerateBookmarksFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            // metadata
            case (int)FixObjectIds.DOCUMENT_TITLE_MISSING:

                // A missing title needs only a loaded document.
                if (CheckDocNotNull())
                {
                    fo = new ProvideMetadataTitleFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #region RoleMapping

            case (int)FixObjectIds.INCORRECT_ROLEMAP:
                // Conversion is offered only for a non-blank custom tag that no role map entry
                // maps from. The role map editor is always added, and the flag is never cleared.
                if (CheckRoleMapContainsCustomTag(obj))
                {
                    fo = new ConvertRoleMapFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new RoleMapEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

                case (int)FixObjectIds.CIRCULAR_ROLEMAP:

                // A circular role map has only the editor as its fix, without a guard.
                fo = new RoleMapEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;
            #endregion

            // metadata
            case (int)FixObjectIds.MISSING_PDFUA_ID:
                // The PDF/UA identifier fix needs only a loaded document.
                if (CheckDocNotNull())
                {
                    fo = new PDFUAIdentifierFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #region PlacementAttribute

            case (int)FixObjectIds.PLACEMENT_TO_CORRECT_VALUE:
                // Both the placement fix and wrapping the element in a new parent tag need a
                // role-mapped structure element.
                if (IsStructureElement(obj))
                {
                    fo = new PlacementAttributeFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new CreateTagAsParent(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #endregion
            #region BBox Attribute

            case (int)FixObjectIds.MISSING_BBOX_ATT:
                // Adding and removing a BBox attribute share the same structure element guard.
                if (IsStructureElement(obj))
                {
                    fo = new BoundingBoxFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.REMOVE_BBOX_ATT:
                if (IsStructureElement(obj))
                {
                    fo = new RemoveBBoxAttributeFixObjects(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion
            #region NonInteractiveForms
            case (int)FixObjectIds.PRINTFIELD_DESCRIPTION:
                // Both non-interactive form field cases require a role-mapped structure element
                // before their single fix is added.
                if (IsStructureElement(obj))
                {
                    fo = new NonInteractiveFormDescriptionFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            case (int)FixObjectIds.PRINTFIELD_ROLE_CHECKED:
                if (IsStructureElement(obj))
                {
                    fo = new NonInteractiveFormRoleFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            #endregion

            case (int)FixObjectIds.URL_INCORRECT:
                // The URL destination fix is unguarded.
                fo = new URLDestinationFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            case (int)FixObjectIds.BOOKMARK_INCORRECT:
                // The bookmark destination fix needs the first element's view model to be a
                // bookmark view model with a non-null Element.
                if (IsBookmarkElement(obj))
                {
                    fo = new BookmarkDestinationFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #region TableEdit
            case (int)FixObjectIds.CELL_NO_LINKED_HEADERS:
                // Both linked-header assignment fixes need a role-mapped table. The editor is
                // added regardless, and the flag is never cleared here.
                if (IsElementTable(obj))
                {
                    fo = new AssignLinkedHeadersFixObject(remediationServices, obj);
                    fixObjects.Add(fo);


                    fo = new AssignRecursiveLinkedHeadersFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new TableEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            #endregion

            #region IDReferenceAttributes

            case (int)FixObjectIds.MISSING_TAG_ID:
                // The missing ID fix and the convert fix share the structure element guard.
                if (IsStructureElement(obj))
                {
                    fo = new MissingIDFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.MISSING_REFERENCE:
                // The missing reference fix has no guard.
                fo = new MissingReferenceFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            #endregion

            #region AppropriateAttribute

            case (int)FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ALTERNATIVE_TEXT:
                // Both appropriate-text cases, alternate and actual text, require a role-mapped
                // structure element.
                if (IsStructureElement(obj))
                {
                    fo = new AppropriateAltTextFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ACTUAL_TEXT:
                if (IsStructureElement(obj))
                {
                    fo = new AppropriateActualTextFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            #endregion

            #region OCRTag

            case (int)FixObjectIds.OCR_TAG:
                // Both OCR cases add one unguarded fix.
                fo = new OCRTagFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            case (int)FixObjectIds.OCR_TEXT_ERROR:
                fo = new OCRTextFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;
            #endregion

            #region OverLappedElement
            
            case (int)FixObjectIds.OVERLAPPED_CONTENT_BCP:
                
                    // Three independent guards run here: level up the element, level up its
                    // children, and the parent-based untag and convert fixes. Each failing guard
                    // clears the flag, while the others still contribute their fixes.
                    if (CanLevelUp(obj))
                    {
                        fo = new LevelUpElementFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    } 
                    else
                    {
                        objectsRequired = false;
                    }

                    if (CanLevelUpChildren(obj))
                    {
                        fo = new LevelUpChildrenFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    }
                    else
                    {
                        objectsRequired = false;
                    }

                    if (ContainsParent(obj))
                    {
                        fo = new UntagElementFixObject(remediationServices, obj);
                        fixObjects.Add(fo);
                    

                        fo = new ConvertTagFixObject(remediationServices, obj);
                        fixObjects.Add(fo);

                    }
                    else
                    {
                        objectsRequired = false;
                    }
                                 
                break;
                #endregion

            #region Graphics

            case (int)FixObjectIds.LINK_WITH_GRAPHICS:
                // The graphics-in-link fix requires a role-mapped structure element.
                if (IsStructureElement(obj))
                {
                    fo = new GraphicsInsideLinkFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            case (int)FixObjectIds.FIGURE_WITHOUT_CAPTION:
                // The caption fix needs the first element's view model to be an IFigureViewModel.
                if (IsFigure(obj))
                {
                    fo = new FigureWithoutCaptionFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            case (int)FixObjectIds.SEMANTIC_VALUE_FIGURE:
                // The semantic value fix needs the first element's view model to be an
                // ITagViewModel.
                if (IsElementTag(obj))
                {
                    fo = new SemanticValueFigureFixObjext(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            case (int)FixObjectIds.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION:
                // The most accessible representation fix is unguarded.
                fo = new GraphicsMostAccessibleRepresentationFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            #endregion

            #region Headers

            case (int)FixObjectIds.ROW_HEADERS:
                // Row and column header fixes both need a tag view model as the first element.
                if (IsElementTag(obj))
                {
                    fo = new RowHeadersFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            case (int)FixObjectIds.COLUMN_HEADERS:
                if (IsElementTag(obj))
                {
                    fo = new ColumnHeadersFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;

            #endregion

            #region PresentationTable
            case (int)FixObjectIds.TABLE_NO_HEADERS:
                // A table without headers gets the same presentation or data choice as a layout
                // table, under the same role-mapped table guard.
                if (IsElementTable(obj))
                {
                    fo = new PresentationTableFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                    fo = new DataTableFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                break;
          
            #endregion

            #region NonstructurealElement
            // A heading numbered other than in arabic numerals is converted to the heading type chosen.
            case (int)FixObjectIds.HEADING_ARABIC_NUMERALS:
            case (int)FixObjectIds.TAG_NESTING_SEMATIC_APPROPRIATENESS:
                // Both ids share a single convert fix that needs a parent on every element.
                if (ContainsParent(obj))
                {
                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            #endregion



            #region LinkContents
            case (int)FixObjectIds.NON_HIDDEN_ANNOTATIONS:
                // The parent alt text fix needs every element's parent to be an ITag. The link
                // contents fix is always added, and this case never clears the flag.
                if (IsElementTagged(obj))
                {
                    fo = new AltTextAnnotationParent(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new LinkContentsFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            #endregion

            #region FormField

            case (int)FixObjectIds.FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT:
                // The tooltip fix is always offered. The parent alt text variant joins only for a
                // role-mapped structure element.
                fo = new FormFieldWithoutTUFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                if (IsStructureElement(obj))
                {
                    fo = new FormFieldWithoutTUParentAltFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                break;
            #endregion

            #region LostStandardTags
            case (int)FixObjectIds.OBNERIA_CUSTOM_TAGS_MAPPING:

                // Removing role maps and the role map editor are both unconditional. Converting
                // the tag also needs parents, and the flag stays set either way.
                fo = new RemoveRoleMapsFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                fo = new RoleMapEditorFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                if (ContainsParent(obj))
                {
                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                break;
            #endregion

            #region ArticleThreadMissing
            case (int)FixObjectIds.ARTICLE_THREADS:
                // The article thread fix has no guard.
                fo = new ArticleThreadFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;
            #endregion

            #region Formulas
            case (int)FixObjectIds.MISSING_FORMULA_TAG:

                // Converting the parent to Formula needs parents, whereas creating a Formula
                // parent is always added.
                if (ContainsParent(obj))
                {
                    fo = new ImageConvertParentToFormulaFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new ImageCreateFormulaAsParentFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                break;

            #endregion

            #region OCConfigurationMissingName

            case (int)FixObjectIds.OC_CONFIG_MISSING_NAME:
                // Both optional content configuration cases add one unguarded fix each.
                fo = new OCConfigurationMissingNameFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            #endregion

            #region OCConfigurationASKey

            case (int)FixObjectIds.OC_CONFIG_HAS_AS_KEY:
                fo = new OCConfigurationRemoveASKeyFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            #endregion

            case (int)FixObjectIds.ANNOTATION_NO_LANGUAGE:
                // Tag-level and document-level language fixes are guarded separately. Each failing
                // guard clears the flag.
                if (ContainsParent(obj))
                {
                    fo = new TagLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (CheckDocNotNull())
                {
                    fo = new DocumentLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.DECORATIVE_IN_STRUCTURE:
                // Parent-based fixes and level-up fixes are judged separately. CanLevelUp fails
                // when any parent is missing or is a table container.
                if (ContainsParent(obj))
                {
                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new CreateTagAsParent(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (CanLevelUp(obj))
                {
                    fo = new LevelUpElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertParentFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;

            case (int)FixObjectIds.INCORRECT_TAG_NESTING:
                // Three guards run in turn, as in the overlapped content case. The parent-based
                // group here also offers creating a tag as parent.
                if (CanLevelUp(obj))
                {
                    fo = new LevelUpElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertParentFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (CanLevelUpChildren(obj))
                {
                    fo = new LevelUpChildrenFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                if (ContainsParent(obj))
                {
                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new CreateTagAsParent(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }

                break;
            case (int)FixObjectIds.ELEMENT_SHOULD_BE_IN_LINK:
                // Placing the element in a link is unguarded.
                fo = new ElementInLinkFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;
            case (int)FixObjectIds.TEXT_INCORRECTLY_FORMATTED:
                    // The dictionary fix is offered only when AdditionalInfo carries a
                    // TextIncorrectlyFormatted. The result's Description must also differ from the
                    // message the resource format produces for that word and language.
                    if (obj.AdditionalInfo is TextIncorrectlyFormatted
                    && obj.Description != string.Format(Validation.Properties.Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_NO_DICTIONARY, (obj.AdditionalInfo as TextIncorrectlyFormatted).Word, (obj.AdditionalInfo as TextIncorrectlyFormatted).Language))
                {
                    fo = new AddWordToDictionaryFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                // The formatting fix is always added, and no check in this case clears the flag.
                fo = new TextInCorrectlyFormattedFixObject(remediationServices, obj);
                fixObjects.Add(fo);

                // Unlike most cases, a missing document here only skips the document language fix
                // and leaves the flag set.
                if (CheckDocNotNull())
                {
                    fo = new DocumentLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                // The text run language fix is offered only when none of the elements with issues
                // is a tag. The tag-parent variant after it is always added.
                if (!obj.GetElementsWithIssues().Any(tag => tag is ITag))
                {
                    fo = new ProvideTextRunLanguageFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }

                fo = new ProvideTagParentOfTextRunLanguageFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            case (int)FixObjectIds.NO_LINK_ANNOTATION_IN_LINK_TAG:
                // Both fixes for a link tag without a link annotation require parents.
                if (ContainsParent(obj))
                {
                    fo = new UntagElementFixObject(remediationServices, obj);
                    fixObjects.Add(fo);

                    fo = new ConvertTagFixObject(remediationServices, obj);
                    fixObjects.Add(fo);
                }
                else
                {
                    objectsRequired = false;
                }
                
                break;

            case (int)FixObjectIds.MARKED_SET_TO_FALSE:
                // Marking the document as tagged has no guard.
                fo = new DocumentIsTaggedFixObject(remediationServices, obj);
                fixObjects.Add(fo);
                break;

            }

            

            // The dictionary always holds exactly one entry, keyed by the final flag, so a caller
            // reads both the flag and the list from its only entry.
            var result = new Dictionary<bool, List<IFixObject>>();
            result.Add(objectsRequired, fixObjects);

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "GetFixObjects", "Finish");
            return result;
        }

        /// <summary>
        /// Gets whether or not the first element with issues is a figure
        /// </summary>
        /// <param name="resObj"> Result object containing all the elements with issues</param>
        /// <returns>
        /// True if the element is a IFigureViewModel, otherwise false
        /// </returns>
        private static bool IsFigure(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsFigure", "Begin");


            // Only the first element with issues decides. The test is on the view model returned
            // by GetObject, not on the element, and a null or empty sequence gives false.
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null)
                {
                    var elementObj = element.GetObject();

                    if (elementObj != null
                        && (elementObj is IFigureViewModel))
                    {
                        ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsFigure", "Finish");
                        return true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsFigure", "Finish");
            return false;
        }

        private static bool IsBookmarkElement(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkElement", "Begin");


            // As in IsFigure, only the first element counts and a null or empty sequence gives
            // false.
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null)
                {
                    // The as-cast gives null for any other view model type. The null-conditional
                    // then yields false without reading Element.
                    var elementObj = element.GetObject() as IBookmarkViewModel;

                    if (elementObj?.Element != null)
                    {
                        ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkElement", "Finish");
                        return true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkElement", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the bookmark root is null 
        /// </summary>
        /// <returns>
        /// True if the bookmark root isn't null, otherwise false
        /// </returns>
        private static bool IsBookmarkRootNotNull()
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkRootNotNull", "Begin");

            // Both the document and its bookmark root must be present. A missing document returns
            // false.
            var doc = DocumentFactory.GetDocument();
            if (doc != null
                && doc.BookMarkRoot != null)
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkRootNotNull", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsBookmarkRootNotNull", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the passed in element is a structure element rolemapped correctly
        /// </summary>
        /// <param name="resObj"> Result object containing all the elements with issues</param>
        /// <returns>
        /// True if the element is a structure element, otherwise false
        /// </returns>
        private static bool IsStructureElement(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsStructureElement", "Begin");
            // The view model must be an IStructureViewModel whose StructureElement is a
            // RoleMappedElement. A structure view model holding any other element type still
            // returns false.
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null)
                {
                    var elementObj = element.GetObject();

                    if (elementObj != null 
                        && elementObj is IStructureViewModel)
                    {
                        var structViewModel = elementObj as IStructureViewModel;

                        if(structViewModel.StructureElement != null
                            && structViewModel.StructureElement is RoleMappedElement)
                        {
                            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsStructureElement", "Finish");
                            return true;
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsStructureElement", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the thisIsAnnotationText element is a IStructureViewModel and a ListElement
        /// </summary>
        /// <param name="resObj"> Result object containing all the elements with issues</param>
        /// <returns>
        /// True if the element is a IStructureViewModel and is a ListElement, otherwise false
        /// </returns>
        private static bool IsListElement(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsListElement", "Begin");

            // The same first-element walk as IsStructureElement, but the structure element must be
            // a ListElement rather than any role-mapped element.
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null)
                {
                    var elementObj = element.GetObject();

                    if (elementObj != null
                        && (elementObj is IStructureViewModel))
                    {
                        var structViewModel = elementObj as IStructureViewModel;

                        if (structViewModel.StructureElement != null
                            && structViewModel.StructureElement is ListElement)
                        {
                            ActionLogger.GetInstance.Log("Remediation",
                                "FixObjectFactory",
                                "IsListElement",
                                "Finish");
                            return true;
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation",
                "FixObjectFactory",
                "IsListElement",
                "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the thisIsAnnotationText element is a IStructureViewModel and a TableHeaderElement
        /// </summary>
        /// <param name="resObj"> Result object containing all the elements with issues</param>
        /// <returns>
        /// True if the element is a IStructureViewModel and TableHeaderElement, otherwise false
        /// </returns>
        private static bool IsTableHeaderElement(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableHeaderElement", "Begin");

            // The same walk again, requiring a TableHeaderElement as the structure element.
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null)
                {
                    var elementObj = element.GetObject();

                    if (elementObj != null
                        && (elementObj is IStructureViewModel))
                    {
                        var structViewModel = elementObj as IStructureViewModel;

                        if (structViewModel.StructureElement != null
                            && structViewModel.StructureElement is TableHeaderElement)
                        {
                            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableHeaderElement", "Finish");
                            return true;
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableHeaderElement", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the rolemap entry exists
        /// </summary>
        /// <param name="resObj"> Result object containing all the elements with issues</param>
        /// <returns>
        /// True if the element is a rolemap entrance, otherwise false
        /// </returns>
        private static bool CheckRolemapEntryExists(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRolemapEntryExists", "Begin");
            // The document is fetched first, and its absence gives false once the element is
            // known.
            var doc = DocumentFactory.GetDocument();
            var elements = resObj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                
                // The first element itself, not its view model, is cast to IEntry. A non-entry
                // element or an empty sequence gives false.
                var entry = element as IEntry;

                if (doc != null && entry != null)
                {
                    // A new RoleMap is built from the entry and looked up with Contains, so
                    // whether it matches depends on how RoleMap defines equality.
                    var roleMapEntry = new RoleMap(entry);

                    if (doc.RoleMaps.Contains(roleMapEntry))
                    {
                        ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRolemapEntryExists", "Finish");
                        return true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRolemapEntryExists", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not document can cleanup
        /// </summary>
        /// <returns>
        /// True if the document's current tagroot isn't null, otherwise false
        /// </returns>
        private static bool CanCleanUp()
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanCleanUp", "Begin");
            // Cleanup is allowed whenever the document exists and has a current tag root view
            // model. The elements with issues play no part.
            var doc = DocumentFactory.GetDocument();
            if (doc != null
                && doc.CurrentTagRootViewModel != null)
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanCleanUp", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanCleanUp", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not thisIsAnnotationText element is a ITagViewModel
        /// </summary>
        /// <returns>
        /// True if the element is a ITagViewModel and isn't Null, otherwise false
        /// </returns>
        private static bool IsElementTag(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTag", "Begin");
            
            // The first element is read without a null check, so the result must hold at least one
            // element. Only its view model's type is tested.
            var obj = resObj.GetElementsWithIssues().FirstOrDefault().GetObject();
            if (obj != null
                && obj is ITagViewModel )
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTag", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTag", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not this element is a Table element
        /// </summary>
        /// <returns>
        /// True if the element is a Table element, otherwise false
        /// </returns>
        private static bool IsElementTable(ValidationResultObject resObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTable", "Begin");
            // The first element is read directly here too. Its view model must be a table view
            // model whose structure element is role mapped, not merely non-null.
            var obj = resObj.GetElementsWithIssues().FirstOrDefault().GetObject();
            if (obj != null
                && obj is ITableViewModel)
            {
                var table = obj as ITableViewModel;
                if (table.StructureElement != null 
                    && table.StructureElement is RoleMappedElement)
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTable", "Finish");
                    return true;
                }

            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTable", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not all the elements are tagged in the ValidationResult
        /// </summary>
        /// <param name="obj"> Validation result to determine tagging</param>
        /// <returns>
        /// True if every element's parent is a structure element or a table container,
        /// False otherwise
        /// </returns>
        public static bool IsElementTagged(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTagged", "Begin");

            // Every element must have a parent that is an ITag. One parentless or untagged element
            // gives false, and an empty sequence gives true.
            foreach (var element in obj.GetElementsWithIssues())
            {
                if (element.GetParent() == null
                    || !(element.GetParent() is ITag))
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTagged", "Finish");
                    return false;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsElementTagged", "Finish");
            return true;
        }

        /// <summary>
        /// Gets whether or not the given ValidationResultObject can be leveled up
        /// </summary>
        /// <param name="obj"> Validation result to determine leveling</param>
        /// <returns>
        /// True if the element does have a parent,
        /// False otherwise
        /// </returns>
        public static bool CanLevelUp(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUp", "Begin");

            foreach (var element in obj.GetElementsWithIssues())
            {
                // An element fails when it has no parent or when its parent's type is Table,
                // THead, TBody, TFoot or TR. For example, a cell under a TR gives false, while an
                // element whose parent has type Document passes. An empty sequence gives true.
                if (element.GetParent() == null
                    || (element.GetParent() != null
                       && TableContainerTypes.Contains(element.GetParent().GetElementType())))
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUp", "Finish");
                    return false;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUp", "Finish");
            return true;
        }

        /// <summary>
        /// Gets whether or not we can Tag an Untagged annotation
        /// </summary>
        /// <returns>
        /// True if the passed in obj an instance of IUntaggedViewModel, otherwise false
        /// </returns>
        public static bool CanTagUntaggedAnnotation(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanTagUntaggedAnnotation", "Begin");
            
            // Only the first element is read, without a null check, and its view model must be an
            // IUntaggedViewModel.
            var objViewModel = obj.GetElementsWithIssues().FirstOrDefault().GetObject();
            if (objViewModel != null 
                && objViewModel is IUntaggedViewModel)
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanTagUntaggedAnnotation", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanTagUntaggedAnnotation", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or the document's RoleMapping contains a non-standard tag 
        /// </summary>
        /// <param name="obj"> obj to determine non-standard tag</param>
        /// <returns>
        /// True if the RoleMap contains a non-standard tag, otherwise false
        /// </returns>
        public static bool CheckRoleMapContainsCustomTag(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRoleMapContainsCustomTag", "Begin");
            var doc = DocumentFactory.GetDocument();

            // AdditionalInfo must be a string for this check. Any other type yields null and so
            // false.
            var customTag = obj.AdditionalInfo as string;

            // All over an empty RoleMaps collection is true, so a document with no role maps gives
            // true for any non-blank tag name. A tag already listed as some entry's From gives
            // false.
            if (doc != null 
                && !string.IsNullOrWhiteSpace(customTag) 
                && doc.RoleMaps.All(b => b.From != customTag))
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRoleMapContainsCustomTag", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckRoleMapContainsCustomTag", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the document is null or not
        /// </summary>
        /// <returns>
        /// True if the document isn't null, otherwise false
        /// </returns>
        public static bool CheckDocNotNull()
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckDocNotNull", "Begin");


            // This is the only test for every document-level fix. It checks presence, not the
            // document's contents.
            if (DocumentFactory.GetDocument() != null)
            {
                ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckDocNotNull", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckDocNotNull", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not the page is null or not
        /// </summary>
        /// <returns>
        /// True if page isn't null, otherwise false
        /// </returns>
        public static bool CheckPageNotNull(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckPageNotNull", "Begin");


            var doc = DocumentFactory.GetDocument();
            // The document, the first element and the untagged root's page list must all be
            // present before the page lookup runs.
            var elements = obj.GetElementsWithIssues();

            if (elements != null)
            {
                var element = elements.FirstOrDefault();

                if (element != null
                    && doc != null
                    && doc.UntaggedRoot != null
                    && doc.UntaggedRoot.Pages != null)
                {
                    // The element is read as an IPage and its number is shifted by one before the
                    // lookup. An element whose GetNumber returns 0 is matched to the page whose
                    // PageNumber is 1.
                    var pageNumber = (element as IPage).GetNumber() + 1;

                    // The first page with a matching number is enough, so duplicate page numbers
                    // do not change the result.
                    if (doc.UntaggedRoot.Pages.FirstOrDefault(p => p.PageNumber == pageNumber) != null)
                    {
                        ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckPageNotNull", "Finish");
                        return true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CheckPageNotNull", "Finish");
            return false;
        }

        /// <summary>
        /// Gets whether or not validation object constains parents
        /// </summary>
        /// <param name="obj"> Validation result to determine parents</param>
        /// <returns>
        /// True if the element has a parent,
        /// False otherwise
        /// </returns>
        public static bool ContainsParent(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "ContainsParent", "Begin");

            // Returns false at the first element without a parent. An empty sequence gives true,
            // so the parent-guarded fixes are then offered.
            foreach (var element in obj.GetElementsWithIssues())
            {
                if (element.GetParent() == null)
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "ContainsParent", "Finish");
                    return false;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "ContainsParent", "Finish");
            return true;
        }

        /// <summary>
        /// Gets whether or not the children can be leveled up
        /// </summary>
        /// <param name="obj"> Validation result to determine leveling up children</param>
        /// <returns>
        /// True if every element is a tag that can have its children leveled up,
        /// False otherwise
        /// </returns>
        public static bool CanLevelUpChildren(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUpChildren", "Begin");
            // Each element must be a tag. How it is judged then depends on where it sits. An empty
            // sequence gives true.
            foreach (var element in obj.GetElementsWithIssues())
            {

                // A non-tag element ends the check at once with false, before its parent is looked
                // at.
                if (!(element is ITag))
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUpChildren", "Finish");
                    return false;
                }

                // A tag whose parent is Table, THead, TBody, TFoot or TR passes only when every
                // child it enumerates is itself a tag. For example, a TR whose children are two TD
                // tags passes. Any non-tag child gives false.
                if (element.GetParent() != null
                    && TableContainerTypes.Contains(element.GetParent().GetElementType()))
                {
                    foreach (var child in (element as ITag))
                    {
                        if (!(child is ITag))
                        {
                            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUpChildren", "Finish");
                            return false;
                        }
                    }

                    // Tags inside a table container skip the parent check below. Their parent is
                    // already known to be non-null.
                    continue;
                }
                // Outside table containers the only remaining requirement is a parent, so a
                // parentless tag fails.
                if (element.GetParent() == null)
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUpChildren", "Finish");
                    return false;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "CanLevelUpChildren", "Finish");
            return true;
        }

        /// <summary>
        /// Gets whether or not any of the elements with issues is a table cell
        /// </summary>
        /// <param name="obj"> Validation result to determine if table cells</param>
        /// <returns>
        /// True if the element is a table cell, otherwise false
        /// </returns>
        private static bool IsTableCell(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableCell", "Begin");
            

            // Returns true at the first TH or TD element. An empty sequence, or one with no cells,
            // gives false.
            foreach (var element in obj.GetElementsWithIssues())
            {
                var type = element.GetElementType();
                if(type == ElementType.TH || type == ElementType.TD)
                {
                    ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableCell", "Finish");
                    return true;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "IsTableCell", "Finish");
            return false;
        }

        /// <summary>
        /// Gets a copy of the passed in FixObject
        /// </summary>
        /// <param name="fixObject">IFixObject</param>
        /// <param name="obj">ValidationResultObject</param>
        /// <param name="options">User options</param>
        /// <returns>
        /// A copy of the fixObject
        /// </returns>
        public static IFixObject GetFixObject(IFixObject fixObject, ValidationResultObject obj, UserFixOptions options)
        {
            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "GetFixObject", "Begin");
            // The services are read from the source after casting it to FixObjImpl, so the source
            // must derive from that class. The copy shares those services.
            var services = (fixObject as FixObjImpl).RemediationServices;
            var newType = fixObject.GetType();
            var newObj = new object[] { services, obj };
            // Activator creates an instance of the source's runtime type with a constructor taking
            // the services and the new result in that order. Every fix type passed here needs such
            // a public constructor.
            var fix = Activator.CreateInstance(newType, newObj) as IFixObject;

            // Parameters are copied when the user supplied values. They are always copied for
            // ConvertTagToFixObject, whose target tag type the factory sets through
            // SetFixParameters after construction. Otherwise the copy holds only what its
            // constructor sets.
            if (options == UserFixOptions.USE_USER_PROVIDED_VALUES || fix is ConvertTagToFixObject)
            {
                var parameters = fixObject.GetFixParameters();
                // Each key is cast to string before being set on the copy, so every parameter key
                // must be a string. A later SetFixParameters call for the same key is applied
                // after an earlier one.
                foreach (var key in parameters.Keys)
                {
                    fix.SetFixParameters((string)key, parameters[key]);
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "FixObjectFactory", "GetFixObject", "Finish");
            return fix;            
        }
    }
}
