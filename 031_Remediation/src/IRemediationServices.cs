/*
 * Declares the document changes that fix objects ask the editor to make, one member for each kind
 * of change. They cover tags, tables, role maps, annotations, bookmarks, document properties and
 * optional content configs. Every member returns bool, and that bool is the only result a caller
 * gets back.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation;

namespace Remediation
{
    /// <summary>
    /// The document changes the fix objects ask for; the editor supplies the implementation.
    /// </summary>
    public interface IRemediationServices
    {
        bool AddWordToDictionary(TextIncorrectlyFormatted textObj);
        /// <summary>
        /// Callers that leave out isOneLevel get true. The default of an optional parameter is
        /// compiled into each call site, so changing it here does not change callers that are
        /// already built.
        /// </summary>
        bool AssignLinkedHeadersFromScope(ITag table, bool isOneLevel = true);
        bool ConvertTag(ITag tag, string tagName);
        bool ConvertToHeadersWithScope(List<ITag> tags, string scope);
        /// <summary>
        /// CorrectTextFormat and ProvideTextRunLanguage take the list of elements together with a
        /// TextIncorrectlyFormatted object, while AddWordToDictionary takes that object alone.
        /// </summary>
        bool CorrectTextFormat(List<IModelElement> elements, TextIncorrectlyFormatted textObj);
        bool CreateCaptionForFigure(ITag tag);
        bool CreateDocumentTag();
        bool CreateRoleMapEntry(string customTag, string mappedTo);
        bool CreateTagAsParent(IModelElement child, string tagName);
        bool EditRoleMap(IEntry entry, string mappedTo);
        bool FlattenTags();
        bool FullCleanup();
        bool GenerateListFromTag(ITag tag);
        bool LevelUpChildrenOfTag(ITag tag);
        bool LevelUpElement(IModelElement element);
        bool LinearizeTableHorizontally(ITag table);
        bool LinearizeTableVertically(ITag table);
        bool MergeSemanticValueFigures(List<ITag> tags);
        bool ProvideTagParentOfTextRunLanguage(List<IModelElement> elements, string language);
        bool ProvideTextRunLanguage(List<IModelElement> elements, TextIncorrectlyFormatted textObj, string language);
        bool RegenerateBookmarks();
        bool RemoveASKeyFromOCConfig(IOptionalContentConfig config);
        bool RemoveActualTextFromTag(ITag tag);
        bool RemoveAltTextFromTag(ITag tag);
        bool RemoveBoundingBoxForTag(ITag tag);
        bool RemoveExpansionTextFromTag(ITag tag);
        bool RemoveRoleMapEntry(IEntry entry);
        /// <summary>
        /// RemoveRoleMaps takes no argument, while EditRoleMap and RemoveRoleMapEntry each work on
        /// a single IEntry.
        /// </summary>
        bool RemoveRoleMaps();
        bool ReplaceActualWithAltTextForElement(ITag tag);
        bool ReplaceAltWithActualTextForElement(ITag tag);
        bool SetActualTextForElement(ITag tag, string actualText);
        bool SetAltTextForElement(ITag tag, string altText);
        /// <summary>
        /// SetAnnotationTarget takes its target as object, unlike SetBookmarkTarget, which takes a
        /// string. Implementations receive whatever value the caller passes and have to handle its
        /// runtime type.
        /// </summary>
        bool SetAnnotationTarget(IAnnotation link, object url);
        bool SetAnnotationToolTip(IAnnotation annot, string tooltip);
        bool SetBookmarkTarget(IBookmark bookmark, string target);
        bool SetBoundingBoxForTag(ITag tag, string bbox);
        bool SetContentsAttributeForLinkAnnotation(IAnnotation annot, string contents);
        bool SetDataTableHeaders(ITag table, int numColHeaderRows, int numRowHeaderColumns);
        bool SetDisplayDocTitle();
        bool SetDocumentAuthor(string author);
        bool SetDocumentKeywords(string keywords);
        bool SetDocumentLanguage(string lang);
        bool SetDocumentSubject(string subject);
        bool SetDocumentTitle(string title);
        bool SetExpansionTextForElement(ITag tag, string expansionText);
        bool SetHeaderCellScope(ITag headerCell, string scope);
        bool SetLinkedHeadersForCell(ITag cell, List<string> linkedHeaders);
        bool SetListNumbering(ITag list, string listNumbering);
        bool SetMarked();
        bool SetNoSuspects();
        bool SetOCConfigName(IOptionalContentConfig config, string name);
        /// <summary>
        /// SetPDFUACompliant takes a flag rather than a value, so the same member can either set or
        /// clear the compliance marker.
        /// </summary>
        bool SetPDFUACompliant(bool flag);
        bool SetPlacementAttributeForElement(ITag tag, string placement);
        /// <summary>
        /// The checked state arrives as a string rather than a bool, so the implementation decides
        /// how to read it.
        /// </summary>
        bool SetPrintFieldAttributes(ITag tag, string role, string sChecked);
        bool SetPrintFieldDescription(ITag tag, string description);
        bool SetTabOrderForPageToStructure(IPage page);
        bool SetTableSummary(ITag table, string summary);
        bool SetTagID(ITag tag, string sID);
        bool SetTagLanguage(ITag tag, string lang);
        bool SetToolTipForFormField(IAnnotation annotation, string toolTip);
        bool TagAnnotation(IModelElement element);
        bool TagUntaggedAnnotationInPlace(IAnnotation annotation);
        bool UntagElement(IModelElement element);
        /// <summary>
        /// This is the only member that takes an IBead, passed together with a list of tags.
        /// </summary>
        bool ArrangArticleThreadBead(List<ITag> tags, IBead bead);
    }
}
