using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Models a StructureElement whose type is a header cell, used in a table structure.
    /// </summary>
    public class TableHeaderCellViewModel : TableCellViewModel
    {
        #region Constructor
        /// <summary>
        /// Constructs the view model for a table header cell model element.
        /// </summary>
        /// <param name="modelElement">Table header cell model element with which to associate this view model.</param>
        /// <param name="parent">Structure view model that is the parent of the object..</param>
        public TableHeaderCellViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableHeaderCellViewModel", "TableHeaderCellViewModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableHeaderCellViewModel", "TableHeaderCellViewModel", "Finish");
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the virtual scope of the header cell.
        /// </summary>
        public TableHeaderScope VirtualScope { get; set; }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets the context menu operations for this element.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                // The list is built once per instance and cached, so later reads return the same
                // list, including any changes made to it here.
                if (_operations == null)
                {
                    // The base list is modified in place rather than copied, so the added
                    // operation becomes part of whatever list the base returned.
                    _operations = base.MenuOptions;

                    Operation convertTDOperation = new Operation(TableTools.ConvertTD);
                    convertTDOperation.AccessKey = "0";
                    convertTDOperation.Image = new BitmapImage(new Uri("Images/ConvertToTD_32x32.png", UriKind.RelativeOrAbsolute));
                    convertTDOperation.Command = ConvertTDCommand;
                    convertTDOperation.ToolTip = TableTools.ConvertTD;
                    // Insert at a fixed index assumes the base list has at least 21 entries; a
                    // shorter list makes Insert throw ArgumentOutOfRangeException on the first
                    // read of this property.
                    _operations.Insert(21, convertTDOperation);
                }

                return _operations;
            }
        }
        #endregion
    }
}
