using CyviDor.Model;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class TextViewModel : StructureElementAbstractViewModel
    {
        /// <summary>
        /// Assigned only through the StructureElement setter, which accepts only TextElement
        /// values; the constructor expects a TextElement, because any other argument leaves this
        /// null.
        /// </summary>
        private TextElement _modelElement;
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "ToString", "Begin");
            // Example: a collapsed node whose text is "Hello" gives "Hello TextView collapse";
            // when expanded or with blank text, the second slot is empty.
            string toString = string.Format("{0} TextView {1}",
               string.IsNullOrEmpty(Caption) ? string.Empty : Caption,
               IsExpanded || string.IsNullOrWhiteSpace(_modelElement.Text) ? string.Empty : "collapse");
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "ToString", "Finish");
            return toString;
        }

        public TextViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "TextViewModel", "Begin");
            // The setter stores the element and subscribes to its changes; the back-link on the
            // next line depends on _modelElement being set here.
            StructureElement = modelElement as TextElement;
            _modelElement.ViewModel = this;
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "TextViewModel", "Finish");
        }

        public override string Caption
        {
            get
            {
                // Tabs, newlines, carriage returns and paragraph separators (U+2029) become spaces
                // so the caption stays on one line; null or blank text shows "...".
                string textTagCaption = string.IsNullOrWhiteSpace(_modelElement.Text) ? "..." : Regex.Replace(_modelElement.Text, @"\t|\n|\r|\u2029", " ");
                // Example: 60-character text is cut to 50 characters, then back to the last space
                // in them (say index 44, keeping 44 characters), then " ..." is appended. With no
                // space, all 50 characters stay.
                if (textTagCaption.Length > 50)
                {
                    textTagCaption = textTagCaption.Substring(0, 50);
                    var index = textTagCaption.LastIndexOf(" ");
                    if (index > -1)
                        textTagCaption = textTagCaption.Substring(0, index);
                    textTagCaption += " ...";
                }
                return textTagCaption;
            }
            // The caption is derived from the element's text, so assigning it throws.
            set { throw new InvalidOperationException(); }
        }
        public override string ToolTip
        {
            get
            {
                // The element's Type; ModelElementPropertyChanged raises ToolTip when Type
                // changes.
                return _modelElement.Type;
            }
        }
        public override ImageSource Image
        {
            get
            {
                // The cache is created lazily and each path is loaded into a BitmapImage only
                // once; later calls return the cached bitmap.
                if (_image == null)
                {
                    _image = new Dictionary<string, BitmapImage>();
                }

                var imagePath = "../Images/Textelement.png";

                if (!_image.Keys.Contains(imagePath))
                    _image[imagePath] = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));

                return _image[imagePath];
            }
        }

        public override IStructureElement StructureElement
        {
            get
            {
                return _modelElement;
            }
            set
            {
                // Ignores the current value, null and any non-TextElement value.
                if (_modelElement != value && value is TextElement)
                {
                    if (_modelElement != null)
                        _modelElement.PropertyChanged -= ModelElementPropertyChanged;

                    _modelElement = value as TextElement;
                    // Remove-then-add keeps one subscription even if the handler was already
                    // attached to this element.
                    _modelElement.PropertyChanged -= ModelElementPropertyChanged;
                    _modelElement.PropertyChanged += ModelElementPropertyChanged;
                    RaisePropertyChanged(() => StructureElement);
                }
            }
        }

        private void ModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "ModelElementPropertyChanged", "Begin");
            // Text or Children changes refresh Caption and Type refreshes ToolTip; the original
            // property name is then re-raised in every case.
            if (e.PropertyName == "Text" || e.PropertyName == "Children")
            {
                RaisePropertyChanged(() => Caption);
            }
            else if (e.PropertyName == "Type")
            {
                RaisePropertyChanged(() => ToolTip);
            }
            RaisePropertyChanged(e.PropertyName);
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "ModelElementPropertyChanged", "Finish");
        }

        public override bool RemoveChild(IStructureViewModel structureElementViewModel)
        {
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "RemoveChild", "Begin");
            var isChildRemoved = base.RemoveChild(structureElementViewModel);

            // Remove TextViewModel if it has no children
            if (Children.Count == 0 && this != AutoGenerated.AutoText)
                Detach();
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "RemoveChild", "Finish");
            return isChildRemoved;
        }

        public override List<Operation> MenuOptions
        {
            get
            {
                // Built once from the base menu and cached. The first matching entry for merge,
                // copy, level-up-children, tag-similar and cleanup is removed, and cleanup's
                // submenu is cleared first.
                if (_operations == null)
                {
                    _operations = base.MenuOptions;
                    var item = _operations.Where(oo => oo.Text == Operations.MergeTag).FirstOrDefault();
                    if (item != null)
                        _operations.Remove(item);

                    item = _operations.Where(oo => oo.Text == Operations.Copy).FirstOrDefault();
                    if (item != null)
                        _operations.Remove(item);

                    item = _operations.Where(oo => oo.Text == Operations.LevelUpChildren).FirstOrDefault();
                    if (item != null)
                        _operations.Remove(item);

                    item = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
                    if (item != null)
                        _operations.Remove(item);

                    item = _operations.Where(oo => oo.Text == Operations.Cleanup).FirstOrDefault();
                    if (item != null)
                    {
                        item.Children.Clear();
                        _operations.Remove(item);
                    }
                }
                return _operations;
            }
        }

        public override void Drop(object node, DropPosition mode, bool copy)
        {
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "Drop", "Begin");
            try
            {
                // Structure items dropped Before are placed relative to refChild, which then moves
                // to the item just dropped, so each item is placed relative to the previous one
                // rather than this node.
                StructureElementAbstractViewModel refChild = this;
                var invertSelection = false;
                // Only lists of drag sources are handled; any other node leaves the tree
                // unchanged, apart from the reset in finally.
                if (node is IList<IDragSource>)
                {
                    var items = (node as IList<IDragSource>).ToList();
                    var document = DocumentFactory.GetDocument();
                    // When the selection filter excludes Text, items were selected from the
                    // physical view, and selection order is Text, the dragged list is replaced by
                    // those selected objects that are drag sources. That list is then cleared so
                    // it is used only once.
                    if (document.SelectionFilterHelper != null
                        && !SelectionTypeHelper.IncludeValue(document.SelectionFilterHelper.CurrentSelectionType, SelectionType.Text)
                        && document.ListWhileSelectedFromPhysical != null && document.ListWhileSelectedFromPhysical.Count > 0
                        && document.SelectionOrder == SelectionOrderType.Text)
                    {
                        items = new List<IDragSource>();
                        foreach (var modelElement in document.ListWhileSelectedFromPhysical)
                        {
                            if (modelElement.GetObject() is IDragSource)
                            {
                                items.Add(modelElement.GetObject() as IDragSource);
                            }
                        }
                        document.ListWhileSelectedFromPhysical.Clear();
                    }

                    if (mode == DropPosition.Before)
                    {
                        // Artifacts keep their original positions while the other items may be
                        // reversed. Example: [U1, A, U2] with A an artifact and U1, U2 untagged
                        // gives others [U2, U1], then A goes back to index 1, giving [U2, A, U1].
                        Dictionary<int, IDragSource> artifacts = new Dictionary<int, IDragSource>();
                        List<IDragSource> others = new List<IDragSource>();

                        foreach (var item in items)
                        {
                            ElementType type;
                            // The element type comes from the structure model for tagged items and
                            // from the PDF element for untagged ones.
                            if (item is IStructureViewModel)
                                type = (item as IStructureViewModel).StructureElement.ModelElement.GetElementType();
                            else
                                type = (item as IUntaggedViewModel).PDFElement.ModelElement.GetElementType();

                            if (type == ElementType.Artifact)
                                artifacts[items.IndexOf(item)] = item;
                            else
                                others.Add(item);
                        }

                        // All returns true on an empty list, so a drop made only of artifacts also
                        // sets invertSelection.
                        invertSelection = others.All(a => a is IUntaggedViewModel);
                        if (invertSelection)
                            others.Reverse();

                        foreach (var r in artifacts)
                        {
                            others.Insert(r.Key, r.Value);
                        }

                        items = others;
                    }

                    // MonitoredUndo groups every change made inside this batch into one undo step.
                    using (new UndoBatch(this, Operations.DropTag, false))
                    {
                        foreach (var item in items)
                        {
                            // A text node dropped Over this one hands each of its children Over to
                            // this node and is then detached. ToList iterates a snapshot, so
                            // moving children does not change the collection being enumerated.
                            if (item is TextViewModel && mode == DropPosition.Over)
                            {
                                var textTag = item as TextViewModel;
                                textTag.Children.ToList().ForEach(v => DropModeSwitch(v, DropPosition.Over));
                                textTag.Detach();
                            }
                            else if (item is TextRunViewModel)
                            {
                                DropModeSwitch(item as IStructureViewModel, mode);
                            }
                            else
                            {
                                {
                                    // The reassignment persists for the rest of the loop and for
                                    // the check after it, so once any such item turns Over into
                                    // Before, later items are handled as Before.
                                    mode = mode == DropPosition.Over ? DropPosition.Before : mode; //need workaround because tag/untag with additional logic is used 
                                    if (item is IStructureViewModel) //use structure element insert
                                    {
                                        if (mode == DropPosition.Before)
                                        {
                                            refChild.DropModeSwitch(item as IStructureViewModel, mode);
                                            refChild = item as StructureElementAbstractViewModel;
                                        }
                                        else
                                            DropModeSwitch(item as IStructureViewModel, mode);
                                    }
                                    else //tag untagged element
                                    {
                                        var untagged = item as IUntaggedViewModel;
                                        // Untagged elements are tagged at the current mode instead
                                        // of being moved.
                                        TagUntaggedElement(untagged, mode);
                                    }
                                }
                            }
                        }
                    }
                    // The selection is reversed only if the drop ended in Before mode with
                    // refChild never moved (no structure item was dropped Before), and either all
                    // selected items are text runs or invertSelection was set.
                    if (mode == DropPosition.Before && refChild == (IStructureViewModel)this)
                    {
                        if (MultipleSelectionService.SelectedItems.All(a => a is TextRunViewModel) | invertSelection)
                        {
                            MultipleSelectionService.ReverseSelection();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed drop returns normally to the
                // caller.
                LogManager.WriteMessage(ex, true);
            }
            finally
            {
                // Cleared whether the drop succeeded, failed or changed nothing.
                AutoGenerated.AutoText = null;
                AutoGenerated.IsText = false;
            }
            ActionLogger.GetInstance.Log("Structure", "TextViewModel", "Drop", "Finish");
        }
    }
}
