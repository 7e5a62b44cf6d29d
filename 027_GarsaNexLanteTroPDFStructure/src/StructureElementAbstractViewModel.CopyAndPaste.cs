/*
 * Implements the structure tree's copy, paste, tag-creation, content-highlighting and cleanup
 * commands. Almost all of them act on the selection held by TagsRootViewModel.CurrentTagRoot's
 * MultipleSelectionService. Copy puts the selected items in the first selected item's CutList and
 * sets the static isCopy flag. The paste guards check that list against one selected target, and
 * Paste hands it to the target's Drop, then clears both the list and the flag. Tag creation does
 * not change the tree here; it wraps the command parameter in an Operation and publishes it
 * through the event aggregator. Most methods log a Begin and a Finish entry through ActionLogger.
 */
using CyviDor.Model;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;
using System.Collections.Generic;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Class to hold base members for StructureElement and RootTag ViewModel
    /// </summary>
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel
    {
        /// <summary>
        /// Copy's the selected option
        /// </summary>
        private static void Copy()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Copy", "Begin");
            // The flag is set before the selection is checked, so it is true even when nothing
            // ends up in CutList; only Paste resets it to false.
            isCopy = true;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // Items from an earlier copy lose their IsCut mark before the list is
                        // cleared, so only the new selection stays marked.
                        mv.CutList.ForEach(v => { (v as StructureElementAbstractViewModel).IsCut = false; });
                        mv.CutList.Clear();
                        // Every selected item goes into the list, not just the first one whose
                        // CutList is used.
                        mv.CutList.AddRange(mvc.SelectedItems);
                        mv.CutList.ForEach(v => { (v as StructureElementAbstractViewModel).IsCut = true; });
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Copy", "Finish");
        }

        /// <summary>
        /// Determines weather the CanCopy option is can be executed or not
        /// </summary>
        /// <returns>
        /// True-Can execute, False-Cannot execute
        /// </returns>
        private static bool CanCopy()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCopy", "Begin");

            var enable = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    // Copy is allowed only when no selected item is, or contains at any depth, a
                    // BasicElementViewModel. For example, two selected tags where the second holds
                    // a basic element two levels down give false. The list is never empty here,
                    // because Count is checked first.
                    enable = mvc.SelectedItems.ToList().TrueForAll(v => { return !CheckTagContainsBasicEelemnt(v); });
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCopy", "Finish");
            return enable;
        }

        /// <summary>
        /// Walks the subtree depth-first and stops at the first BasicElementViewModel child or
        /// descendant it finds. It recurses only into children that have children of their own.
        /// </summary>
        private static bool CheckTagContainsBasicEelemnt(IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CheckTagContainsBasicEelemnt", "Begin");

            var isbasic = view is BasicElementViewModel;
            if (view.Children != null && view.Children.Count != 0)
            {
                foreach (var child in view.Children)
                {
                    isbasic = child is BasicElementViewModel;
                    if (isbasic)
                        break;

                    if (child.Children.Count > 0)
                    {
                        isbasic = CheckTagContainsBasicEelemnt(child);
                        if (isbasic)
                            break;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CheckTagContainsBasicEelemnt", "Finish");

            return isbasic;
        }

        /// <summary>
        /// Gets or sets the Paste option 
        /// </summary>
        protected static DelegateCommand PasteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PasteAsChild Option
        /// </summary>
        public static DelegateCommand PasteAsChildCommand
        {
            // Only this class and derived classes can assign the command; callers bind to it and
            // call RaiseCanExecuteChanged through it, as Paste does.
            get;
            protected set;
        }

        /// <summary>
        /// Performs the PasteAsChild option
        /// </summary>
        private static void PasteAsChild()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PasteAsChild", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // Inside makes the copied items children of the target; Paste itself picks
                        // the target from the selection.
                        mv.Paste(DropPosition.Inside);
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PasteAsChild", "Finish");
        }

        /// <summary>
        /// Determines weather the CanPasteAsChild option is can be executed or not
        /// </summary>
        /// <returns>
        /// True-Can execute, False-Cannot execute
        /// </returns>
        private static bool CanPasteAsChild()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanPasteAsChild", "Begin");
            var result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // A paste needs a non-empty CutList, exactly one selected target, and a
                        // target that is not one of the copied items. For example, with A and B
                        // copied and A selected, the result is false.
                        result = mv.CutList.Count > 0 && mvc.SelectedItems.Count == 1 && !mv.CutList.Contains(mvc.SelectedItems.First());
                        if (result)
                        {
                            var vParent = mvc.SelectedItems.First();
                            // Every copied item must be accepted by the target's CanDrop for
                            // DropPosition.Inside; a single refusal disables the command.
                            result = mv.CutList.TrueForAll(c => { return vParent.CanDrop(c, DropPosition.Inside, false); });
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanPasteAsChild", "Finish");
            return result;
        }


        /// <summary>
        /// Gets or sets the PasteAsSibling option
        /// </summary>
        public static DelegateCommand PasteAsSiblingCommand
        {
            get;
            protected set;
        }

        /// <summary>
        /// Performs the PasteAsSibling option
        /// </summary>
        private static void PasteAsSibling()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PasteAsSibling", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // After places the copied items as siblings following the selected target.
                        mv.Paste(DropPosition.After);
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PasteAsSibling", "Finish");
        }
        /// <summary>
        /// Determines weather the CanPasteAsSibling option is can be executed or not
        /// </summary>
        /// <returns>
        /// True-Can execute, False-Cannot execute
        /// </returns>
        private static bool CanPasteAsSibling()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanPasteAsSibling", "Begin");
            var result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // Same three preconditions as the child paste: copied items exist, one
                        // target is selected, and the target is not itself copied.
                        result = mv.CutList.Count > 0 && mvc.SelectedItems.Count == 1 && !mv.CutList.Contains(mvc.SelectedItems.First());
                        if (result)
                        {
                            // A sibling is dropped beside the target, so the drop rules are
                            // checked against the target with DropPosition.After.
                            var vParent = mvc.SelectedItems.FirstOrDefault().Parent;
                            // A target with no Parent cannot receive siblings, so the paste is
                            // refused without asking CanDrop.
                            if (vParent != null)
                            {
                                result = mv.CutList.All(c => { return mvc.SelectedItems.First().CanDrop(c, DropPosition.After, false); });
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        if (result) //Cannot have Parent as a child
                        {
                            var mvc111 = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                            // The target is cast to StructureElementAbstractViewModel and
                            // CheckInsertParentInChildern runs once per copied item. Any true
                            // result blocks the paste.
                            result = mv.CutList.TrueForAll(c => { return !mvc111.CheckInsertParentInChildern(c as IStructureViewModel); });
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanPasteAsSibling", "Finish");
            return result;
        }

        /// <summary>
        /// Performs the Paste operation based on the mode
        /// </summary>
        /// <param name="mode">Type of paste to perform</param>
        private void Paste(DropPosition mode)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Paste", "Begin");

            // The target is the last selected item, while Paste is called on the first one; with
            // the single selection both guards require, they are the same item.
            var vTarget = MultipleSelectionService.SelectedItems.LastOrDefault();
            if (vTarget != null)
            {
                // A sibling paste deselects the target first; a child paste leaves it selected.
                if (mode != DropPosition.Inside)
                {
                    vTarget.IsSelected = false;
                }
                // isCopy is passed to Drop unchanged, so Drop receives whatever Copy last set.
                vTarget.Drop(CutList, mode, isCopy);
                // ToList takes a snapshot before IsCut is reset on each item. Clearing the list
                // and the flag means a second paste needs a new copy. After the refresh, both
                // paste guards return false, because CutList is now empty.
                CutList.ToList().ForEach(v => { (v as StructureElementAbstractViewModel).IsCut = false; });
                CutList.Clear();
                isCopy = false;
                PasteAsChildCommand.RaiseCanExecuteChanged();
                PasteAsSiblingCommand.RaiseCanExecuteChanged();
            }
            // Selection change is raised even when no target was found, so listeners are notified
            // on every call.
            RaiseSelectionChanged(true, true, true);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Paste", "Finish");
        }

        /// <summary>
        /// Gets or sets the CreateTagCommand option
        /// </summary>
        public static DelegateCommand<object> CreateTagCommand
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or sets the CreateCommand option
        /// </summary>
        protected static DelegateCommand<object> CreateCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Create's the Tag as required by the end user
        /// </summary>
        /// <param name="obj">Command Parameter</param>
        public static void CreateTag(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CreateTag", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                // The first selected item must be a StructureElementAbstractViewModel; otherwise
                // nothing is published.
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0
                    && mvc.SelectedItems.FirstOrDefault() is StructureElementAbstractViewModel)
                {
                    Operation op;
                    // An Operation argument is published as it is. Any other value is matched by
                    // its ToString text against the child and after-sibling operation names, and
                    // anything else, null included, falls back to Operations.CreateTag. In these
                    // cases the raw parameter is kept in CommandParameter; for example, a string
                    // equal to Operations.CreateTagAsChild yields an Operation with that name.
                    if (obj is Operation)
                        op = obj as Operation;
                    else
                    {
                        if (obj != null && obj.ToString() == Operations.CreateTagAsChild)
                            op = new Operation(Operations.CreateTagAsChild);
                        else if (obj != null && obj.ToString() == Operations.CreateTagAfterAsSibling)
                            op = new Operation(Operations.CreateTagAfterAsSibling);
                        else
                            op = new Operation(Operations.CreateTag);
                        op.CommandParameter = obj;
                    }


                    // The operation is only published on the aggregator's Operation event; this
                    // method makes no change to the tree.
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Publish(op);
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CreateTag", "Finish");
        }


        /// <summary>
        /// Returns false when any selected tag is a table-row or table-cell type (TD, TH, TR); the
        /// model's ElementType has no definition-list types. It also returns false when nothing is selected.
        /// </summary>
        public static bool CanCreateTagexceptTable()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagexceptTable", "Begin");
            var result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    // Any stops at the first table-row or table-cell item. GetElementType can be
                    // called up to three times for one item that matches none of the three.
                    if (mvc.SelectedItems.ToList().Any(a=>a.StructureElement.ModelElement.GetElementType() == ElementType.TD||
                    a.StructureElement.ModelElement.GetElementType() == ElementType.TH || 
                    a.StructureElement.ModelElement.GetElementType() == ElementType.TR))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagexceptTable", "Finish");
            return result;
        }

		/// <summary>
		/// Determines weather the CreateTag option is can be executed or not
		/// </summary>
		/// <returns>
		/// True-Can execute, False-Cannot execute
		/// </returns>
		public static bool CanCreateTag(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTag", "Begin");

            var result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // Only the child and after-sibling operations have their own checks. Any
                        // other parameter, null included, is allowed once the first selected item
                        // is a StructureElementAbstractViewModel.
                        if (obj != null && obj.ToString() == Operations.CreateTagAsChild)
                            result = mv.CanCreateTagAsChild();
                        else if (obj != null && obj.ToString() == Operations.CreateTagAfterAsSibling)
                            result = mv.CanCreateTagAsSibling();
                        else
                            result = true;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTag", "Finish");
            return result;
        }


        /// <summary>
        /// Uses this instance's MultipleSelectionService, not CurrentTagRoot's. Sibling creation is
        /// refused only when the first selected item is the TagsRootViewModel; the other selected
        /// items are not examined.
        /// </summary>
        private bool CanCreateTagAsSibling()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagAsSibling", "Begin");

            var result = MultipleSelectionService != null && !(MultipleSelectionService.SelectedItems.Count < 1);
            if (result)
            {
                result = !(MultipleSelectionService.SelectedItems.FirstOrDefault() is TagsRootViewModel);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagAsSibling", "Finish");

            return result;
        }


        /// <summary>
        /// Every selected item must be a StructureElementViewModel or a TagsRootViewModel; one item
        /// of any other type disables child creation.
        /// </summary>
        private bool CanCreateTagAsChild()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagAsChild", "Begin");

            var result = MultipleSelectionService != null && MultipleSelectionService.SelectedItems.Count > 0;
            if (result)
            {
                result = MultipleSelectionService.SelectedItems.All(a => a is StructureElementViewModel || a is TagsRootViewModel);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCreateTagAsChild", "Finish");
            return result;
        }


        /// <summary>
        /// Gets or sets the HighLightContent option
        /// </summary>
        public static DelegateCommand HighlightContentCommand
        {
            get;
            protected set;
        }

        /// <summary>
        /// Determines whether the content of the selected tag is highlighted on PDF
        /// </summary>
        public static void HighlightContent()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "HighlightContent", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mvc = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mvc != null && mvc.SelectedItems != null && mvc.SelectedItems.Count > 0)
                {
                    var mv = mvc.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (mv != null)
                    {
                        // IsSelected goes false before the highlight flag flips and true after it,
                        // so any reaction to selection runs with the new setting. IsUserSelected
                        // is set to true as well.
                        mv.IsSelected = false;
                        mvc.EnableHighLightContent = !mvc.EnableHighLightContent;
                        mv.IsSelected = mv.IsUserSelected = true; 
                    }
                    // The untagged tree is synced even when the first selected item was not a
                    // StructureElementAbstractViewModel and the flag therefore did not change.
                    var Document = DocumentFactory.GetDocument();
                    if (Document != null && Document.UntaggedRoot != null && Document.UntaggedRoot.ViewModel != null)
                    {
                        // The untagged tree's selection service takes the same value, so
                        // highlighting matches in both trees.
                        Document.UntaggedRoot.ViewModel.MultipleSelectionService.EnableHighLightContent = mvc.EnableHighLightContent;
                    }

                    
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "HighlightContent", "Finish");
        }
        /// <summary>
        /// Gets the CleanupCommand Option
        /// </summary>
        public static DelegateCommand<object> CleanupCommand
        {
            get;
            // Only this class can assign the cleanup command.
            private set;
        }


        /// <summary>
        /// Runs cleanup over every top-level child of the current root. A null argument means no
        /// flattening; a non-null argument must be a boxed bool, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static void _CleanupTags(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_CleanupTags", "Begin");
            if (TagsRootViewModel.CurrentTagRoot != null)
            {


                var blnFlattenTags = obj != null && (bool)obj;
                // Busy state is set before the cleanup pass over the tree starts.
                UiServices.SetBusyState();
                // All cleanup changes are recorded in one UndoBatch named Operations.Cleanup on
                // the current root, so they can be undone as one step.
                using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.Cleanup, false))
                {
                    // The user setting is read as text. bool.Parse accepts only True or False,
                    // ignoring case, and throws on anything else, before any child is cleaned.
                    var blnConsiderSpacesToBeEmpty = bool.Parse(SataLiteResources.AppConfig.GetUserSettings("ConsiderElementsContainingOnlySpacesToBeEmpty"));
                    // The loop iterates a snapshot of Children, so changes to the collection
                    // during cleanup do not disturb the enumeration.
                    foreach (var child in TagsRootViewModel.CurrentTagRoot.Children.ToList())
                    {
                        CleanUpChildElement(child, blnFlattenTags, blnConsiderSpacesToBeEmpty);
                    }
                }

                // After the batch closes, the first selected item raises selection changed with
                // false as its first argument, unlike Paste, which passes true.
                var vPrev = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();

                if (vPrev != null)
                {
                    vPrev.RaiseSelectionChanged(false, true, true);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_CleanupTags", "Finish");
        }

        public void CleanupTags(object obj)
        {
            // Instance entry point that forwards to the static cleanup; it adds no logging of its
            // own.
            _CleanupTags(obj);
        }


        private static bool CanCleanupTags(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCleanupTags", "Begin");

            // Cleanup is allowed only when a current root exists and has at least one top-level
            // child; the command argument is not examined.
            var result = (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.Children != null && TagsRootViewModel.CurrentTagRoot.Children.Count != 0);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCleanupTags", "Finish");
            return result;
        }
    }
}
