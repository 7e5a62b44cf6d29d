using System;
using System.Windows;
using Microsoft.Practices.Prism.Events;

namespace GarsaNex.LanteTro.PDF.ProgressBar
{
    /// <summary>
    /// Non-modal window over a ProgressDialogViewModel (its DataContext); it closes itself when the
    /// work publishes ProgressCompletedEvent.
    /// </summary>
    public partial class ProgressDialog : Window
    {
        private readonly IEventAggregator _eventAggregator;

        public ProgressDialog(IEventAggregator eventAggregator)
        {
            InitializeComponent();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<global::ProgressBar.Events.ProgressCompletedEvent>().Subscribe(OnProgressCompleted);
            Closed += (s, e) => _eventAggregator.GetEvent<global::ProgressBar.Events.ProgressCompletedEvent>().Unsubscribe(OnProgressCompleted);
        }

        private void OnProgressCompleted(int value)
        {
            // Published from the worker thread: close on the window's own thread.
            Dispatcher.BeginInvoke(new Action(Close));
        }
    }
}
