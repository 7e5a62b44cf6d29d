// Replaces Prism 4's commands (Microsoft.Practices.Prism.Commands): DelegateCommand and DelegateCommand<T> run
// their actions and answer CanExecute; CommandBehaviorBase<T> runs a command on behalf of a control.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly Action<object> executeMethod;
        private readonly Func<object, bool> canExecuteMethod;

        protected DelegateCommandBase(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Handlers are held strongly here, whereas Prism 4 keeps only weak references to
        /// CanExecuteChanged handlers.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        protected bool CanExecute(object parameter) => canExecuteMethod == null || canExecuteMethod(parameter);

        protected void Execute(object parameter) => executeMethod(parameter);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        void ICommand.Execute(object parameter) => Execute(parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, null) { }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : o => canExecuteMethod())
        {
            if (executeMethod == null) throw new ArgumentNullException(nameof(executeMethod));
        }

        public void Execute() => Execute(null);

        public bool CanExecute() => CanExecute(null);
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null) { }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod((T)o), canExecuteMethod == null ? (Func<object, bool>)null : o => canExecuteMethod((T)o))
        {
            if (executeMethod == null) throw new ArgumentNullException(nameof(executeMethod));
        }

        public void Execute(T parameter) => base.Execute(parameter);

        public bool CanExecute(T parameter) => base.CanExecute(parameter);
    }

    /// <summary>Base of behaviours that run <see cref="Command"/> when their control asks.</summary>
    public class CommandBehaviorBase<T> where T : class
    {
        private readonly WeakReference targetObject;

        public CommandBehaviorBase(T targetObject)
        {
            this.targetObject = new WeakReference(targetObject);
        }

        /// <summary>
        /// Setting a command here does not hook its CanExecuteChanged or touch the control's
        /// IsEnabled, unlike Prism, whose behaviour keeps the target's enabled state in step with
        /// CanExecute.
        /// </summary>
        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        protected T TargetObject => targetObject.Target as T;

        protected virtual void ExecuteCommand()
        {
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }
}
