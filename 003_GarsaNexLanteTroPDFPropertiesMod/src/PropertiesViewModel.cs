/*
 * Receives lists of selected PDF elements through the event aggregator, drops null entries and
 * exposes the result as SelectedItems for binding. When the selection is non-empty it publishes a
 * request to make "PropertyRegion" visible, and it publishes a window title of Metadata or
 * Properties chosen from the first non-null element. A second event moves focus into the view's
 * property control through PropertiesView.GetInstance. Both subscriptions are made in the
 * constructor on DocumentFactory.TheEventAggregator, which must already be assigned when MEF
 * builds this part.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace GarsaNex.LanteTro.PDF.PropertiesModel
{
    /// <summary>
    /// NonShared means each PropertiesView import gets its own instance with its own subscriptions.
    /// </summary>
    [Export(typeof(IPropertiesViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PropertiesViewModel : NotificationObject, IPropertiesViewModel
	{

        #region fields

        private bool _isFocused;

        private List<PDFElement> _SelectedItems;
        #endregion field

        #region constractor

        /// <summary>
        /// Initializes a new instance of the PropertiesViewModel class.
        /// </summary>
        [ImportingConstructor]
        public PropertiesViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "PropertiesViewModel", "Begin");
            // The aggregator is read from a static on DocumentFactory rather than injected, so
            // construction fails here if it has not been assigned yet.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            // Passing false for keepSubscriberReferenceAlive makes Prism hold only a weak
            // reference to the handler, so events arrive only while this instance is kept alive
            // elsewhere, for example as the view's DataContext.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Subscribe(this.OnSelectedIlements, false);
            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(this.FocusOnTextControl, false);
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "PropertiesViewModel", "Finish");
		}


        #endregion

        #region properties

        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                // Notifies bindings only on a real change.
                if (value != _isFocused)
                {
                    _isFocused = value;
                    RaisePropertyChanged(() => IsFocused);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedItems for this instance.
        /// </summary>
        public List<PDFElement> SelectedItems
        {
            get { return _SelectedItems; }
            set
            {
                if(RaiseChange(value))
                {
                    _SelectedItems = value;
                    // An empty list is still stored and notified, but the region is only asked to
                    // appear when at least one element is selected.
                    if (_SelectedItems != null && _SelectedItems.Count > 0)
                    {
                        // Active change Property Region
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish(
                            new Tuple<string, Visibility, bool>("PropertyRegion", Visibility.Visible, false));
                    }
                    RaisePropertyChanged(() => this.SelectedItems);
                }
            }
        }

        #endregion properties

        #region event handler

        public void OnSelectedIlements(List<PDFElement> elements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "OnSelectedIlements",
                "Begin");
            if (elements != null)
            {
                // Nulls are removed first, so SelectedItems holds no null entries; a list of only
                // nulls becomes an empty list and does not show the region.
                SelectedItems = elements.Where(p => p != null).ToList();

                // The title uses the first non-null element of the incoming list: [null, a
                // MetaDataElement] gives UI.Metadata, while an empty or all-null list gives
                // UI.Properties.
                DocumentFactory.TheEventAggregator.GetEvent<PropertiesWindowNameChanged>().Publish(
                    elements.FirstOrDefault(p => p != null) is MetaDataElement
                        ? UI.Metadata
                        : UI.Properties);
                
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "OnSelectedIlements",
                "Finish");
        }
        #endregion event handler

        #region public methods

        public void FocusOnTextControl(string regionName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "FocusOnTextControl",
                "Begin");
            // Other region names are ignored.
            if (regionName == "PropertyRegion")
            {
                PropertiesView.GetInstance.FocusOnControl();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesViewModel", "FocusOnTextControl",
                "Finish");
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// True when nothing is stored yet or the new list differs element by element in order
        /// using Equals: stored [a, b] against incoming [a, b] gives false and no notification,
        /// while [b, a] gives true.
        /// </summary>
        private bool RaiseChange(List<PDFElement> lst) => this._SelectedItems == null || !this._SelectedItems.SequenceEqual(lst);

        #endregion private methods

        #region destractor

        ~PropertiesViewModel()
        {
            _SelectedItems = null;
        }
        #endregion destractor
    }
}
