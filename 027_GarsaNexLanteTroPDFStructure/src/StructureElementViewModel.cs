/*
 * Provides the tags-tree view model for one role-mapped structure element. Its instance properties
 * read and write type, title, alternate, actual and expansion text, language and role mapping
 * straight through to the wrapped element and raise change notifications. The commands are static
 * and created once. Each acts on the tree's current multiple selection from
 * TagsRootViewModel.CurrentTagRoot rather than on a particular instance, and their Can* checks
 * also decide which context-menu entries MenuOptions adds or removes on each read. The bulk edits
 * run inside undo batches. Tag Similar wraps runs of same-font text in new headings, and other
 * commands merge cells per row, compute bounding boxes and turn nested text into /ActualText or
 * /Alt. The heading conversions switch off EnableIndividualParents and turn on EscapeFiltering for
 * their duration, then set them back when they complete normally.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using PropertyTools.DataAnnotations;
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{
    #region Elements
    /// <summary>
    /// Class responible for visualizing a StructureElement from the Document Object
    /// </summary>
    public class StructureElementViewModel : StructureElementAbstractViewModel, ITagViewModel
    {

        #region members
        /// <summary>
        /// Wrapped model element; every property and command path here reads through it, and the
        /// getters dereference it without a null test, so an instance is only usable once this
        /// field holds a RoleMappedElement.
        /// </summary>
        private GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement _modelElement; /*RoleMappedElement model element that is visualized by the tagstree*/
        private static string _totalPages; /*Calculated total pages for current document*/


        /// <summary>
        /// Constructor for StructureElementViewModel object that represents a RoleMappedElement Model object
        /// </summary>
        public StructureElementViewModel(Infrastructure.Interfaces.IStructureElement modelElement, Infrastructure.Interfaces.IStructureViewModel parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "StructureElementViewModel", "Begin");

            // The base-class flag escapeChangeViewModel is raised only around this initial
            // assignment and cleared right after, so it is set only while the constructor assigns
            // the wrapped element.
            escapeChangeViewModel = true;
            // The "as" cast gives null for anything that is not a RoleMappedElement, and the
            // setter then leaves the field unset, so the back-link assignment below needs the
            // argument to be a RoleMappedElement.
            this.StructureElement = modelElement as Infrastructure.RoleMappedElement;
            escapeChangeViewModel = false;

            // Links the model element back to this view model, so code that holds the model
            // element can reach its tree node.
            _modelElement.ViewModel = this;



            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "StructureElementViewModel", "Finish");
        }


        /// <summary>
        /// Creates commands available in this class
        /// </summary>
        static StructureElementViewModel()
        {
            // Runs once, before the type is first used. The commands it creates are static and
            // shared by every instance, which is why their handlers look up the current selection
            // instead of using "this".
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "StructureElementViewModel", "Begin");

            #region Init Commands
            RenameCommand = new DelegateCommand<string>(Rename, CanRename);
            TagSimilarCommand = new DelegateCommand(TagSimilarConvert, CanTagSimilar);
            CalculateBoundingBoxCommand = new DelegateCommand(CalculateBoundingBox, CanCalculateBoundingBox);
            ShowTableEditiorCommand = new DelegateCommand(ShowTableEditior, CanShowTableEditior);
            // This command is guarded by CanMerge, while CanMergeCellsByRow is what MenuOptions
            // uses to decide whether the Merge Cells By Row entry is present in the menu at all.
            MergeCellsByRowCommand = new DelegateCommand(_MergeCellsByRow, CanMerge);
            AddActualTextCommand = new DelegateCommand(AddActualText, CanAddActualText);
            // Alt text uses the same predicate as actual text, so both entries are enabled under
            // one condition: every selected item is a StructureElementViewModel with an element.
            AddAltTextCommand = new DelegateCommand(AddAltText, CanAddActualText);
            RepresentContentCommand = new DelegateCommand(() =>
            {

            }, CanAddActualText);

            // Whenever the table editor's visibility changes, the single selected element is
            // reselected. The false argument makes Prism hold the subscription weakly rather than
            // keeping the delegate alive.
            DocumentFactory.TheEventAggregator.GetEvent<ChangeVisibleTableEditorCompositPresentation>().Subscribe(OnChangedTableIsVisibleChanged, false);


            #endregion

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "StructureElementViewModel", "Finish");

        }

        /// <summary>
        /// Gets or sets the caption for the object
        /// </summary>
        [Browsable(false)]
        public override string Caption
        {
            get
            {
                // The caption shown in the tree is simply the element type, so renaming the
                // caption renames the tag type.
                return this.Type;
            }
            set
            {

                // The new type is written between a true and a false publication of the
                // properties-panel focus event, so subscribers observe the change taking place
                // between the two notifications.
                DocumentFactory.TheEventAggregator.GetEvent<PropertiesPanelFocusCompositePresentationEvent>().Publish(true);
                this.Type = value;
                DocumentFactory.TheEventAggregator.GetEvent<PropertiesPanelFocusCompositePresentationEvent>().Publish(false);
                // The Type setter already raises Type; Caption reads from Type, so it needs its
                // own notification for bindings on Caption to refresh.
                base.RaisePropertyChanged(() => Caption);
            }
        }

        /// <summary>
        /// Gets the tooltip for the current model element
        /// </summary>
        [Browsable(false)]
        public override string ToolTip
        {
            get
            {
                return this.Type;
            }
        }

        /// <summary>
        /// Gets the image to show for a StructureElement embedded in the Object Panel
        /// </summary>
        [Browsable(false)]
        public override ImageSource Image
        {
            get
            {
                // This is a cache of bitmaps keyed by relative image path, created on first read,
                // so each distinct path is loaded into a BitmapImage once and reused afterwards.
                if (_image == null)
                {
                    _image = new Dictionary<string, BitmapImage>();

                }

                string _imageFile = "";
                // The heading check comes before the role-map switch. A tag that the model
                // recognises as a heading gets the heading icon whatever its role mapping is.
                if (_modelElement.ModelElement is ITag && _modelElement.ModelElement.GetModel().IsHeadingTag((_modelElement.ModelElement as ITag).GetTagTypeName(), true))
                {
                    _imageFile = "../Images/GenHeading.png";
                }
                else
                {
                    // Otherwise the icon follows the standard type the tag is role-mapped to. For
                    // example, a custom "Cell" tag mapped to "TD" shows the TD icon, and anything
                    // outside the five listed types gets the generic tag icon.
                    switch (_modelElement.RoleMappedToType)
                    {
                        case "TH":
                            _imageFile = "../Images/TH16x16.png";
                            break;
                        case "TD":
                            _imageFile = "../Images/TD16x16.png";
                            break;
                        case "TR":
                            _imageFile = "../Images/TR16x16.png";
                            break;
                        case "Table":
                            _imageFile = "../Images/Table16x16.png";
                            break;
                        case "Link":
                            _imageFile = "../Images/link.png";
                            break;
                        default:
                            _imageFile = "../Images/Tag.png";
                            break;
                    }
                }
                // A bitmap is created only on a cache miss; later reads for the same path return
                // the stored instance.
                if (!_image.Keys.Contains(_imageFile))
                {
                    _image[_imageFile] = new BitmapImage(new Uri(_imageFile, UriKind.RelativeOrAbsolute));
                }

                return _image[_imageFile];

            }
        }

        /// <summary>
        /// Gets or sets the current StructureElement used in this ViewModel
        /// </summary>
        [Browsable(false)]
        public override Infrastructure.Interfaces.IStructureElement StructureElement
        {
            get
            {
                return _modelElement;
            }
            set
            {
                // Null, the element already held, and values of any other IStructureElement type
                // are ignored without raising a notification.
                if (_modelElement != value && value is Infrastructure.RoleMappedElement)
                {

                    Infrastructure.RoleMappedElement modelElement = value as Infrastructure.RoleMappedElement;
                    _modelElement = modelElement;
                    base.RaisePropertyChanged(() => StructureElement);
                }


            }
        }

        /// <summary>
        /// Property Retrieves the Type of the RoleMappedElement
        /// </summary>
        [Browsable(false)]
        public string Type
        {
            get
            {
                return _modelElement.Type;
            }
            set
            {


                // Unlike the other setters, this one does not compare with the current value, so
                // assigning the same type still writes it and raises Type.
                if (_modelElement != null)
                {
                    _modelElement.Type = value;
                    base.RaisePropertyChanged(() => Type);
                }


            }
        }

        /// <summary>
        /// Gets or sets the title for te current TagElement
        /// </summary>
        public string Title
        {
            get
            {
                return _modelElement.Title;
            }
            set
            {
                // The setter writes and notifies only when the value actually changes; a null
                // element makes it a no-op. The AltText, ActualText, ExpansionText, Language and
                // RoleMappedToType setters follow the same pattern.
                if (_modelElement != null && _modelElement.Title != value)
                {
                    _modelElement.Title = value;
                    base.RaisePropertyChanged(() => Title);
                }


            }
        }

        /// <summary>
        /// Gets or sets the alternate title for the current TagElement
        /// </summary>
        public string AltText
        {
            get
            {
                return _modelElement.AltText;
            }
            set
            {
                if (_modelElement != null && _modelElement.AltText != value)
                {
                    _modelElement.AltText = value;
                    base.RaisePropertyChanged(() => AltText);
                }

            }
        }

        /// <summary>
        /// Gets or sets the actual text for the current TagElement
        /// </summary>
        public string ActualText
        {
            get
            {
                return _modelElement.ActualText;
            }
            set
            {
                if (_modelElement != null && _modelElement.ActualText != value)
                {
                    _modelElement.ActualText = value;
                    base.RaisePropertyChanged(() => ActualText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the expanded text for the current TagElement
        /// </summary>
        public string ExpansionText
        {
            get
            {
                return _modelElement.ExpansionText;
            }
            set
            {
                if (_modelElement != null && _modelElement.ExpansionText != value)
                {
                    _modelElement.ExpansionText = value;
                    base.RaisePropertyChanged(() => ExpansionText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the language attr for the current TagElement
        /// </summary>
        public string Language
        {
            get
            {
                return _modelElement.Language;
            }
            set
            {
                if (_modelElement != null && _modelElement.Language != value)
                {
                    _modelElement.Language = value;
                    base.RaisePropertyChanged(() => Language);
                }
            }
        }

        /// <summary>
        /// Gets the /RoleMappedToType value of the current RoleMappedElement
        /// </summary>
        public string RoleMappedToType
        {
            get
            {
                return _modelElement.RoleMappedToType;
            }
            set
            {
                // The role mapping feeds both the tree icon (Image) and IsElementHeading, so
                // changing it can turn an element into or out of a heading for Tag Similar.
                if (_modelElement != null && _modelElement.RoleMappedToType != value)
                {
                    _modelElement.RoleMappedToType = value;
                    base.RaisePropertyChanged(() => RoleMappedToType);
                }
            }
        }

        #endregion

        #region Commands


        /// <summary>
        /// Command used to rename the tag
        /// </summary>
        public static ICommand RenameCommand { get; private set; }

        /// <summary>
        /// Gets the special operations that are available for this tag
        /// </summary>
        [Browsable(false)]
        public override List<Operation> MenuOptions
        {
            get
            {
                // The fixed part of the menu is built only once: the base options, followed by Tag
                // Similar and a Represent Content submenu whose two children set actual text or
                // alt text.
                if (_operations == null)
                {
                    _operations = base.MenuOptions;

                    // Bound to Ctrl+Shift+F5 with access key N.
                    Operation tagsimilar = new Operation(Operations.TagSimilar)
                    {
                        Command = TagSimilarCommand,
                        AccessKey = "N",
                        Modifiers = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F5,
                        Shortcut = "(Ctrl+Shift+F5)",
                        Image = new BitmapImage(new Uri("Images/TagSimilar.png", UriKind.RelativeOrAbsolute)),
                        ToolTip = RibbonButtons.TagSimilarToolTip

                    };
                    // Represent Content acts as a parent entry; the actual-text and alt-text
                    // operations are added as its children below rather than to the top-level
                    // list.
                    Operation reprFont = new Operation(Operations.RepresentContent);
                    reprFont.Command = RepresentContentCommand;
                    reprFont.Image = new BitmapImage(new Uri("Images/OtherAnnotation.png", UriKind.RelativeOrAbsolute));
                    Operation AsActualText = new Operation(Operations.AsActualText)
                    {
                        Command = AddActualTextCommand,
                        AccessKey = "X",
                        Modifiers = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F2,
                        Shortcut = "(Ctrl+Shift+F2)",
                        Image = new BitmapImage(new Uri("Images/OtherAnnotation.png", UriKind.RelativeOrAbsolute)),
                        ToolTip = RibbonButtons.AsActualTextToolTip

                    };
                    Operation AsAltText = new Operation(Operations.AsAltText)
                    {
                        Command = AddAltTextCommand,
                        AccessKey = "Y",
                        Modifiers = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F3,
                        Shortcut = "(Ctrl+Shift+F3)",
                        Image = new BitmapImage(new Uri("Images/OtherAnnotation.png", UriKind.RelativeOrAbsolute)),
                        ToolTip = RibbonButtons.AsAltTextToolTip
                    };

                    reprFont.Children.Add(AsActualText);
                    reprFont.Children.Add(AsAltText);

                    _operations.Add(tagsimilar);
                    _operations.Add(reprFont);

                }

                // This part runs on every read. It syncs the highlight check state and adds or
                // removes the selection-dependent entries, so the menu reflects the selection at
                // the moment it is opened.
                if (_operations != null)
                {
                    // The Highlight Content entry's check mark mirrors
                    // MultipleSelectionService.EnableHighLightContent each time the menu is read.
                    Operation highlightContent = _operations.Where(oo => oo.Text == Operations.HighlightContent).FirstOrDefault();
                    if (highlightContent != null)
                    {
                        highlightContent.IsChecked = MultipleSelectionService.EnableHighLightContent;

                    }

                    #region Check if Operation should be added or removed
                    // Each of the three checks drives one entry: it is added when the check is
                    // true and the entry is missing, and removed when the check is false and the
                    // entry is present. Repeated reads therefore never duplicate an entry.
                    bool calcBoundingBox = CanCalculateBoundingBox();
                    bool showtableEditor = CanShowTableEditior();
                    bool mergeCellsByRow = CanMergeCellsByRow();

                    if (_operations.Any(op => op.Text == Operations.MergeCellsByRow))
                    {
                        if (!mergeCellsByRow)
                        {
                            _operations.Remove(_operations.FirstOrDefault(op => op.Text == Operations.MergeCellsByRow));
                        }
                    }
                    else
                    {
                        if (mergeCellsByRow)
                        {
                            // The merge-by-row entry goes directly after Merge Tag and borrows its
                            // icon. For example, if Merge Tag is at index 3, the new entry is
                            // inserted at index 4.
                            Operation mergeTag = _operations.Where(oo => oo.Text == Operations.MergeTag).FirstOrDefault();
                            int indx = _operations.IndexOf(mergeTag) + 1;
                            Operation mergeRowCells = new Operation(Operations.MergeCellsByRow)
                            {
                                Command = MergeCellsByRowCommand,
                                ToolTip = RibbonButtons.MergeCellsByRow,
                                AccessKey = "I",
                                Image = mergeTag.Image
                            };
                            _operations.Insert(indx, mergeRowCells);
                        }
                    }

                    // The bounding-box entry is appended at the end, so its position relative to
                    // the table-editor entry depends on which one became available first.
                    if (_operations.Any(op => op.Text == Operations.CalculateBoundingBox))
                    {
                        if (!calcBoundingBox)
                        {
                            _operations.Remove(_operations.FirstOrDefault(op => op.Text == Operations.CalculateBoundingBox));
                        }
                    }
                    else
                    {
                        if (calcBoundingBox)
                        {
                            Operation calcBoundingBoxOperation = new Operation(Operations.CalculateBoundingBox)
                            {
                                Command = CalculateBoundingBoxCommand,
                                AccessKey = "Z",
                                Modifiers = ModifierKeys.Control,
                                Key = Key.F5,
                                Shortcut = "(Ctrl+F5)",
                                Image = new BitmapImage(new Uri("Images/CalculateBoundingBox.png", UriKind.RelativeOrAbsolute)),
                                ToolTip = RibbonButtons.CalculateBBoxToolTip

                            };
                            _operations.Add(calcBoundingBoxOperation);
                        }
                    }

                    if (_operations.Any(op => op.Text == Operations.ShowTableEditor))
                    {
                        if (!showtableEditor)
                        {
                            _operations.Remove(_operations.FirstOrDefault(op => op.Text == Operations.ShowTableEditor));
                        }
                    }
                    else
                    {
                        if (showtableEditor)
                        {
                            Operation showTableEditor = new Operation(Operations.ShowTableEditor);
                            // The check state records whether the table tools were showing when
                            // the entry was created; later reads do not update it.
                            showTableEditor.IsChecked = DocumentFactory.ShowTableTools;
                            showTableEditor.Command = ShowTableEditiorCommand;
                            showTableEditor.AccessKey = "N";
                            showTableEditor.Key = Key.F1;
                            showTableEditor.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                            showTableEditor.Shortcut = "(Ctrl+Shift+F1)";
                            showTableEditor.Image = new BitmapImage(new Uri("Images/TableEditor.png", UriKind.RelativeOrAbsolute));
                            showTableEditor.ToolTip = RibbonButtons.TableEditorToolTip;
                            _operations.Add(showTableEditor);
                        }
                    }
                    #endregion
                }

                return _operations;
            }
        }

        /// <summary>
        /// Returns the logical text contained in //ActualText, //Alt or //E
        /// </summary>
        public override string LogicalText
        {
            get
            {
                // Priority is Alt, then ActualText, then Expansion. An element flagged for Alt
                // returns its alt text even if ActualText is also set. A flagged entry whose value
                // is null returns an empty string, and null is returned only when none of the
                // three flags is set.
                string _text = null;
                if (_modelElement != null)
                {
                    if (_modelElement.HasAltText)
                    {
                        _text = _modelElement.AltText ?? string.Empty;
                    }
                    else if (_modelElement.HasActualText)
                    {
                        _text = _modelElement.ActualText ?? string.Empty;
                    }
                    else if (_modelElement.HasExpansionText)
                    {
                        _text = _modelElement.ExpansionText ?? string.Empty;
                    }
                }

                return _text;
            }
        }

        /// <summary>
        /// Return true if element has //A or //ActualText or //E
        /// </summary>
        public override bool HasLogicalText
        {
            get
            {
                bool hasLogicalText = false;
                if (_modelElement != null)
                {
                    // True when any of the three logical-text flags is set, independent of whether
                    // the matching string is empty.
                    hasLogicalText = _modelElement.HasAltText || _modelElement.HasActualText || _modelElement.HasExpansionText;
                }

                return hasLogicalText;
            }
        }

        /// <summary>
        /// CanRename command 
        /// </summary>
        private static bool CanRename(string arg)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanRename", "Begin");

            bool isElementName = false;

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanRename", "Finish");

            return isElementName;
        }

        /// <summary>
        /// Renames the tag Type
        /// </summary>
        private static void Rename(string obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "Rename", "Begin");

            // Only the first selected item is renamed, and only if it is a
            // StructureElementViewModel; any other selected items keep their type.
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {

                    var structureItem = multiSelection.SelectedItems.FirstOrDefault() as StructureElementViewModel;
                    if (structureItem != null)
                    {
                        structureItem.Type = obj;
                    }
                }
            }


            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "Rename", "Finish");

        }

        /// <summary>
        /// Command used to issue calculation of bounding box of the selected sized element
        /// </summary>
        public static DelegateCommand CalculateBoundingBoxCommand { get; private set; }

        /// <summary>
        /// The actual calculation used to set calculated values for the  structure element
        /// </summary>
        private static void CalculateBoundingBox()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CalculateBoundingBox", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {

                    // The selection is copied to a list, so the loop does not iterate the live
                    // selection collection.
                    List<IStructureViewModel> structureItems = multiSelection.SelectedItems.ToList();
                    if (structureItems != null && structureItems.Count > 0)
                    {
                        foreach (IStructureViewModel item in structureItems)
                        {
                            // Items whose element is not a SizedElement are skipped silently, so a
                            // mixed selection updates only the sized ones.
                            if (item.StructureElement != null && item.StructureElement is Infrastructure.SizedElement)
                            {
                                InternalModelUtil.PDFRect pdfRect = new InternalModelUtil.PDFRect();
                                // Each element gets its own undo batch named after the operation,
                                // instead of one batch for the whole selection.
                                using (new UndoBatch(item.StructureElement as ISupportsUndo, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CalculateBoundingBox, false))
                                {
                                    // Accumulates the union of the element's contents' boxes into
                                    // pdfRect, starting from a default rectangle, and stores the
                                    // result in its string form as the element's bounding box.
                                    InternalModelUtil.CalculateBBoxUnion((item.StructureElement.ModelElement as IEnumerableModelElement), ref pdfRect, true);
                                    (item.StructureElement as Infrastructure.SizedElement).BoundingBox = pdfRect.ToString();
                                }
                            }
                        }
                    }
                }
            }


            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CalculateBoundingBox", "Finish");

        }

        /// <summary>
        /// Verifies if the current selection contains a structure element that has coordinates attached to it
        /// </summary>
        /// <returns></returns>
        private static bool CanCalculateBoundingBox()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanCalculateBoundingBox", "Begin");

            bool isSized = false;

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {
                    // Every selected item must hold a SizedElement; a single unsized item, or an
                    // empty selection, leaves the command unavailable.
                    isSized = multiSelection.SelectedItems.ToList().TrueForAll(delegate(IStructureViewModel item)
                                        {
                                            return item.StructureElement is GarsaNex.LanteTro.PDF.Infrastructure.SizedElement;
                                        });

                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanCalculateBoundingBox", "Finish");

            return isSized;
        }

        /// <summary>
        /// Command used to merge the selected cells of each row
        /// </summary>
        public static DelegateCommand MergeCellsByRowCommand { get; protected set; }

        /// <summary>
        /// Merges the content of the selected cells of each row into the first selected cell of that row
        /// </summary>
        public static void _MergeCellsByRow()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "_MergeCellsByRow", "Begin");

            // Available only in advanced mode; otherwise an informational message is logged and
            // nothing changes.
            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    if (TagsRootViewModel.CurrentTagRoot != null)
                    {
                        var multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                        // At least two items must be selected, since a single cell has nothing to
                        // merge into.
                        if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 1)
                        {
                            // Items are ordered by TreePath, so within each parent the first item
                            // taken below is the one with the lowest TreePath value.
                            List<IStructureViewModel> items = multiSelection.SelectedItems.ToList().OrderBy(l => l.TreePath).ToList();
                            // Each distinct parent is handled separately; for cells this means one
                            // merge per row, and cells in different rows are never merged
                            // together.
                            var parentItems = items.Select(a => a.Parent).Distinct().ToList();
                            // All rows are merged inside one undo batch on the tag root, so a
                            // single undo reverts the whole merge.
                            using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.MergeCellsByRow, false))
                            {

                                foreach (IStructureViewModel item in parentItems)
                                {

                                    // The first selected cell of this parent becomes the target
                                    // that receives the other cells' content.
                                    var firstItem = items.Where(a => a.Parent == item).FirstOrDefault() as StructureElementAbstractViewModel;
                                    if (firstItem != null)
                                    {
                                        FilterHelper filterHelper = DocumentFactory.GetDocument().SelectionFilterHelper;
                                        // EscapeFiltering is switched on while cells are moved and
                                        // detached, then switched off again after this row is
                                        // done.
                                        if (filterHelper != null) filterHelper.EscapeFiltering = true;

                                        var anotherList = items.Where(a => a.Parent == item).ToList();
                                        // The selection is cleared before the other cells are
                                        // detached, so no removed item stays in the selection
                                        // service.
                                        multiSelection.Clear();
                                        anotherList.Remove(firstItem);

                                        anotherList.ForEach(delegate(IStructureViewModel v)
                                        {
                                            // For each other cell, its children are dropped into
                                            // the target with Add position, the emptied cell is
                                            // detached, and the search event is told about it. For
                                            // example, if A, B and C are selected in one row, B's
                                            // and C's content ends up in A, and B and C are
                                            // removed.
                                            firstItem.Drop(v.Children.ToList<PropertyTools.IDragSource>(), PropertyTools.DropPosition.Add, false);
                                            v.Detach();
                                            DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(v);
                                        });

                                        firstItem.IsExpanded = true;
                                        firstItem.IsSelected = true;

                                        if (filterHelper != null) filterHelper.EscapeFiltering = false;
                                        firstItem.RaiseSelectionChanged();
                                    }

                                }
                            }
                            // After every row has been handled, the root raises one
                            // selection-changed notification for the final state.
                            TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged();
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not rethrown, so a failure part way through ends
                    // the command quietly.
                    LogManager.WriteMessage(ex);
                }
            }
            else
            {
                LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information, true);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "_MergeCellsByRow", "Finish");

        }

        /// <summary>
        /// Instance entry point that ignores "this" and merges whatever is currently selected in
        /// the tag root.
        /// </summary>
        public void MergeCellsByRow()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "MergeCellsByRow", "Begin");

            _MergeCellsByRow();

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "MergeCellsByRow", "Finish");
        }

        /// <summary>
        /// Verifies if the current selection contains only cells of the same table
        /// </summary>
        /// <returns></returns>
        private static bool CanMergeCellsByRow()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanMergeCellsByRow", "Begin");

            bool mergeable = true;
            // This assumes the tag root and its selection service exist; no null test is made
            // here.
            List<IStructureViewModel> items = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
            IStructureViewModel parentTable = null;
            IStructureViewModel table = null;
            // An empty selection leaves mergeable true, so MenuOptions then shows the merge-by-row
            // entry.
            if (items != null && items.Count > 0)
            {
                foreach (IStructureViewModel item in items)
                {
                    ElementType elementType = item.StructureElement.ModelElement.GetElementType();
                    // Only TD and TH items qualify; any other element type ends the check with
                    // false.
                    if (elementType == ElementType.TD || elementType == ElementType.TH)
                    {
                        table = CheckParentIsTable(item);
                    }
                    else
                    {
                        mergeable = false;
                    }
                    if (mergeable)
                    {
                        // Cells with no TableViewModel ancestor yield a null table and do not take
                        // part in the comparison.
                        if (table != null)
                        {
                            if (parentTable == null)
                            {
                                parentTable = table;
                            }
                            // All cells must share one table, compared by reference through the
                            // interface; for example, cells from two different tables make this
                            // false at the first cell of the second table.
                            mergeable = parentTable == table;
                        }
                    }
                    if (!mergeable)//Break
                    {
                        break;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanMergeCellsByRow", "Finish");

            return mergeable;
        }


        /// <summary>
        /// Command used to show the Table Editor
        /// </summary>
        public static DelegateCommand ShowTableEditiorCommand { get; private set; }

        /// <summary>
        /// The actual command used to show the table editor
        /// </summary>
        private static void ShowTableEditior()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "ShowTableEditior", "Begin");

            if (DocumentFactory.TheEventAggregator != null)
            {
                if (!DocumentFactory.ShowTableTools)
                {
                    // When the tools are hidden, the region name is published to show them, and
                    // selected-items-changed is raised so the editor picks up the current
                    // selection. When they are shown, the region is hidden instead.
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish("TableToolsRegion");
                    TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.RaiseSelectedItemsChanged();
                }
                else
                {
                    DocumentFactory.TheEventAggregator.GetEvent<HideRegionCompositPresentation>().Publish("TableToolsRegion");

                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "ShowTableEditior", "Finish");

        }




        /// <summary>
        /// Initiantes a new selection of the same structure element when the table editor is changed from invisible to visible
        /// </summary>
        /// <param name="tableIsVisible"></param>
        private static void OnChangedTableIsVisibleChanged(bool tableIsVisible)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "OnChangedTableIsVisibleChanged", "Begin");

            // The visibility argument is not consulted. The first selected element, if any, is
            // reselected either way.
            StructureElementViewModel sve = GetOnlySelectedStructure();
            if (sve != null)
            {
                // Setting IsSelected to false and then true forces the selection logic to run
                // again for the same element, with IsUserSelected also set to true.
                sve.IsSelected = false;
                sve.IsSelected = sve.IsUserSelected = true;
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "OnChangedTableIsVisibleChanged", "Finish");

        }

        /// <summary>
        /// Verifies if the current selection contains only elements from a single table
        /// </summary>
        /// <returns></returns>
        private static bool CanShowTableEditior()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanShowTableEditior", "Begin");

            // Same scheme as CanMergeCellsByRow, but it also accepts tables, rows and head, body
            // and foot groups. An empty selection leaves the result true.
            bool Shown = true;
            List<IStructureViewModel> items = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
            IStructureViewModel parentTable = null;
            IStructureViewModel table = null;
            if (items != null && items.Count > 0)
            {
                foreach (IStructureViewModel item in items)
                {
                    ElementType elementType = item.StructureElement.ModelElement.GetElementType();
                    if (elementType == ElementType.Table)
                    {
                        // A Table item counts as its own table, so selecting a table together with
                        // its cells passes only if the cells' ancestor TableViewModel is that same
                        // object.
                        table = item;

                    }
                    else if (elementType == ElementType.TR || elementType == ElementType.TH || elementType == ElementType.TD || elementType == ElementType.TFoot || elementType == ElementType.THead || elementType == ElementType.TBody)
                    {
                        table = CheckParentIsTable(item);
                    }
                    else
                    {
                        Shown = false;
                    }
                    if (Shown)
                    {
                        if (table != null)
                        {
                            if (parentTable == null)
                            {
                                parentTable = table;
                            }
                            // Reference comparison: items from two separate tables, or a non-table
                            // item anywhere in the selection, make the editor unavailable.
                            Shown = parentTable == table;
                        }
                    }
                    if (!Shown)//Break
                    {
                        break;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanShowTableEditior", "Finish");

            return Shown;
        }

        /// <summary>
        /// Check if the parent of the specified element is a table
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static IStructureViewModel CheckParentIsTable(IStructureViewModel element)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CheckParentIsTable", "Begin");

            IStructureViewModel tableParent = null;
            // Walks up the parent chain recursively and returns the nearest ancestor whose view
            // model class is TableViewModel, or null after reaching the top without finding one.
            // The check uses the view model class, not the element type.
            if (element.Parent != null)
            {
                if (element.Parent is TableViewModel)
                {
                    ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CheckParentIsTable", "Finish");

                    return tableParent = element.Parent;
                }
                else
                {
                    tableParent = CheckParentIsTable(element.Parent);
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CheckParentIsTable", "Finish");

            return tableParent;
        }

        /// <summary>
        /// Applies a structure element found multiple times for the selected
        /// </summary>
        public static DelegateCommand TagSimilarCommand { get; private set; }

        /// <summary>
        /// Gets the structure selection service used for this ITreeRoot
        /// </summary>
        internal static ModelElementSelectionHandler SelectionHandler
        {
            get
            {
                // Fetches the active handler on each access rather than caching it, so it follows
                // whichever handler is active at the time.
                return ModelElementSelectionHandler.GetActiveInstance();
            }
        }

        /// <summary>
        /// Retrieves the current total pages for the selected document
        /// </summary>
        public static string TotalPages
        {
            get
            {
                // Computed from the model each time: an empty string when no document is open,
                // otherwise the page count as text.
                if (DocumentFactory.GetDocument() == null)
                {
                    return string.Empty;
                }
                return DocumentFactory.GetDocument().ModelDocument.GetModel().GetNumberOfPages().ToString();
            }
            set
            {
                _totalPages = value;
            }
        }

        /// <summary>
        /// Converts all similar instances of text similary tagged with the current converted to the current tag
        /// </summary>
        public static void TagSimilarConvert()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "TagSimilarConvert", "Begin");

            if (SelectionHandler != null)
            {
                int TotalPages_i;
                // An empty TotalPages leaves TotalPages_i at 0.
                int.TryParse(TotalPages, out TotalPages_i);

                int currentPage = 0;
                // Only the last entry's key survives the loop. int.TryParse sets the result to 0
                // when a key does not parse, so a non-numeric last key gives page 0.
                foreach (DictionaryEntry eleme in SelectionHandler.CurrentlySelectedElements())
                {
                    int.TryParse(eleme.Key.ToString(), out currentPage);
                }

                int _pageFrom = 0, _pageTo = 0;
                bool isConfirmed = false;
                bool _rangePages = false;
                // The dialog defaults to the page after the last selected one, through the end of
                // the document. For example, with 12 pages and last key 4, it opens with 5 to 12.
                // isConfirmed is read right after Raise returns, so the callback must have run by
                // then for anything to happen.
                TagSimilarActionRequest.Raise(new TagSimilarPanel()
                                    {
                                        Pages = TotalPages_i,
                                        PageFrom = currentPage + 1,
                                        PageTo = TotalPages_i
                                    },
                                        cb =>
                                        {
                                            _pageFrom = cb.PageFrom;
                                            _pageTo = cb.PageTo;
                                            _rangePages = cb.RangePages;
                                            isConfirmed = cb.Confirmed;
                                        }
                                    );


                if (isConfirmed)
                {
                    if (DocumentFactory.IsAdvanced)
                    {
                        try
                        {
                            PDFDocument document = DocumentFactory.GetDocument();
                            // Busy state is set for the duration of the conversion.
                            UiServices.SetBusyState();

                            GarsaNex.LanteTro.PDF.Infrastructure.FilterHelper filterHelper = document != null ? document.SelectionFilterHelper : null;
                            // The document's EnableIndividualParents value is saved and switched
                            // off, and EscapeFiltering is switched on. Both are put back at the
                            // end of the try block.
                            bool enableIndParents = false;
                            if (document != null)
                            {
                                enableIndParents = document.EnableIndividualParents;
                                document.EnableIndividualParents = false;
                            }
                            if (filterHelper != null) filterHelper.EscapeFiltering = true;
                            StructureElementViewModel currentElement = GetOnlySelectedStructure();
                            if (currentElement != null)
                            {
                                // Only a selected heading starts the conversion; any other element
                                // just ends up reselected.
                                if (currentElement.IsElementHeading())
                                {
                                    // If the heading's own text is all capitals, candidate text
                                    // must be all capitals too; otherwise case is ignored.
                                    bool IsAllCAPS_ = IsAllCAPS(currentElement);
                                    // Uses the first font found in the heading's content; a
                                    // heading with no font content (-1) converts nothing.
                                    int fontId = GetUsedFont(currentElement);
                                    if (fontId != -1 && TagsRootViewModel.CurrentTagRoot != null)
                                    {
                                        List<GarsaNex.LanteTro.PDF.Infrastructure.FontElement> fonts = DocumentFactory.GetDocument().Fonts.ToList<GarsaNex.LanteTro.PDF.Infrastructure.FontElement>();
                                        GarsaNex.LanteTro.PDF.Infrastructure.FontElement font = fonts.FirstOrDefault(f => f.ID == fontId);
                                        // Every font that FontEquals treats as the same as the
                                        // heading's font is collected, so text set in an
                                        // equivalent font under another ID also matches.
                                        List<int> fontids = fonts.Where(f => GarsaNex.LanteTro.PDF.Infrastructure.FontHelper.FontEquals(f, font)).Select(f => f.ID).ToList();

                                        // Each list is a run of consecutive elements using one of
                                        // those fonts, as found from the tag root.
                                        IList<IList<IStructureViewModel>> lists = TagsRootViewModel.CurrentTagRoot.FindConsuctiveElemetnsWithFont(fontids, false);

                                        using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.TagSimilar, false))
                                        {
                                            List<IStructureViewModel> outP = new List<IStructureViewModel>();

                                            foreach (IList<IStructureViewModel> item in lists)
                                            {

                                                // A run is considered only if at least one of its
                                                // members is a font-content text run inside the
                                                // chosen page range.
                                                if (item.Any(c => c is TextRunViewModel && (c as TextRunViewModel).IsFontContent() && InPageRange(_rangePages, _pageFrom, _pageTo, c as StructureElementAbstractViewModel)))
                                                {


                                                    // The run is copied so that siblings can be removed
                                                    // from the copy while the original is still being
                                                    // grouped.
                                                    List<IStructureViewModel> lsts = item.ToList();

                                                    //Remove "Sections" which already have a heading

                                                    foreach (var group in item.GroupBy(v => v.Parent))
                                                    {
                                                        // Members whose parent chain already has an element
                                                        // of the heading's type are dropped. For example,
                                                        // when converting to H2, text already inside an H2
                                                        // is left alone.
                                                        if (IsParentSameHeadingAsCurrent(group.Key, currentElement))
                                                        {
                                                            //remove siblings from list
                                                            group.ToList().ForEach(v => lsts.Remove(v));
                                                        }
                                                    }

                                                    if (lsts.Count > 0)
                                                    {

                                                        if (IsAllCAPS_)
                                                        {
                                                            // One non-capitals member skips the whole run when
                                                            // the source heading is all capitals.
                                                            if (lsts.Any(txt => !IsAllCAPS(txt)))
                                                            {
                                                                continue;
                                                            }
                                                        }

                                                        // Wraps the remaining members in a new heading of
                                                        // the same type and collects every view model it
                                                        // changes into outP.
                                                        CreateHeadingAsParent(currentElement, lsts, ref outP);
                                                    }

                                                }
                                            }
                                            // All changed elements are published together as one
                                            // batch event once every run has been processed.
                                            if (DocumentFactory.TheEventAggregator != null) DocumentFactory.TheEventAggregator.GetEvent<GarsaNex.LanteTro.PDF.Infrastructure.Behaviors.BatchProcessOccurredCompositePresentationEvent>().Publish(outP);
                                        }
                                    }
                                }
                                // The selection is reset to the original heading, so the user ends
                                // where they started.
                                currentElement.MultipleSelectionService.Clear();
                                currentElement.IsSelected = true;
                                currentElement.RaiseSelectionChanged();
                            }
                            if (filterHelper != null) filterHelper.EscapeFiltering = false;
                            if (document != null) document.EnableIndividualParents = enableIndParents;
                        }
                        catch (Exception ex)
                        {
                            LogManager.WriteMessage(ex);
                        }

                    }
                    else
                    {
                        LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information, true);
                    }
                }

            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "TagSimilarConvert", "Finish");


        }

        /// <summary>
        /// Checks whether the item has a heading among its ancestors
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool IsParentHeading(Infrastructure.Interfaces.IStructureViewModel c, ref int index)
        {
            // Walks from c to the root, counting non-heading StructureElementViewModel ancestors
            // since the last heading. At each heading, that count plus one is added to index. For
            // example, Div, Div, H5 gives index 3. The return value is the heading state of the
            // topmost StructureElementViewModel examined.
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsParentHeading", "Begin");

            bool isHeading = false;
            int _index = 0;
            while (c != null)
            {
                var structure = c as StructureElementViewModel;
                if (structure != null)
                {
                    isHeading = structure.IsElementHeading();
                    if (!isHeading)
                    {
                        _index++;
                    }
                    else
                    {
                        index = index + _index + 1;
                        _index = 0;// fe H5 -> Div -> Div -> Text
                    }
                }
                c = c.Parent;
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsParentHeading", "Finish");

            return isHeading;
        }

        /// <summary>
        /// Check if current tag is in page range
        /// </summary>
        /// <param name="_rangePage"></param>
        /// <param name="_pageFrom"></param>
        /// <param name="_pageTo"></param>
        /// <param name="vm"></param>
        /// <returns></returns>
        private static bool InPageRange(bool _rangePage, int _pageFrom, int _pageTo, StructureElementAbstractViewModel vm)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "InPageRange", "Begin");

            bool returnvalue = false;

            // Without range mode every element passes. In range mode only text runs are checked,
            // and any other view model fails.
            if (!_rangePage)
            {
                returnvalue = true;
            }
            else if (vm is TextRunViewModel)
            {
                // The element's page number is zero-based and shifted to one-based. For example,
                // PageNumber 4 is page 5, which passes for the range 3 to 5.
                int page = (vm.StructureElement as BasicElement).PageNumber + 1;
                if (page >= _pageFrom && page <= _pageTo)
                {
                    returnvalue = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "InPageRange", "Finish");

            return returnvalue;

        }

        /// <summary>
        /// Conver similar
        /// </summary>
        public static void ConvertSimilar()
        {
            // Same conversion as TagSimilarConvert, but without the page dialog: every same-font
            // run in the document is a candidate.
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "ConvertSimilar", "Begin");

            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    PDFDocument document = DocumentFactory.GetDocument();
                    UiServices.SetBusyState();

                    GarsaNex.LanteTro.PDF.Infrastructure.FilterHelper filterHelper = document != null ? document.SelectionFilterHelper : null;
                    bool enableIndParents = false;
                    if (document != null)
                    {
                        enableIndParents = document.EnableIndividualParents;
                        document.EnableIndividualParents = false;
                    }
                    if (filterHelper != null) filterHelper.EscapeFiltering = true;
                    StructureElementViewModel currentElement = GetOnlySelectedStructure();
                    if (currentElement != null)
                    {
                        if (currentElement.IsElementHeading())
                        {
                            bool IsAllCAPS_ = IsAllCAPS(currentElement);
                            int fontId = GetUsedFont(currentElement);
                            if (fontId != -1 && TagsRootViewModel.CurrentTagRoot != null)
                            {
                                List<GarsaNex.LanteTro.PDF.Infrastructure.FontElement> fonts = DocumentFactory.GetDocument().Fonts.ToList<GarsaNex.LanteTro.PDF.Infrastructure.FontElement>();
                                GarsaNex.LanteTro.PDF.Infrastructure.FontElement font = fonts.FirstOrDefault(f => f.ID == fontId);
                                List<int> fontids = fonts.Where(f => GarsaNex.LanteTro.PDF.Infrastructure.FontHelper.FontEquals(f, font)).Select(f => f.ID).ToList();

                                IList<IList<IStructureViewModel>> lists = TagsRootViewModel.CurrentTagRoot.FindConsuctiveElemetnsWithFont(fontids, false);

                                using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.TagSimilar, false))
                                {
                                    List<IStructureViewModel> outP = new List<IStructureViewModel>();
                                    foreach (IList<IStructureViewModel> item in lists)
                                    {

                                        if (item.Any(c => c is TextRunViewModel && (c as TextRunViewModel).IsFontContent()))
                                        {


                                            List<IStructureViewModel> lsts = item.ToList();

                                            //Remove "Sections" which already have a heading

                                            foreach (var group in item.GroupBy(v => v.Parent))
                                            {
                                                if (IsParentSameHeadingAsCurrent(group.Key, currentElement))
                                                {
                                                    //remove siblings from list
                                                    group.ToList().ForEach(v => lsts.Remove(v));
                                                }
                                            }

                                            if (lsts.Count > 0)
                                            {

                                                if (IsAllCAPS_)
                                                {
                                                    if (lsts.Any(txt => !IsAllCAPS(txt)))
                                                    {
                                                        continue;
                                                    }
                                                }

                                                CreateHeadingAsParent(currentElement, lsts, ref outP);
                                            }

                                        }
                                    }
                                    if (DocumentFactory.TheEventAggregator != null) DocumentFactory.TheEventAggregator.GetEvent<GarsaNex.LanteTro.PDF.Infrastructure.Behaviors.BatchProcessOccurredCompositePresentationEvent>().Publish(outP);
                                }
                            }
                        }
                        currentElement.MultipleSelectionService.Clear();
                        currentElement.IsSelected = true;
                        currentElement.RaiseSelectionChanged();
                    }
                    if (filterHelper != null) filterHelper.EscapeFiltering = false;
                    if (document != null) document.EnableIndividualParents = enableIndParents;
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex);
                }

            }
            else
            {
                LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information, true);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "ConvertSimilar", "Finish");


        }
        /// <summary>
        ///  Command used to set "&//ActualText=" for selected items
        /// </summary>
        public static DelegateCommand RepresentContentCommand { get; private set; }

        /// <summary>
        /// Command used to set /ActualText for the selected items
        /// </summary>
        public static DelegateCommand AddActualTextCommand { get; private set; }

        /// <summary>
        /// Command used to set /Alt for the selected items
        /// </summary>
        public static DelegateCommand AddAltTextCommand { get; private set; }

        /// <summary>
        /// Return true if tag can be added actual text
        /// </summary>      
        public static bool CanAddActualText()
        {
            // Every selected item must be a StructureElementViewModel holding an element; an empty
            // selection gives false.
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanAddActualText", "Begin");

            bool canAddAltText = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                GarsaNex.LanteTro.PDF.Infrastructure.MultipleSelection<IStructureViewModel> multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {

                    canAddAltText = multiSelection.SelectedItems.ToList().TrueForAll(delegate(IStructureViewModel ivm)
                    {
                        return ivm is StructureElementViewModel && ivm.StructureElement != null;
                    });
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanAddActualText", "Finish");

            return canAddAltText;
        }

        /// <summary>
        /// Apply /ActualText attribute to selected items
        /// </summary>
        public static void AddActualText()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "AddActualText", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                GarsaNex.LanteTro.PDF.Infrastructure.MultipleSelection<IStructureViewModel> multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {
                    List<IStructureViewModel> items = multiSelection.SelectedItems.ToList();
                    // The whole selection is converted inside one undo batch.
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.AsActualText, false))
                    {
                        string oldAlt = string.Empty, oldE = string.Empty;
                        bool altActive = false, eActive = false;

                        foreach (IStructureViewModel m in items)
                        {

                            if (m is StructureElementViewModel)
                            {
                                var element = m.StructureElement as Infrastructure.RoleMappedElement;
                                if (element != null)
                                {
                                    // The current Alt and E values and flags are saved, and all
                                    // three logical-text flags are cleared before the nested text
                                    // is collected. Alt and E are written back afterwards only if
                                    // they were active.
                                    oldAlt = element.AltText;
                                    oldE = element.ExpansionText;
                                    altActive = element.HasAltText;
                                    eActive = element.HasExpansionText;
                                    element.HasActualText = false;
                                    element.HasAltText = false;
                                    element.HasExpansionText = false;
                                }

                                var nestedElements = FindAndReplaceManager.GetNestedLogicalTextElements(m as StructureElementViewModel, false);
                                FindAndReplaceRange item = new FindAndReplaceRange(nestedElements);

                                // The collected text is accepted up to 65536 bytes in UTF-16,
                                // which is 32768 UTF-16 code units. For example, 40000 characters
                                // (80000 bytes) are rejected with a message, and the element keeps
                                // its flags cleared, apart from any Alt or E restored below.
                                if (Encoding.Unicode.GetByteCount(item.LogicalTextWithSpaces) <= 65536)
                                {

                                    (m as StructureElementViewModel).ActualText = string.Format(" {0} ", item.LogicalTextWithSpaces);

                                    // The collected text is stored with one space on each side,
                                    // for example " Chapter One ". Nested role-mapped elements
                                    // other than m then have all three flags cleared, so m alone
                                    // carries logical text for that content.
                                    foreach (var el in nestedElements)
                                    {
                                        if (m != el.LogicalViewModel &&
                                            el.LogicalViewModel is StructureElementViewModel &&
                                            el.LogicalViewModel.StructureElement is Infrastructure.RoleMappedElement)
                                        {
                                            GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement logicalElement = (GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement)el.LogicalViewModel.StructureElement;
                                            logicalElement.HasActualText = false;
                                            logicalElement.HasAltText = false;
                                            logicalElement.HasExpansionText = false;
                                        }
                                    }
                                }
                                else
                                {
                                    LogManager.WriteMessage(Messages.TagContentOutOfRange, EventLogEntryType.Information, true);
                                }

                                // Only text that was flagged before is written back; text that was
                                // unflagged is not restored.
                                if (element != null)
                                {
                                    if (altActive)
                                    {
                                        element.AltText = oldAlt;
                                    }
                                    if (eActive)
                                    {
                                        element.ExpansionText = oldE;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "AddActualText", "Finish");

        }

        /// <summary>
        /// Apply /Alt attribute to selected items
        /// </summary>
        public static void AddAltText()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "AddAltText", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                GarsaNex.LanteTro.PDF.Infrastructure.MultipleSelection<IStructureViewModel> multiSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multiSelection != null && multiSelection.SelectedItems != null && multiSelection.SelectedItems.Count > 0)
                {
                    List<IStructureViewModel> items = multiSelection.SelectedItems.ToList();
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.AsAltText, false))
                    {
                        string oldActual = string.Empty, oldE = string.Empty;
                        bool actualActive = false, eActive = false;

                        foreach (IStructureViewModel m in items)
                        {

                            if (m is StructureElementViewModel)
                            {
                                GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement element = m.StructureElement as GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement;
                                if (element != null)
                                {
                                    // Mirror of AddActualText: ActualText and E are saved and
                                    // written back if they were active, and the collected text
                                    // becomes /Alt, padded with a space on each side.
                                    oldActual = element.ActualText;
                                    oldE = element.ExpansionText;
                                    actualActive = element.HasActualText;
                                    eActive = element.HasExpansionText;
                                    element.HasActualText = false;
                                    element.HasAltText = false;
                                    element.HasExpansionText = false;
                                }

                                var nestedElements = FindAndReplaceManager.GetNestedLogicalTextElements(m as StructureElementViewModel, false);
                                FindAndReplaceRange item = new FindAndReplaceRange(nestedElements);

                                // Same UTF-16 limit of 65536 bytes as for actual text; longer
                                // content leaves the alt text unchanged and logs a message.
                                if (Encoding.Unicode.GetByteCount(item.LogicalTextWithSpaces) <= 65536)
                                {

                                    (m as StructureElementViewModel).AltText = string.Format(" {0} ", item.LogicalTextWithSpaces);

                                    foreach (var el in nestedElements)
                                    {
                                        if (m != el.LogicalViewModel &&
                                            el.LogicalViewModel is StructureElementViewModel &&
                                            el.LogicalViewModel.StructureElement is Infrastructure.RoleMappedElement)
                                        {
                                            GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement logicalElement = (GarsaNex.LanteTro.PDF.Infrastructure.RoleMappedElement)el.LogicalViewModel.StructureElement;
                                            logicalElement.HasActualText = false;
                                            logicalElement.HasAltText = false;
                                            logicalElement.HasExpansionText = false;
                                        }
                                    }
                                }
                                else
                                {
                                    LogManager.WriteMessage(Messages.TagContentOutOfRange, EventLogEntryType.Information, true);
                                }

                                if (element != null)
                                {
                                    if (actualActive)
                                    {
                                        element.ActualText = oldActual;
                                    }
                                    if (eActive)
                                    {
                                        element.ExpansionText = oldE;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "AddAltText", "Finish");

        }

        /// <summary>
        /// Checks c and every ancestor above it. It is true when a StructureElementViewModel there
        /// has a Type, or a role mapping, equal to the current element's Type. For example, for a
        /// current "H2", a parent "MyHead" mapped to "H2" counts.
        /// </summary>
        private static bool IsParentSameHeadingAsCurrent(Infrastructure.Interfaces.IStructureViewModel c, StructureElementViewModel currentElement)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsParentSameHeadingAsCurrent", "Begin");

            bool isHeading = false;
            if (currentElement != null)
            {
                while (c != null && !isHeading)
                {
                    var structure = c as StructureElementViewModel;
                    if (structure != null)
                    {
                        isHeading = structure.Type == currentElement.Type || structure.RoleMappedToType == currentElement.Type;
                    }
                    c = c.Parent;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsParentSameHeadingAsCurrent", "Finish");

            return isHeading;
        }

        /// <summary>
        /// Create a new Heading above the elements specified
        /// </summary>
        /// <param name="sameLevelHeading">the structure element that has a the type wanted to create</param>
        /// <param name="item">the elements to be filtered</param>
        private static void CreateHeadingAsParent(StructureElementViewModel sameLevelHeading, IList<IStructureViewModel> item, ref List<IStructureViewModel> affectedElements)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CreateHeadingAsParent", "Begin");

            try
            {
                // Runs in its own undo batch with the Tag Similar name, inside the caller's batch.
                using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.TagSimilar, false))
                {
                    // Collects the members whose grandparent is already a heading, for example
                    // text inside a paragraph inside an H3.
                    IEnumerable<IStructureViewModel> first = item.Where(first1 => first1 != null && first1.Parent != null && first1.Parent.Parent != null && first1.Parent.Parent is StructureElementViewModel && (first1.Parent.Parent as StructureElementViewModel).IsElementHeading());
                    // When every member already sits in such a structure, no tag is created. Only
                    // the first member's grandparent is retyped to the wanted heading type if it
                    // differs, and then selected.
                    if (first.Count() == item.Count)
                    {
                        //Are already children of an existent "<Section><Heading>Text</Heading></Section>"

                        IStructureViewModel firstChild = item.FirstOrDefault();
                        firstChild.MultipleSelectionService.Clear();

                        if (firstChild.Parent.Parent.Caption != sameLevelHeading.Type)
                        {
                            firstChild.Parent.Parent.Caption = sameLevelHeading.Type;
                            affectedElements.Add(firstChild.Parent.Parent);
                        }
                        firstChild.Parent.Parent.IsSelected = true;
                    }
                    else
                    {
                        IEnumerable<IStructureViewModel> newList;
                        if (first.Count() > 0)
                        {
                            // Members already under a heading are excluded; the rest are selected
                            // and will be wrapped by the new tag.
                            newList = item.Except(first);
                        }
                        else
                        {
                            newList = item;
                        }

                        sameLevelHeading.MultipleSelectionService.Clear();

                        foreach (IStructureViewModel s in newList)
                        {
                            s.IsSelected = true;
                        }

                        Operation ooo = new Operation(Operations.CreateTagAsParent);
                        ooo.CommandParameter = sameLevelHeading.Type;
                        // Creation itself is delegated: the operation is published with the
                        // heading type, and a subscriber builds the parent tag around the current
                        // selection.
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Publish(ooo);

                        IStructureViewModel firstItem = newList.FirstOrDefault();

                        if (firstItem != null)
                        {
                            // The new heading is found as the parent of the first wrapped item, or
                            // one level higher when that parent is not a
                            // StructureElementViewModel.
                            IStructureViewModel parentItem = firstItem.Parent;
                            if (parentItem != null)
                            {
                                if (!(parentItem is StructureElementViewModel) && parentItem.Parent != null)
                                {
                                    parentItem = parentItem.Parent;
                                }
                                affectedElements.Add(parentItem);
                                // Unless the grandparent holds a table cell, the new heading
                                // copies the container's alternate, actual and expansion text,
                                // language, title and country, then moves up one level.
                                if (parentItem.Parent!=null && !(parentItem  .Parent .StructureElement   is GarsaNex.LanteTro.PDF.Infrastructure.TableCellElement)                         )
                                {
                                    (parentItem as StructureElementViewModel).AltText =
                                        (parentItem.Parent as StructureElementViewModel).AltText;
                                    (parentItem as StructureElementViewModel).ActualText =
                                        (parentItem.Parent as StructureElementViewModel).ActualText;
                                    (parentItem as StructureElementViewModel).ExpansionText =
                                        (parentItem.Parent as StructureElementViewModel).ExpansionText;
                                    (parentItem as StructureElementViewModel).Language =
                                        (parentItem.Parent as StructureElementViewModel).Language;
                                    (parentItem as StructureElementViewModel).Title =
                                         (parentItem.Parent as StructureElementViewModel).Title;

                                    ((Infrastructure.RoleMappedElement)parentItem.StructureElement).Country = ((Infrastructure.RoleMappedElement)parentItem.Parent.StructureElement).Country;

                                    parentItem.LevelUp();
                                }

                                //Check heading indentation
                                int index = 0;
                                // Moves the heading up once per level counted by IsParentHeading.
                                // For example, an H5 above two Divs yields 3 moves.
                                IsParentHeading(parentItem.Parent, ref index);

                                for (int i = 0; i < index; i++)
                                {
                                    parentItem.LevelUp();
                                }


                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex);
            }


            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CreateHeadingAsParent", "Finish");

        }

        private static IStructureViewModel GetItemParent(Infrastructure.Interfaces.IStructureViewModel iStructureViewModel)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetItemParent", "Begin");

            var structureViewModel = ((Infrastructure.Interfaces.IMultipleSelection<Infrastructure.Interfaces.IStructureViewModel>)iStructureViewModel).Parent;

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetItemParent", "Finish");

            return structureViewModel;
        }

        /// <summary>
        /// UNUSED
        /// </summary>
        /// <param name="parentTreePath"></param>
        /// <param name="elementTreepath"></param>
        /// <returns></returns>
        private static string GetCommonParentTreePath(string parentTreePath, string elementTreepath)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetCommonParentTreePath", "Begin");

            int cut = 0;
            if (!elementTreepath.StartsWith(parentTreePath)) // subtract treepath by one and check again
            {
                cut = parentTreePath.LastIndexOf(",");
                parentTreePath = parentTreePath.Substring(0, cut);
                parentTreePath = GetCommonParentTreePath(parentTreePath, elementTreepath);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetCommonParentTreePath", "Finish");

            return parentTreePath;
        }

        /// <summary>
        /// Gets the selected structure, or in case multiple selection the first selected structure
        /// </summary>
        /// <returns></returns>
        public static StructureElementViewModel GetOnlySelectedStructure()
        {
            // Returns the first selected item if it is a StructureElementViewModel. Multiple
            // selection is allowed; later items are ignored, and null is returned when there is no
            // selection.
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetOnlySelectedStructure", "Begin");

            StructureElementViewModel currentStructure = null;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems != null)
            {
                var structure = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                if (structure != null && structure is StructureElementViewModel)
                {
                    currentStructure = structure as StructureElementViewModel;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetOnlySelectedStructure", "Finish");

            return currentStructure;
        }

        /// <summary>
        /// Recursively find the first font used in the specified element or it's children
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static int GetUsedFont(Infrastructure.Interfaces.IStructureViewModel element)
        {
            // Depth-first search. A text run returns its font ID only if IsFontContent is true;
            // otherwise it gives -1 and the search continues with the next child. The first ID
            // found ends the search.
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetUsedFont", "Begin");

            int fontId = -1;
            if (element is TextRunViewModel)
            {
                var textrun = element as TextRunViewModel;
                if (textrun.IsFontContent())
                {
                    fontId = (textrun.StructureElement as GarsaNex.LanteTro.PDF.Infrastructure.TextRunElement).FontID;
                }
            }
            else if (element.Children != null)
            {
                foreach (var item in element.Children)
                {
                    fontId = GetUsedFont(item);
                    if (fontId != -1)
                        break;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "GetUsedFont", "Finish");

            return fontId;
        }

        /// <summary>
        /// Recursively find if all text in element is all caps
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static bool IsAllCAPS(Infrastructure.Interfaces.IStructureViewModel element)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsAllCAPS", "Begin");

            bool IsALLCaps = true;

            if (element is TextRunViewModel)
            {
                var textrun = element as TextRunViewModel;
                if (textrun.HasLogicalText)
                {
                    // Only letters are tested, so digits and punctuation are ignored. For example,
                    // "CHAPTER 1" is capitals and "Chapter" is not. A text run without logical
                    // text counts as capitals.
                    IsALLCaps = textrun.LogicalText.Where(c => Char.IsLetter(c)).All(c => Char.IsWhiteSpace(c) || Char.IsUpper(c));
                }
            }
            else if (element.Children != null)
            {
                foreach (var item in element.Children)
                {
                    // A container is capitals only if all of its children are; the first failing
                    // child ends the walk. A container with no children counts as capitals.
                    IsALLCaps &= IsAllCAPS(item);
                    if (!IsALLCaps)
                        break;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsAllCAPS", "Finish");


            return IsALLCaps;
        }

        /// <summary>
        /// Equals override
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "Equals", "Begin");

            bool isequal = false;
            if (obj is StructureElementViewModel)
            {
                var other = obj as StructureElementViewModel;
                if (other.StructureElement != null && this.StructureElement != null)
                {
                    // Two view models are equal when their elements share an ID and their types
                    // match; a missing element on either side makes them unequal.
                    isequal = (other.StructureElement.ID == this.StructureElement.ID);
                    isequal = isequal && (this.Type == other.Type);
                }

            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "Equals", "Finish");

            return isequal;
        }

        /// <summary>
        /// Verifies if the current selection contains a heading element
        /// </summary>
        /// <returns></returns>
        private static bool CanTagSimilar()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanTagSimilar", "Begin");

            bool isHeading = false;
            var currentElement = GetOnlySelectedStructure();
            if (currentElement != null)
            {
                // Tag Similar is offered only when the first selected item is a heading.
                isHeading = currentElement.IsElementHeading();
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "CanTagSimilar", "Finish");

            return isHeading;
        }

        /// <summary>
        /// Checks whether the element's type is a heading /H*
        /// </summary>
        /// <returns></returns>
        internal bool IsElementHeading()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsElementHeading", "Begin");

            // Matches "H" or "h" followed only by digits: "H", "h1" and "H12" match, while
            // "Heading" does not. Either the role mapping or the type may match.
            Regex regEx = new Regex("^[hH][0-9]*$");
            bool isHeading = ((this.RoleMappedToType != null && regEx.IsMatch(this.RoleMappedToType)) ||
                (this.Type != null && regEx.IsMatch(this.Type)));

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "IsElementHeading", "Finish");

            return isHeading;

        }



        /// <summary>
        /// Gets/Sets if the current item is selected
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
                // Selecting an element can change whether the selection starts with a heading, so
                // the Tag Similar command re-evaluates its availability.
                if (value)
                {
                    TagSimilarCommand.RaiseCanExecuteChanged();
                }
            }
        }




        /// <summary>
        /// Tag Similar method
        /// </summary>
        /// <returns></returns>
        public bool TagSimilar()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "TagSimilar", "Begin");

            bool successfull = false;
            if (this.MultipleSelectionService != null)
            {
                // The selection is narrowed to this element, because ConvertSimilar works from the
                // first selected item.
                this.MultipleSelectionService.Clear();
                this.IsSelected = true;
                using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.TagSimilar, false))
                {
                    ConvertSimilar();
                }
                // Reports true whenever a selection service exists, whether or not any text was
                // converted.
                successfull = true;
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementViewModel", "TagSimilar", "Finish");

            return successfull;
        }

        /// <summary>
        /// Prevents parent elements as Row/Cell types to be preloaded
        /// </summary>
        /// <param name="lst"></param>
        protected static void ReverseList(List<Infrastructure.BasicElement> lst)
        {
            // Returns the list reversed, except that consecutive text runs containing digits keep
            // their original order. For example, [A, "1", "2", B] becomes [B, "1", "2", A].
            List<Infrastructure.BasicElement> newList = new List<Infrastructure.BasicElement>();
            List<Infrastructure.BasicElement> digitsList = new List<Infrastructure.BasicElement>();
            for (int i = lst.Count - 1; i > -1; i--)
            {
                if (lst[i] is Infrastructure.TextRunElement)
                {
                    if (((Infrastructure.TextRunElement)lst[i]).Text.Any(s => char.IsDigit(s)))
                    {
                        digitsList.Add(lst[i]);
                        continue;
                    }
                    else if (digitsList.Count > 0)
                    {
                        digitsList.Reverse();
                        newList.AddRange(digitsList);
                        digitsList.Clear();
                    }
                }

                newList.Add(lst[i]);
            }
            if (digitsList.Count > 0)
            {
                digitsList.Reverse();
                newList.AddRange(digitsList);
                digitsList.Clear();
            }
            // The result replaces the contents of the caller's list in place.
            lst.Clear();
            lst.AddRange(newList);
        }

        #endregion
    }
    #endregion
}
