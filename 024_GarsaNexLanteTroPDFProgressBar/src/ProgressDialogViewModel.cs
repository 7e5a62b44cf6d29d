/*
 * Backs a cancellable progress dialog by holding a counter, its maximum, a status line and an
 * extra info line, and raising change notifications on every property setter. Updates arrive in
 * two ways: direct calls from the same assembly, and Prism events that the constructor subscribes
 * to and that are delivered on the UI thread. Construction must finish in order: subscribe, load
 * the resource strings, create the cancel command, reset the fields, then enable. Cancelling flips
 * IsEnabled, which also switches the button caption. It then signals TokenSource when a caller has
 * assigned one and shows the cancellation text.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using GarsaNex.LanteTro.PDF;

namespace GarsaNex.LanteTro.PDF.ProgressBar
{
    /// <summary>
    /// Exported to MEF under its own type and built through the importing constructor below.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ProgressDialogViewModel))]
    public class ProgressDialogViewModel : Notification, INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region INotifyPropertyChanging

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When true, both Raise methods return before invoking any handler, so setters still store
        /// values but bound views are not told.
        /// </summary>
        public virtual bool IgnorePropertyChangeEvents { get; set; }

        /// <summary>
        /// Logs Begin and Finish on every path, including both early returns, and invokes handlers
        /// synchronously on the caller's thread.
        /// </summary>
        public virtual void RaisePropertyChangedEvent(string propertyName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangedEvent", "Begin");

            if (this.IgnorePropertyChangeEvents)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangedEvent", "Finish");
                return;
            }

            if (this.PropertyChanged == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangedEvent", "Finish");
                return;
            }

            var e = new PropertyChangedEventArgs(propertyName);
            this.PropertyChanged(this, e);

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangedEvent", "Finish");
        }

        /// <summary>
        /// Same pattern as RaisePropertyChangedEvent; the value setters call this before writing
        /// their field and the Changed variant after.
        /// </summary>
        public virtual void RaisePropertyChangingEvent(string propertyName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangingEvent", "Begin");

            if (this.IgnorePropertyChangeEvents)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangingEvent", "Finish");
                return;
            }

            if (this.PropertyChanging == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangingEvent", "Finish");
                return;
            }

            var e = new PropertyChangingEventArgs(propertyName);
            this.PropertyChanging(this, e);

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "RaisePropertyChangingEvent", "Finish");
        }

        private bool isEnabled;

        /// <summary>
        /// The setter also derives Content, for example false gives "Canceling" and true gives
        /// "Cancel". Because Content is a plain auto-property, this setter raises Content's change
        /// itself. Unlike the numeric properties, no PropertyChanging is raised here.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
                if (this.IsEnabled)
                {
                    this.Content = "Cancel";
                }
                else
                {
                    this.Content = "Canceling";
                }
                this.RaisePropertyChangedEvent("IsEnabled");
                this.RaisePropertyChangedEvent("Content");
            }
        }

        /// <summary>
        /// Null until Initialize sets IsEnabled to true; writing it directly raises no
        /// notification.
        /// </summary>
        public string Content { get; set; }

        #endregion


        #region Ctor

        /// <summary>
        /// A null aggregator throws before any subscription is made.
        /// </summary>
        [System.ComponentModel.Composition.ImportingConstructor]
        public ProgressDialogViewModel(IEventAggregator eventAggregator)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ProgressDialogViewModel", "Begin");

            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");

            _eventAggregator = eventAggregator;
            // With keepSubscriberReferenceAlive false, Prism holds these handlers weakly, so the
            // subscriptions do not keep this view model alive. This overload delivers on the
            // UI thread.
            _eventAggregator.GetEvent<global::ProgressBar.Events.ChangeProgressMessageEvent>().Subscribe(ChangeProgressMessage, ThreadOption.UIThread, false);
            _eventAggregator.GetEvent<global::ProgressBar.Events.IncrementProgressEvent>().Subscribe(IncrementProgress, ThreadOption.UIThread, false);
            _eventAggregator.GetEvent<global::ProgressBar.Events.AdditionalInfoChangedEvent>().Subscribe(SetAdditionalInfo, ThreadOption.UIThread, false);

            // Must run before use: it loads the template that IncrementProgressCounter formats and
            // creates CancelCommand.
            Initialize();

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ProgressDialogViewModel", "Finish");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Assigned from outside; Cancel signals it only when it is non-null.
        /// </summary>
        public System.Threading.CancellationTokenSource TokenSource { get; set; }

        /// <summary>
        /// Becomes true only when Cancel found a TokenSource, and ClearViewModel resets it to
        /// false.
        /// </summary>
        public bool IsCancelled { get; set; }

        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// The setter stores any value without comparing it to ProgressMax.
        /// </summary>
        private int p_Progress = 0;

        public int Progress
        {
            get
            {
                return p_Progress;
            }

            set
            {
                this.RaisePropertyChangingEvent("Progress");
                p_Progress = value;
                this.RaisePropertyChangedEvent("Progress");
            }
        }

        /// <summary>
        /// Zero until a caller sets it; IncrementProgressCounter turns the resulting divide-by-zero
        /// into 0 percent.
        /// </summary>
        private int p_ProgressMax = 0;

        public int ProgressMax
        {
            get
            {
                return p_ProgressMax;
            }
            set
            {
                this.RaisePropertyChangingEvent("ProgressMax");
                p_ProgressMax = value;
                this.RaisePropertyChangedEvent("ProgressMax");
            }
        }

        private string p_ProgressMessage = null;

        public string ProgressMessage
        {
            get
            {
                return p_ProgressMessage;
            }
            set
            {
                this.RaisePropertyChangingEvent("ProgressMessage");
                p_ProgressMessage = value;
                this.RaisePropertyChangedEvent("ProgressMessage");
            }
        }

        private string p_AdditionalMessage = null;

        public string AdditionalMessage
        {
            get
            {
                return p_AdditionalMessage;
            }
            set
            {
                this.RaisePropertyChangingEvent("AdditionalMessage");
                p_AdditionalMessage = value;
                this.RaisePropertyChangedEvent("AdditionalMessage");
            }
        }

        
        #endregion
        
        #region Internal methods

        /// <summary>
        /// Writes the backing fields directly, so no change notifications are raised and a bound
        /// view keeps its old values until a later setter fires. IsEnabled and TokenSource are left
        /// as they are.
        /// </summary>
        internal void ClearViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ClearViewModel", "Begin");

            p_Progress = 0;
            p_ProgressMax = 0;
            p_ProgressMessage = SataLiteResources.ProgressBar.Initialization;
            p_AdditionalMessage = string.Empty;
            IsCancelled = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ClearViewModel", "Finish");
        }

        /// <summary>
        /// Converts the new count into a whole percentage. With ProgressMax 200, Progress 50 and an
        /// increment of 25, it computes 75/200*100 = 37.5, and Convert.ToInt32 rounds half to even,
        /// giving 38. With ProgressMax 0 the division yields Infinity, or NaN when Progress is also
        /// 0, and both become 0.
        /// </summary>
        internal void IncrementProgressCounter(int incrementClicks)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "IncrementProgressCounter", "Begin");

            // Goes through the setter so Progress notifications fire before the message is
            // rebuilt.
            this.Progress += incrementClicks;

            var progress = Convert.ToSingle(p_Progress);
            var total = Convert.ToSingle(p_ProgressMax);
            var progressPercentage = ((progress / total) * 100.0f);
            var percentages = (float.IsNaN(progressPercentage) || float.IsInfinity(progressPercentage)) ? 0 : Convert.ToInt32(progressPercentage);

            this.ProgressMessage = string.Format(m_ProgressMessageTemplate, percentages);

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "IncrementProgressCounter", "Finish");
        }

        internal void ShowCancellationMessage()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ShowCancellationMessage", "Begin");

            this.ProgressMessage = m_CancellationMessage;

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ShowCancellationMessage", "Finish");
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The resource strings are read before ClearViewModel so the reset message is available.
        /// IsEnabled is set last so Content becomes "Cancel" and its notifications are raised.
        /// </summary>
        private void Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "Initialize", "Begin");

            m_ProgressMessageTemplate = SataLiteResources.ProgressBar.MessageTemplate;
            m_CancellationMessage = SataLiteResources.ProgressBar.CancellationMessage;

            // No can-execute predicate is passed, so the command never reports itself disabled;
            // IsEnabled is the only state exposed for that.
            this.CancelCommand = new DelegateCommand(this.Cancel);

            this.ClearViewModel();

            this.IsEnabled = true;

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "Initialize", "Finish");
        }

        private void Cancel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "Cancel", "Begin");

            // Runs first, so the caption reads "Canceling" before the token is signalled.
            this.IsEnabled = false;

            if (this.TokenSource != null)
            {
                this.TokenSource.Cancel();
                this.IsCancelled = true;
            }

            // Shown even when no TokenSource was assigned, in which case IsCancelled stays false.
            this.ShowCancellationMessage();

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "Cancel", "Finish");
        }

        /// <summary>
        /// Dispatcher.Invoke on the dispatcher's own thread runs the delegate inline, so the
        /// property is set before this method returns.
        /// </summary>
        private void ChangeProgressMessage(string message)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ChangeProgressMessage", "Begin");

            // Dispatcher.CurrentDispatcher is the dispatcher of the thread running this handler,
            // which is the UI thread.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                ProgressMessage = message;
            });

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "ChangeProgressMessage", "Finish");
        }

        /// <summary>
        /// Unlike IncrementProgressCounter, this reports counts rather than a percentage. For
        /// example, step 1 on Progress 4 with ProgressMax 10 formats WorkCompleted with 5 and 10.
        /// </summary>
        private void IncrementProgress(int step)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "IncrementProgress", "Begin");

            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                Progress += step;
                ProgressMessage = string.Format(SataLiteResources.ProgressBar.WorkCompleted, Progress, ProgressMax);
            });

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "IncrementProgress", "Finish");
        }

        /// <summary>
        /// Replaces the extra info line, raising AdditionalMessage notifications through the
        /// setter.
        /// </summary>
        private void SetAdditionalInfo(string info)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "SetAdditionalInfo", "Begin");

            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                AdditionalMessage = info;
            });

            LoggerLibrary.ActionLogger.GetInstance.Log("ProgressBar", "ProgressDialogViewModel", "SetAdditionalInfo", "Finish");
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Null until Initialize loads it; the percentage is passed to it as format argument 0.
        /// </summary>
        private string m_ProgressMessageTemplate = null;

        private string m_CancellationMessage = null;

        #endregion

        #region ~

        /// <summary>
        /// Runs only once the object is unreachable, which the weak subscriptions allow.
        /// Unsubscribing by the same method groups matches the handlers registered in the
        /// constructor.
        /// </summary>
        ~ProgressDialogViewModel()
        {
            if (_eventAggregator != null)
            {
                _eventAggregator.GetEvent<global::ProgressBar.Events.ChangeProgressMessageEvent>().Unsubscribe(ChangeProgressMessage);
                _eventAggregator.GetEvent<global::ProgressBar.Events.IncrementProgressEvent>().Unsubscribe(IncrementProgress);
                _eventAggregator.GetEvent<global::ProgressBar.Events.AdditionalInfoChangedEvent>().Unsubscribe(SetAdditionalInfo);
            }
            PropertyChanging = null;
        } 
        #endregion

        #region Other private members

        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Read-only access to the aggregator given to the constructor, which is never null once
        /// construction succeeds.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }
        } 
        #endregion
    }
}
