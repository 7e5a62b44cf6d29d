/*
 * Drives the properties panel from event-aggregator messages. A published list of PDF elements is
 * stripped of nulls and stored in SelectedItems. The setter then announces that PropertyRegion
 * should be visible when the list is non-empty, and raises change notification. After that, a
 * window-name event picks the Metadata title for a single metadata element and the Properties
 * title for anything else. A separate focus event is forwarded to the static PropertiesView
 * instance. Dispose removes only the selection subscription.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.PropertiesModel
{
    [Export(typeof(IPropertiesViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PropertiesViewModel : NotificationObject, IPropertiesViewModel, IDisposable
    {
        /// <summary>
        /// Holds the first selected element only while it is a LinkAnnotationElement, and is
        /// cleared once a different first element arrives.
        /// </summary>
        private PDFElement _lastSelectedElement;
        private IEventAggregator _eventAggregator;
        private List<PDFElement> _SelectedItems;

        [ImportingConstructor]
        public PropertiesViewModel(IEventAggregator eventAggregator)
        {
			string nameSpace = "PropertiesModel";
            string className = "PropertiesViewModel";
            ActionLogger.GetInstance.Log(nameSpace, className, "PropertiesViewModel", "Begin");         
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }


            _eventAggregator = eventAggregator;

            // The subscription is keyed only on the payload type, so any publisher of a
            // List<PDFElement> through this generic event reaches OnSelectedIlements.
            this._eventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Subscribe(this.OnSelectedIlements);
			this._eventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(this.FocusOnTextControl);
            ActionLogger.GetInstance.Log(nameSpace, className, "PropertiesViewModel", "Finish");
        }

        #region -- Public methods --

        /// <summary>
        /// PDF elements selected event comes here
        /// </summary>
        /// <param name="elements">List <see cref="PDFElement">PDFElement</see></param>
        public void OnSelectedIlements(List<PDFElement> elements)
        {

            string nameSpace = "PropertiesModel";
            string className = "PropertiesViewModel";
            ActionLogger.GetInstance.Log(nameSpace, className, "OnSelectedIlements", "Begin");
            
            // A null list is ignored completely: the selection is kept and no window-name event is
            // published.
            if (elements != null)
            {
                // ToList makes a new list on every call, so the setter's reference check always
                // sees a change. An input of only nulls gives an empty list, a null item and a
                // Properties publish, but no visibility message.
                SelectedItems = elements.Where(p => p != null).ToList();
                PropertiesWindowNameChanged propertiesWindow = this._eventAggregator.GetEvent<PropertiesWindowNameChanged>();
                PDFElement item = SelectedItems.FirstOrDefault();

                // For example, if a link was the last first element and a text element is now
                // first, the field is cleared. It is set again below only when the new first
                // element is itself a link.
                if (_lastSelectedElement != null)
                {
                    if (_lastSelectedElement != item)
                    {
                        _lastSelectedElement = null;
                    }
                }

                // Exactly one element that is a MetaDataElement gives Metadata. A metadata element
                // alongside a second element gives Properties.
                if (SelectedItems.Count == 1 && item != null && item is MetaDataElement)
                {
                    propertiesWindow.Publish(UI.Metadata);
                }
                else
                {
                    if (item is LinkAnnotationElement)
                    {
                        _lastSelectedElement = item;
                    }
                    propertiesWindow.Publish(UI.Properties);
                }
            }
            ActionLogger.GetInstance.Log(nameSpace, className, "OnSelectedIlements", "Finish");
        }

        /// <summary>
        /// Focus the properties control when its region is requested
        /// </summary>
        /// <param name="regionName">Region name to focus</param>
        public void FocusOnTextControl(string regionName)
        {
			
            string nameSpace = "PropertiesModel";
            string className = "PropertiesViewModel";
            ActionLogger.GetInstance.Log(nameSpace, className, "FocusOnTextControl", "Begin");
            if (regionName == "PropertyRegion")
            {

                // This relies on at least one PropertiesView having been constructed, because the
                // static is only assigned in the view's constructor.
                PropertiesView.GetInstance.FocusOnControl();
            }
            ActionLogger.GetInstance.Log(nameSpace, className, "FocusOnTextControl", "Finish");
        }

      #endregion

      #region -- Properties --

      /// <summary>
      /// Selected PDF elements.
      /// </summary>
      public List<PDFElement> SelectedItems
      {
        get { return _SelectedItems; }
        set
        {
          // The comparison is by reference, so assigning the same list instance raises no
          // notification.
          if (_SelectedItems != value)
          {
            _SelectedItems = value;

            if (_SelectedItems != null && _SelectedItems.Count > 0)
            {
                // The tuple carries the region name, Visible and false as the payload, and it is
                // published only for a non-empty selection.
                this._eventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish(new Tuple<string, System.Windows.Visibility, bool>("PropertyRegion", System.Windows.Visibility.Visible, false));
            }
            this.RaisePropertyChanged(() => SelectedItems);                
          }
        }
      }

      #endregion

      #region IDisposable Members

      public void Dispose()
      {
		  string nameSpace = "PropertiesModel";
            string className = "PropertiesViewModel";
            ActionLogger.GetInstance.Log(nameSpace, className, "Dispose", "Begin");
            if (_eventAggregator != null)
            {
                // Only the selection handler is removed here, while the focus subscription made in
                // the constructor is left in place.
                this._eventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Unsubscribe(this.OnSelectedIlements);
            }
            _eventAggregator = null;
            ActionLogger.GetInstance.Log(nameSpace, className, "Dispose", "Finish");
      }

      #endregion
    }
}
