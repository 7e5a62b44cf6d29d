/*
 * A WPF DockPanel that draws one table cell from a structure view model. The public constructor
 * reads the element's row and column spans, header flag and text, turns link annotations on the
 * page into link lines and widget annotations into read-only controls, and then InitialisePanel
 * stacks images, links, widgets and finally the text block, styled from the supplied resource
 * dictionary. Row and Column are left for the caller to set. Copy builds a second panel through
 * the private constructor that shares the view model, text and link list but gets fresh widget
 * controls, then initialises it the same way. Refresh swaps the dock style according to the
 * highlight and enabled state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using CheckBox = System.Windows.Controls.CheckBox;
using TextBox = System.Windows.Controls.TextBox;
using ValidationUtilities = Validation.ValidationUtilities;
using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure.TableTools
{
    public class TableCell : DockPanel
    {
        #region Class data

        /// <summary>
        /// The THs
        /// </summary>
        private const string THs = "TableHeader";

        /// <summary>
        /// The TDs
        /// </summary>
        private const string TDs = "TableData";

        /// <summary>
        /// The _text
        /// </summary>
        private string _text;

        /// <summary>
        /// The _resource
        /// </summary>
        private ResourceDictionary _resource;

        /// <summary>
        /// The _widges
        /// </summary>
        private List<Control> _widges = new List<Control>();

        /// <summary>
        /// The _images
        /// </summary>
        private List<BitmapImage> _images;

        /// <summary>
        /// The _links
        /// </summary>
        private List<string> _links;

        /// <summary>
        /// Gets the text control.
        /// </summary>
        /// <value>
        /// The text control.
        /// </value>
        public TextBlock TextControl { get; set; }

        #endregion Class data

        #region Private methods

        /// <summary>
        /// Initialises the panel.
        /// </summary>
        /// <param name="cell">The cell.</param>
        private static void InitialisePanel(TableCell cell)
        {
            // Reads styles from _resource, so the dictionary must be assigned before this runs.
            cell.Style = cell.IsHeader
                             ? (Style)cell._resource["HeaderDock"]
                             : (Style)cell._resource["DataDock"];
            // The view model becomes the DataContext, so the constructor's "ButtonMenu"
            // context-menu binding resolves against it.
            cell.DataContext = cell.TD;
            // Children are docked to the top in a fixed order: images, then links, then widgets.
            // The text block comes last.
            if (cell._images != null && cell._images.Count > 0)
            {
                foreach (BitmapImage image in cell._images)
                {
                    var pic = new Image { Source = image, Focusable = false };
                    SetDock(pic, Dock.Top);
                    cell.Children.Add(pic);
                }
            }
            if (cell._links != null && cell._links.Count > 0)
            {
                foreach (var s in cell._links)
                {
                    // Each link becomes a wrapping line whose visible text is the Run holding the
                    // string. The Hyperlink added after it carries the NavigateUri but no inline
                    // content of its own.
                    var tb = new TextBlock { TextWrapping = TextWrapping.Wrap };
                    tb.Inlines.Add(new Run(s) { Focusable = false });
                    Uri uri;
                    // RelativeOrAbsolute accepts almost any string. The constructor already keeps
                    // only targets that parse as absolute URIs.
                    if (Uri.TryCreate(s, UriKind.RelativeOrAbsolute, out uri))
                    {
                        tb.Inlines.Add(new Hyperlink { NavigateUri = uri, Focusable = false });
                    }

                    SetDock(tb, Dock.Top);
                    cell.Children.Add(tb);
                }
            }
            if (cell._widges != null && cell._widges.Count > 0)
            {
                foreach (var w in cell._widges)
                {
                    // Widgets are display-only here, so focus never lands on them.
                    w.Focusable = false;
                    SetDock(w, Dock.Top);
                    cell.Children.Add(w);
                }
            }
            // Added last and not docked, so with DockPanel's default LastChildFill the text takes
            // the remaining space below the stacked items.
            var control = new TextBlock
            {
                Text = cell._text,
                TextWrapping = TextWrapping.Wrap,
            };
            control.Style = cell.IsHeader
                                ? (Style)cell._resource["HeaderText"]
                                : (Style)cell._resource["DataText"];

            // The text block is the only focusable part: the panel itself and every other child
            // are non-focusable.
            control.Focusable = true;
            // Exposed so callers can reach the text block after construction.
            cell.TextControl = control;
            cell.Children.Add(control);
            cell.Focusable = false;
        }

        #endregion Private methods

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="TableCell"/> class from being created.
        /// </summary>
        private TableCell()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCell"/> class.
        /// </summary>
        /// <param name="td">The td.</param>
        /// <param name="resource">The resource.</param>
        public TableCell(IStructureViewModel td, ResourceDictionary resource)
        {
            TD = td as IStructureViewModel;
            // A null view model leaves a bare panel with no style, children, resource or spans,
            // and IsCell stays false.
            if (td != null)
            {
                if (TD.StructureElement != null && TD.StructureElement is TableCellElement)
                {
                    // Spans below 1 are repaired both on the panel and on the element. The
                    // element's setter accepts 1, but only writes it while a document is open.
                    RowSpan = ((TableCellElement)TD.StructureElement).RowSpan;
                    if (RowSpan < 1)
                    {
                        ((TableCellElement)TD.StructureElement).RowSpan = 1;
                        RowSpan = 1;
                    }
                    ColumnSpan = ((TableCellElement)TD.StructureElement).ColumnSpan;
                    if (ColumnSpan < 1)
                    {
                        ((TableCellElement)TD.StructureElement).ColumnSpan = 1;
                        ColumnSpan = 1;
                    }
                    // TableHeaderElement derives from TableCellElement, so headers are recognised
                    // only inside this cell branch.
                    IsHeader = TD.StructureElement != null && TD.StructureElement is TableHeaderElement;
                    this.SetBinding(ContextMenuProperty, "ButtonMenu");
                    IsCell = true;
                    // Text comes from the tag through ValidationUtilities, otherwise from a
                    // TextElement, and is empty for anything else.
                    if (TD.StructureElement.ModelElement is ITag)
                    {
                        _text = ValidationUtilities.GetTextInTag(TD.StructureElement.ModelElement as ITag, true);
                    }
                    else if (TD.StructureElement is TextElement)
                    {
                        _text = (TD.StructureElement as TextElement).Text;
                    }
                    else
                    {
                        _text = string.Empty;
                    }
                    // Fresh lists for each cell, filled from this element's page annotations.
                    _links = new List<string>();
                    _widges = new List<Control>();
                    _images = new List<BitmapImage>();
                    // Only annotations are examined; other page elements add nothing to the cell.
                    foreach (IModelElement me in TD.GetPageElements())
                    {
                        if (me is IAnnotation)
                        {
                            IModelElementExtendedAttributes exAtt = ((IAnnotation)me).GetExtendedAttributes();
                            if (exAtt != null)
                            {
                                if (exAtt is ILinkAnnotationExtendedAttributes)
                                {
                                    // A target that is not a string becomes null, and
                                    // Uri.TryCreate returns false for null, so that annotation is
                                    // skipped.
                                    var link = ((ILinkAnnotationExtendedAttributes)exAtt).GetTarget() as string;
                                    Uri uri;
                                    if (Uri.TryCreate(link, UriKind.Absolute, out uri))
                                    {
                                        _links.Add(link);
                                        // Every occurrence of the link target is removed from the
                                        // cell text, so the address appears once, as a link line
                                        // above the text.
                                        _text = _text.Replace(link, string.Empty);
                                    }
                                }
                                else if (exAtt is IWidgetAnnotationExtendedAttributes)
                                {
                                    var widget = exAtt as IWidgetAnnotationExtendedAttributes;
                                    // Matching is by case-sensitive substring. A field type
                                    // containing "Text" becomes a blank read-only TextBox; this
                                    // test runs first, so a type containing both words also
                                    // becomes a TextBox. One containing "Checkbox" becomes a
                                    // disabled CheckBox labelled with the tooltip. Any other type
                                    // adds nothing.
                                    if (widget.GetFieldType().Contains("Text"))
                                    {
                                        _widges.Add(new TextBox { IsReadOnly = true, Margin = new Thickness(5) });
                                    }
                                    else if (widget.GetFieldType().Contains("Checkbox"))
                                    {
                                        _widges.Add(new CheckBox { Content = widget.GetTooltip(), IsEnabled = false });
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An element that is not a table cell still gets a styled 1×1 panel, with
                    // empty text and no annotations, and IsCell stays false.
                    RowSpan = 1;
                    ColumnSpan = 1;
                }
                // Must precede InitialisePanel, which reads styles from the dictionary.
                _resource = resource;
                InitialisePanel(this);
            }
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is cell.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cell; otherwise, <c>false</c>.
        /// </value>
        public bool IsCell { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is header.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is header; otherwise, <c>false</c>.
        /// </value>
        public bool IsHeader { get; private set; }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>
        /// The row.
        /// </value>
        public int Row { get; set; }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        public int Column { get; set; }

        /// <summary>
        /// Gets the row span.
        /// </summary>
        /// <value>
        /// The row span.
        /// </value>
        public int RowSpan { get; private set; }

        /// <summary>
        /// Gets the column span.
        /// </summary>
        /// <value>
        /// The column span.
        /// </value>
        public int ColumnSpan { get; private set; }

        /// <summary>
        /// Gets the structure view model.
        /// </summary>
        /// <value>
        /// The structure view model.
        /// </value>
        public IStructureViewModel TD { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is high lighted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is high lighted; otherwise, <c>false</c>.
        /// </value>
        public bool IsHighLighted { get; set; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                return _text;
            }
        }
        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns></returns>
        public TableCell Copy()
        {
            // The private constructor skips all element reading, so state is copied field by
            // field. The link list and text are shared with the original, and the images list
            // starts empty. The name joins the prefix with Row and Column, so row 2, column 3
            // gives "TableHeader23".
            TableCell nTD = new TableCell
            {
                IsCell = IsCell,
                IsHeader = IsHeader,

                Row = Row,
                RowSpan = RowSpan,

                Column = Column,
                ColumnSpan = ColumnSpan,

                TD = TD,

                Name = string.Format("{0}{1}{2}", THs, Row, Column),

                _resource = _resource,
                _text = _text,
                _links = _links,
                _images = new List<BitmapImage>(),
                _widges = new List<Control>()
            };
            // New widget instances are built because a WPF element can have only one parent panel;
            // adding the originals to the copy would throw. TextBoxes come back blank, and
            // CheckBoxes keep their label.
            foreach (Control c in _widges)
            {
                if (c is TextBox)
                {
                    nTD._widges.Add(new TextBox { IsReadOnly = true, Margin = new Thickness(5) });
                }
                else if (c is CheckBox)
                {
                    nTD._widges.Add(new CheckBox { Content = ((CheckBox)c).Content, IsEnabled = false });
                }
            }
            // Builds the copy's children from the copied state, just as the public constructor
            // does.
            InitialisePanel(nTD);
            return nTD;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // Only panels that received a view model through InitialisePanel are restyled; a panel
            // built from a null view model is left untouched.
            if (DataContext != null)
            {
                if (IsHighLighted)
                {
                    // The highlighted style is chosen by the Name prefix, not by IsHeader, and
                    // BringIntoView scrolls the cell into sight.
                    Style = Name.StartsWith(THs)
                                ? (Style)_resource["HeaderDockSelected"]
                                : (Style)_resource["DataDockSelected"];
                    BringIntoView();
                }
                else
                {
                    // Enabled cells get the normal header or data style, while disabled cells get
                    // the selected style, so they look the same as highlighted ones but are not
                    // scrolled into view.
                    Style = IsEnabled
                    ? IsHeader
                    ? (Style)_resource["HeaderDock"]
                    : (Style)_resource["DataDock"]
                    : IsHeader
                    ? (Style)_resource["HeaderDockSelected"]
                    : (Style)_resource["DataDockSelected"];
                }
            }
        }
        #endregion Public Properties
    }
}
