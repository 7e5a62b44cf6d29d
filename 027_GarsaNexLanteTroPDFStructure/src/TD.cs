using System.Collections.Generic;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Contains information about a cell within a table.
    /// </summary>
    internal class TD
    {
        #region Properties
        /// <summary>
        /// Gets or sets the number of columns the TD spans.
        /// </summary>
        internal int ColumnSpan { get; set; }

        /// <summary>
        /// Gets or sets the number of rows the TD spans.
        /// </summary>
        internal int RowSpan { get; set; }

        /// <summary>
        /// Gets the content of the TD.
        /// </summary>
        internal List<BasicElement> Content { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TD class.
        /// </summary>
        internal TD()
        {
            // Content starts empty, never null; the spans are left at 0 until a caller sets them.
            Content = new List<BasicElement>();
        }
        #endregion

    }
}
