/*
 * Hosts the role map grid, takes its view model through an MEF import that becomes the
 * DataContext, and keeps the most recently built instance in a static property so other code can
 * focus the grid. Role map entries where exactly one of From or To is blank are looked for in two
 * places: a static property that reports the first such entry, and the grid's lost-focus handler,
 * which shows a warning.
 */
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.RoleMap
{
    /// <summary>
    /// Interaction logic for RoleMapView.xaml
    /// </summary>
    [ViewExport(RegionName = "RoleMapRegion")]  
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RoleMapView : UserControl, IDisposable  {

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RoleMapView()
        {
            InitializeComponent();
            // With a NonShared creation policy, each new view overwrites this static reference.
            GetInstance = this;
        }

        /// <summary>
        ///  Get the current instance
        /// </summary>
        public static RoleMapView GetInstance { get; private set; }

        /// <summary>
        ///  Access Role map ViewModel
        /// </summary>
        [Import]
        private IRoleMapViewModel ViewModel { set { DataContext = value; } }

        /// <summary>
        /// Focus on Role map grid control
        /// </summary>
        public void FocusOnControl()
        {
            gdRoleMap.Focus();
        }

        /// <summary>
        /// Disposing the stuff
        /// </summary>
        public void Dispose()
        {
            DataContext = null;
        }

        public static Dictionary<string, string> IsExistEmptyRoleMap {
            get {
                Dictionary<string, string> _obj = new Dictionary<string, string>();
                PDFDocument _pdfDocument = DocumentFactory.GetDocument();

                if (_pdfDocument == null)
                    return _obj;

                // Matches entries where exactly one side is blank: From "" with To "P" matches,
                // while both blank or both filled do not.
                var _roleMaps = _pdfDocument.RoleMaps.Where(a => string.IsNullOrWhiteSpace(a.From) && !string.IsNullOrWhiteSpace(a.To) || !string.IsNullOrWhiteSpace(a.From) && string.IsNullOrWhiteSpace(a.To)).Select(b => b);

                if (_roleMaps.Count() > 0)
                {
                    // Only the first incomplete entry is reported; the key names the blank side
                    // and the value is the filled side, so blank From with To "Span" gives
                    // {"From": "Span"}.
                    if (string.IsNullOrWhiteSpace(_roleMaps.FirstOrDefault().From))
                        _obj.Add("From", _roleMaps.FirstOrDefault().To);
                    else if (string.IsNullOrWhiteSpace(_roleMaps.FirstOrDefault().To))
                        _obj.Add("To", _roleMaps.FirstOrDefault().From);
                }

                return _obj;
            }
        }

        private void gdRoleMap_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            Control _focusControl = e.NewFocus as Control;

            // The check runs only when focus moves to something outside the grid's cells and combo
            // box items, or to a non-Control.
            if (_focusControl == null || _focusControl == null || !(_focusControl.Parent is DataGridCell) && !(_focusControl is DataGridCell) && !(_focusControl is ComboBoxItem)) {
                ComboBox _combobox = e.OriginalSource as ComboBox;

                // Leaving a combo box that holds text skips the check.
                if (_combobox != null && !string.IsNullOrWhiteSpace(_combobox.Text)) {
                    return;
                }

                PDFDocument _pdfDocument = DocumentFactory.GetDocument();

                if (_pdfDocument != null && _pdfDocument.RoleMaps != null) {
                    var _roleMaps = _pdfDocument.RoleMaps.Where(a => string.IsNullOrWhiteSpace(a.From) && !string.IsNullOrWhiteSpace(a.To) || !string.IsNullOrWhiteSpace(a.From) && string.IsNullOrWhiteSpace(a.To)).Select(b => b);

                    if (_roleMaps.Count() > 0) {
                        MessageBox.Show(Messages.RolemapEmpty, Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        // The event is marked handled after the warning is shown.
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
