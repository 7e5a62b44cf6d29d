/*
 * Gives a table-of-contents item in the structure tree its own context menu, and five commands
 * that insert a reference, label, non-struct, paragraph or nested table of contents next to the
 * one selected item. The commands are static, created once in the static constructor and shared by
 * every instance. All five use one can-execute check: exactly one item is selected and it is a
 * table-of-contents item. Each insert runs inside an undo batch on the current tag root. It clears
 * the selection, creates a model element and its view model under the target, drops the new node
 * at the target, and then raises selection changed. Selection changes on any instance refresh the
 * can-execute state of all five commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System.ComponentModel;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PropertyTools;
using MonitoredUndo;
using System.Windows.Controls;
using System.Windows.Threading;
using WpfTreeControl;
using System.Windows.Documents;
using LoggerLibrary;


#pragma warning disable CS0169
#pragma warning disable CS0067

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class TableOfContentItemViewModel : StructureElementViewModel
    {
        /// <summary>
        /// Builds the shared commands once per type. The reference, label, non-struct and paragraph
        /// commands all go through `InsertStructureElement` with their element type. The TOC
        /// command has its own method.
        /// </summary>
        static TableOfContentItemViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "TableOfContentItemViewModel", "Begin");
            InsertReferenceCommand = new DelegateCommand(() => { InsertStructureElement(ElementType.Reference); }, CanInsert);
            InsertLblCommand = new DelegateCommand(() => { InsertStructureElement(ElementType.Lbl); }, CanInsert);
            InsertNonStructCommand = new DelegateCommand(() => { InsertStructureElement(ElementType.NonStruct); }, CanInsert);
            InsertPCommand = new DelegateCommand(() => { InsertStructureElement(ElementType.P); }, CanInsert);
            InsertTOCCommand = new DelegateCommand(InsertTOC, CanInsert);
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "TableOfContentItemViewModel", "Finish");
        }

        /// <summary>
        /// Adds no state of its own. All setup is done by the base constructor.
        /// </summary>
        public TableOfContentItemViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "TableOfContentItemViewModel", "Begin");
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "TableOfContentItemViewModel", "Finish"); 
        }

        public override List<Operation> MenuOptions
        {
            get
            {
                // The menu is built on first read and then returned from `_operations` on later
                // reads. So the removal and the five additions happen only once per instance.
                if (_operations == null)
                {
                    _operations = base.MenuOptions;

                    // Removes only the first base operation whose text is the tag-similar label.
                    // If no such operation exists, nothing is removed.
                    var firstOptionThatIsToBeReplaced = _operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
                    if (firstOptionThatIsToBeReplaced != null)
                    {
                        _operations.Remove(firstOptionThatIsToBeReplaced);
                    }

                    // Access keys 1 to 5 follow the order in which the five items are appended
                    // after the base options.
                    var insertReference = new Operation(SataLiteResources.Operations.InsertReference);
                    insertReference.Command = InsertReferenceCommand;
                    insertReference.AccessKey = "1";
                    insertReference.Shortcut = "(CTRL+R)";
                    insertReference.Key = Key.R;
                    insertReference.Modifiers = ModifierKeys.Control;
                    insertReference.Image = new BitmapImage(new Uri("Images/Reference.png", UriKind.RelativeOrAbsolute));
                    insertReference.ToolTip = SataLiteResources.RibbonButtons.InsertReferenceToolTip;
                    _operations.Add(insertReference);

                    var insertLbl = new Operation(SataLiteResources.Operations.InsertLbl);
                    insertLbl.Command = InsertLblCommand;
                    insertLbl.AccessKey = "2";
                    insertLbl.Shortcut = "(CTRL+L)";
                    insertLbl.Key = Key.L;
                    insertLbl.Modifiers = ModifierKeys.Control;
                    insertLbl.Image = new BitmapImage(new Uri("Images/Insert-Lbl.png", UriKind.RelativeOrAbsolute));
                    insertLbl.ToolTip = SataLiteResources.RibbonButtons.InsertTOCLblToolTip;
                    _operations.Add(insertLbl);

                    // Non-struct has no shortcut or key binding set, unlike reference, label and
                    // paragraph. The TOC entry below has none either.
                    var insertNonStruct = new Operation(SataLiteResources.Operations.InsertNonStruct);
                    insertNonStruct.Command = InsertNonStructCommand;
                    insertNonStruct.AccessKey = "3";
                    insertNonStruct.Image = new BitmapImage(new Uri("Images/InsertNonStruct.png", UriKind.RelativeOrAbsolute));
                    insertNonStruct.ToolTip = SataLiteResources.RibbonButtons.InsertNonStructToolTip;
                    _operations.Add(insertNonStruct);

                    var insertP = new Operation(SataLiteResources.Operations.InsertP);
                    insertP.Command = InsertPCommand;

                    insertP.AccessKey = "4";
                    insertP.Shortcut = "(CTRL+7)";
                    // `D7` is the 7 key on the main row, which matches the Ctrl+7 shortcut text.
                    insertP.Key = Key.D7;
                    insertP.Modifiers = ModifierKeys.Control;
                    insertP.Image = new BitmapImage(new Uri("Images/paragraph.png", UriKind.RelativeOrAbsolute));
                    insertP.ToolTip = SataLiteResources.RibbonButtons.InsertPToolTip;

                    _operations.Add(insertP);

                    var insertTOC = new Operation(SataLiteResources.Operations.InsertTOC);
                    insertTOC.Command = InsertTOCCommand;
                    insertTOC.AccessKey = "5";
                    insertTOC.Image = new BitmapImage(new Uri("Images/TOC.png", UriKind.RelativeOrAbsolute));
                    insertTOC.ToolTip = SataLiteResources.RibbonButtons.InsertTOCToolTip;
                    _operations.Add(insertTOC);

                }
                return _operations;
            }
        }

        #region Commands

        /// <summary>
        /// These static setters let any code replace a command for every instance. The
        /// `RaiseCanExecuteChanged` calls below use whatever command is stored at that time.
        /// </summary>
        public static DelegateCommand InsertReferenceCommand { get; set; }

        public static DelegateCommand InsertLblCommand { get; set; }

        public static DelegateCommand InsertNonStructCommand { get; set; }

        public static DelegateCommand InsertPCommand { get; set; }

        public static DelegateCommand InsertTOCCommand { get; set; }
        #endregion

        #region Protected Methods

        private static void InsertStructureElement(ElementType type)
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "InsertStructureElement", "Begin");
            try
            {
                IStructureViewModel relativeToViewModel = null;
                // Does nothing unless exactly one item is selected. Any exception is logged and
                // swallowed, so a failed insert does not reach the caller.
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
                {
                    // Groups the creation and the drop into one undo step, labelled with the
                    // insert-TOC-item text for every element type.
                    using (var undoBatch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.InsertTOCI))
                    {
                        // Target
                        relativeToViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableOfContentItemViewModel;
                        // The selection is cleared even when the selected item is not a
                        // table-of-contents item and nothing gets inserted.
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        if (relativeToViewModel != null)
                        {
                            // Source
                            IStructureViewModel insertedVM = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(type), relativeToViewModel.StructureElement), relativeToViewModel);
                            // A label is dropped as a child of the target. A reference, non-struct
                            // or paragraph is dropped with the plain below position. The view
                            // model is created with the target as its parent in both cases.
                            if (type == ElementType.Lbl)
                            {
                                relativeToViewModel.Drop(new List<IDragSource>() { insertedVM }, DropPosition.BelowIsChild, false);
                            }
                            else
                            {
                                relativeToViewModel.Drop(new List<IDragSource>() { insertedVM }, DropPosition.Below, false);
                            }
                        }
                    }

                    // Runs after the undo batch is disposed, so the selection update comes after
                    // the grouped change. It also runs when no insert happened.
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true,true,true);
                }

            }
            catch (Exception ex)
            {
                // The exception is written out and then dropped. The finish log below still runs.
                LogManager.WriteMessage(ex, true);

            }
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "InsertStructureElement", "Finish"); 
        }

        private static void InsertTOC()
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "InsertTOC", "Begin");
            try
            {
                IStructureViewModel relativeToViewModel = null;
                // Follows the same steps as `InsertStructureElement` with the TOC type. It differs
                // only in its undo label and in always using the plain below drop position.
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
                {
                    using (var undoBatch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.InsertTOC))
                    {
                        // Target
                        relativeToViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableOfContentItemViewModel;
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        if (relativeToViewModel != null)
                        {

                            // Source
                            IStructureViewModel insertedVM = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TOC), relativeToViewModel.StructureElement), relativeToViewModel);

                            relativeToViewModel.Drop(new List<IDragSource>() { insertedVM }, DropPosition.Below, false);
                        }
                    }

                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }

            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);

            }
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "InsertTOC", "Finish");
        }

        static bool CanInsert()
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "CanInsert", "Begin");
            bool canInsert = false;
            // For example, with one selected table-of-contents item this is true. With two
            // selected items, or one item of another type, it is false.
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null
                && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                canInsert = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() is TableOfContentItemViewModel;
            }
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "CanInsert", "Finish"); 
            return canInsert;
        }
        #endregion

        #region MultipleSelectionService

        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin"); 
            // Refreshes the five shared commands only for selected-items changes and only while
            // `_menu` is null. The base handler is also called only in that case, so other
            // property changes are not forwarded.
            if (e.PropertyName == "SelectedItems" && _menu == null)
            {
                InsertReferenceCommand.RaiseCanExecuteChanged();
                InsertLblCommand.RaiseCanExecuteChanged();
                InsertNonStructCommand.RaiseCanExecuteChanged();
                InsertPCommand.RaiseCanExecuteChanged();
                InsertTOCCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            ActionLogger.GetInstance.Log("Structure", "TableOfContentItemViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        #endregion

    }
}
