// Replaces System.Windows.Interactivity's triggers and actions: TriggerBase runs its Actions, EventTrigger
// does so when the named event of its source (SourceObject, else the element it is attached to) fires, and
// TriggerAction<T> is the base of actions. They are Freezables so that bindings in XAML reach the DataContext.
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>Attaches its items to the collection's owner, including items added afterwards (as XAML does).</summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T> where T : DependencyObject, IAttachedObject
    {
        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (T item in this) item.Attach(dependencyObject);
        }

        public void Detach()
        {
            foreach (T item in this) item.Detach();
            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject == null) return;
            if (e.OldItems != null) foreach (T item in e.OldItems) item.Detach();
            if (e.NewItems != null) foreach (T item in e.NewItems) item.Attach(AssociatedObject);
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase> { }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction> { }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        protected TriggerBase()
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected DependencyObject AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        /// <summary>
        /// Attaching to another element simply rebinds in this stub, whereas
        /// System.Windows.Interactivity throws InvalidOperationException when a trigger is already
        /// attached elsewhere.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            Actions.Detach();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions) action.CallInvoke(parameter);
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class EventTrigger : TriggerBase
    {
        /// <summary>
        /// EventName defaults to null in this stub, so nothing is hooked until it is set, unlike
        /// the library's EventTrigger, which defaults to Loaded.
        /// </summary>
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register("SourceObject", typeof(object), typeof(EventTrigger), new PropertyMetadata(null, OnSourceChanged));

        private static readonly MethodInfo OnEventMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private object source;
        private EventInfo hookedEvent;
        private Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public object SourceObject
        {
            get => GetValue(SourceObjectProperty);
            set => SetValue(SourceObjectProperty, value);
        }

        protected virtual string GetEventName() => EventName;

        protected override void OnAttached() => Hook();

        protected override void OnDetaching() => Unhook();

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject != null) trigger.Hook();
        }

        // Any CLR event, routed events included, whose handler takes (object, EventArgs-derived).
        private void Hook()
        {
            Unhook();
            source = SourceObject ?? AssociatedObject;
            string name = GetEventName();
            hookedEvent = source == null || string.IsNullOrEmpty(name) ? null : source.GetType().GetEvent(name);
            if (hookedEvent == null) return;
            handler = Delegate.CreateDelegate(hookedEvent.EventHandlerType, this, OnEventMethod);
            hookedEvent.AddEventHandler(source, handler);
        }

        private void Unhook()
        {
            hookedEvent?.RemoveEventHandler(source, handler);
            hookedEvent = null;
        }

        private void OnEvent(object sender, EventArgs e) => InvokeActions(e);
    }

    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        protected DependencyObject AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        public void Attach(DependencyObject dependencyObject) => AssociatedObject = dependencyObject;

        public void Detach() => AssociatedObject = null;

        /// <summary>
        /// This stub always invokes, whereas the library's TriggerAction skips Invoke while its
        /// IsEnabled property is false.
        /// </summary>
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
