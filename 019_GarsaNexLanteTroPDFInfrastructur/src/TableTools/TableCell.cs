/*
 * Builds a WPF dock panel that shows one table cell from a structure view model. The public
 * constructor reads spans, header status, logical text, right-to-left marking and form-field
 * annotations from the model. InitialisePanel then turns that state into styled children and an
 * automation name. Copy builds a second panel over the same model and resource dictionary by
 * rerunning InitialisePanel with new widget controls, since a WPF element can sit in only one
 * parent. Refresh later swaps dock styles from the same dictionary, so _resource must be set
 * before InitialisePanel or Refresh runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure.TableTools
{
    using Control = System.Windows.Controls.Control; // not the namespace Infrastructure.Control

    public class TableCell : DockPanel
    {
        #region Private constant fields

        /// <summary>
        /// Copy puts this prefix at the start of every copied cell's Name, and Refresh checks for
        /// the prefix when it picks a selected style.
        /// </summary>
        private const string THs = "TableHeader";

        private const string TDs = "TableData";
        #endregion

        #region Private Members
        /// <summary>
        /// Logical text of the child elements, one line per child, built in the constructor and
        /// handed on by Copy; it feeds the visible text block, the automation name and the checkbox
        /// caption test.
        /// </summary>
        private string _text;

        private ResourceDictionary _resource;

        List<Control> _widges = new List<Control>();

        /// <summary>
        /// The text block made by the latest InitialisePanel call; it is the only focusable part of
        /// the cell and carries the automation name.
        /// </summary>
        public TextBlock TextControl { get; set; }

        public bool IsRightToLeft { get; set; }
        
        #endregion

        #region Setup Panel method
        /// <summary>
        /// Static so that the constructor and Copy share it, and it reads only the cell's fields,
        /// so callers must set _resource, TD, IsHeader, the spans, _text and _widges first; each
        /// call appends children, so running it twice on one cell would duplicate them.
        /// </summary>
        private static void InitialisePanel(TableCell cell)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "InitialisePanel", "Begin");
            cell.Style = cell.IsHeader ? (Style)cell._resource["HeaderDock"] : (Style)cell._resource["DataDock"];

            // The ContextMenu binding on ButtonMenu resolves against this data context, and
            // Refresh takes a non-null DataContext as the sign that the panel has been built.
            cell.DataContext = cell.TD;

            if (cell._widges != null && cell._widges.Count > 0)
            {
                // Every child is docked to the top in the order added, so the widgets stack above
                // the text block, which is added last.
                foreach (var widge in cell._widges)
                {
                    widge.Focusable = false;
                    SetDock(widge, Dock.Top);
                    cell.Children.Add(widge);
                }
            }
            // Wrapped text whose flow direction follows IsRightToLeft, which the constructor sets
            // when a ReversedChars tag is found.
            TextBlock cellText = new TextBlock { Text = cell._text, TextWrapping = TextWrapping.Wrap, FlowDirection = cell.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight };

            cellText.Style = cell.IsHeader ? (Style)cell._resource["HeaderText"] : (Style)cell._resource["DataText"];

            cellText.Focusable = true;
            cell.TextControl = cellText;

            cell.Children.Add(cellText);

            cell.Focusable = false;

            #region Cell Automation Peer text
            // Builds a comma-separated description; for example a data cell with linked headers,
            // column span 3 and text "Total\r\n" gives "Data Cell,,has linked headers, Column
            // Span: 3,Total".
            StringBuilder ariaText = new StringBuilder();
            if (cell.IsHeader)
            {
                ariaText.Append("Header Cell,");
                TableHeaderElement thNode = cell.TD.StructureElement as TableHeaderElement;
                if (thNode.HasScope)
                {
                    ariaText.Append(string.Format(" Scope: {0}", thNode.Scope));
                }
                if (thNode.Headers != null && thNode.Headers.Count > 0)
                {
                    ariaText.Append(",has linked headers");
                }
            }
            else
            {
                ariaText.Append("Data Cell,");
                TableCellElement tdNode = cell.TD.StructureElement as TableCellElement;
                // When the element is not a TableCellElement the method returns before SetName, so
                // the text block gets no custom automation name.
                if (tdNode == null) { ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "InitialisePanel", "Finish"); return; }
                if (tdNode.Headers != null && tdNode.Headers.Count > 0)
                {
                    ariaText.Append(",has linked headers");
                }
            }
            if (cell.RowSpan > 1)
            {
                ariaText.Append(string.Format(", Row Span: {0}", cell.RowSpan));
            }
            if (cell.ColumnSpan > 1)
            {
                ariaText.Append(string.Format(", Column Span: {0}", cell.ColumnSpan));
            }
            if (!string.IsNullOrWhiteSpace(cell.Text))
            {
                // _text ends with a line break from AppendLine, and stripping "\r" and "\n" joins
                // lines with no separator, so "A\r\nB\r\n" becomes "AB".
                ariaText.Append(string.Format(",{0}", cell.Text.Replace("\n", "").Replace("\r", "")));
            }
            AutomationProperties.SetName(cellText, ariaText.ToString());
            #endregion

            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "InitialisePanel", "Finish");
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Used only by Copy, which fills every field itself before calling InitialisePanel.
        /// </summary>
        private TableCell()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "TableCell", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "TableCell", "Finish");
        }

        /// <summary>
        /// With a null td nothing is built: the spans stay 0, _resource stays unset and the panel
        /// has no children.
        /// </summary>
        public TableCell(IStructureViewModel td, ResourceDictionary resource)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "TableCell", "Begin");
            IsRightToLeft = false;
            TD = td;
            if (td != null)
            {
                if (TD.StructureElement != null && TD.StructureElement is TableCellElement)
                {
                    // Spans below 1 are raised to 1 both here and on the model element, so RowSpan
                    // 0 or -1 becomes 1 in both places.
                    RowSpan = ((TableCellElement)TD.StructureElement).RowSpan;
                    if (RowSpan<1)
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
                    IsHeader = (TD.StructureElement != null && TD.StructureElement is TableHeaderElement);

                    // The context menu follows the view model's ButtonMenu property; Refresh
                    // raises a change on that name when the cell is highlighted.
                    this.SetBinding(FrameworkElement.ContextMenuProperty, "ButtonMenu");

                    IsCell = true;

                    // Tags go through GetLogicalText as ITag and text elements with their model
                    // element; any other child adds nothing, and each added piece ends with a line
                    // break.
                    StringBuilder ts = new StringBuilder();
                    foreach (IStructureViewModel child in TD.Children)
                    {
                        if (child.StructureElement.ModelElement is ITag)
                        {
                            ts.AppendLine(Validation.ValidationUtilities.GetLogicalText(child.StructureElement.ModelElement as ITag));
                        }
                        else if (child.StructureElement is TextElement)
                        {
                            ts.AppendLine(Validation.ValidationUtilities.GetLogicalText(child.StructureElement.ModelElement));
                        }
                    }
                    _text = ts.ToString();

                    // Any ReversedChars tag anywhere under the cell's model element marks the
                    // whole cell right to left.
                    if (Validation.ValidationUtilities.GetTagsInTag(TD.StructureElement.ModelElement).Cast<IModelElement>().Where(elem => elem is ITag && (elem as ITag).GetTagTypeName() == "ReversedChars").ToList().Any())
                    {
                        IsRightToLeft = true;
                    }

                    _widges = new List<Control>();
                    // Only widget annotations count: a field type containing "Text" gives an empty
                    // read-only text box, one containing "Checkbox" gives a disabled checkbox, and
                    // other types add nothing.
                    foreach (IModelElement pageElement in TD.GetPageElements())
                    {
                        if (pageElement is IAnnotation)
                        {
                            IModelElementExtendedAttributes attribute = (pageElement as IAnnotation).GetExtendedAttributes();
                            if (attribute!=null && attribute is IWidgetAnnotationExtendedAttributes)
                            {
                                IWidgetAnnotationExtendedAttributes formField = (IWidgetAnnotationExtendedAttributes)attribute;

                                if (formField.GetFieldType().Contains("Text"))
                                {
                                    _widges.Add(new TextBox{IsReadOnly=true,Margin = new Thickness(5)});
                                }
                                else if (formField.GetFieldType().Contains("Checkbox"))
                                {
                                    string tooltip = formField.GetTooltip();
                                    // The tooltip becomes the caption unless the cell text already
                                    // contains it; for example tooltip "Agree" with text "I Agree"
                                    // gives an empty caption.
                                    _widges.Add(new CheckBox{Content = _text.Contains(tooltip) ? string.Empty : tooltip, IsEnabled = false});
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Elements that are not table cells keep span 1, stay non-cell and non-header,
                    // and get no text or widgets.
                    RowSpan = 1;
                    ColumnSpan = 1;
                }

                // Assigned just before InitialisePanel, which looks up its styles in this
                // dictionary.
                _resource = resource;

                // Build the panel
                InitialisePanel(this);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "TableCell", "Finish");
        }
        #endregion

        #region Properties
        /// <summary> If IsCell == ture it will show if cell is TableHeader or TableData </summary>
        public bool IsCell { get; private set; }

        /// <summary> if IsHeader == true it will mean TableHeader else TabelData. </summary>
        public bool IsHeader { get; private set; }

        /// <summary> Row where cell exists in table (not visible in tree). </summary>
        public int Row { get; set; }

        /// <summary> Column where cell exists in table (not visible in tree). </summary>
        public int Column { get; set; }

        /// <summary> Represents the values of the RowSpan attribute </summary>
        public int RowSpan { get; private set; }

        /// <summary> Represents the values of the ColSpan attribute </summary>
        public int ColumnSpan { get; private set; }

        /// <summary> Holder for the structure element to allow the feedback </summary>
        public IStructureViewModel TD { get; private set; }

        /// <summary> to high light the cell by changing the state from selected to not selected. It will be converted to neutral style. </summary>
        public bool IsHighLighted { get; set; }

        /// <summary>
        /// Logical text of the cell
        /// </summary>
        public string Text
        {
            get { return _text; }
        }
        #endregion

        /// <summary>
        /// Coping the existing cell
        /// </summary>
        /// <returns></returns>
        public TableCell Copy()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "Copy", "Begin");
            // The model TD is shared with the source cell rather than copied.
            TableCell newCell = new TableCell();

            newCell.IsCell = IsCell;
            newCell.IsHeader = IsHeader;
            newCell.Row = Row;
            newCell.RowSpan = RowSpan;
            newCell.Column = Column;
            newCell.ColumnSpan = ColumnSpan;
            newCell.TD = TD;
            // Row 2 and Column 3 give "TableHeader23", whether or not the cell is a header.
            newCell.Name = string.Format("{0}{1}{2}", THs, Row, Column);

            // resource.
            newCell._resource = _resource;
            newCell._text = _text;
            newCell.IsRightToLeft = IsRightToLeft;

            // duplicate widges
            newCell._widges = new List<Control>();
            // New controls are created because the originals already belong to this panel; text
            // boxes come back empty and checkboxes keep their caption.
            foreach (Control widge in _widges)
            {
                if (widge is TextBox)
                {
                    newCell._widges.Add(new TextBox { IsReadOnly = true, Margin = new Thickness(5) });
                }
                else if (widge is CheckBox)
                {
                    newCell._widges.Add(new CheckBox { Content = ((CheckBox)widge).Content, IsEnabled = false});
                }
            }


            // Build the panel
            InitialisePanel(newCell);
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "Copy", "Finish");
            return newCell;
        }

        /// <summary>
        /// Refreshing the TD style 
        /// </summary>
        public void Refresh()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "Refresh", "Begin");
            // A cell built by the constructor with a null model has no DataContext, so nothing
            // changes.
            if (DataContext != null)
            {
                if (IsHighLighted)
                {
                    // The selected style is chosen by the Name prefix, not by IsHeader, so only
                    // cells whose Name starts with THs get the header variant.
                    Style = Name.StartsWith(THs) ? (Style)_resource["HeaderDockSelected"] : (Style)_resource["DataDockSelected"];
                    BringIntoView();
                    // Raising ButtonMenu makes the bound context menu pick up the highlighted
                    // cell.
                    TD.PropertyChange("ButtonMenu");
                }
                else
                {
                    // An enabled cell gets its normal dock style and a disabled one the selected
                    // style.
                    if (IsEnabled)
                        Style = IsHeader ? (Style)_resource["HeaderDock"] : (Style)_resource["DataDock"]; 
                    else
                        Style = IsHeader ? (Style)_resource["HeaderDockSelected"] : (Style)_resource["DataDockSelected"];
                    // Header cells are always enabled again while data cells keep their state, so
                    // a disabled header shows the selected style on this call and the normal style
                    // on the next.
                    IsEnabled = IsHeader || IsEnabled;
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableCell", "Refresh", "Finish");
        }
    }
}
