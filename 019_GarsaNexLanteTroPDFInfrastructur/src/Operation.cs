using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    ///  Represents a Menu item for Sequence, title or unordered list
    /// </summary>
    public class Operation
    {
        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public ICommand Command { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public Key Key { get; set; }
        /// <summary>
        /// Gets or sets the modifiers.
        /// </summary>
        /// <value>
        /// The modifiers.
        /// </value>
        public ModifierKeys Modifiers { get; set; }
        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>
        /// The command parameter.
        /// </value>
        public object CommandParameter { get; set; }
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public ImageSource Image { get; set; }
        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public List<Operation> Children { get; private set; }
        /// <summary>
        /// Gets or sets the is checked.
        /// </summary>
        /// <value>
        /// The is checked.
        /// </value>
        public bool? IsChecked { get; set; }
        /// <summary>
        /// Gets or sets the access key.
        /// </summary>
        /// <value>
        /// The access key.
        /// </value>
        public string AccessKey { get; set; }
        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        public string ToolTip { get; set; }
        /// <summary>
        /// Gets or sets the shortcut.
        /// </summary>
        /// <value>
        /// The shortcut.
        /// </value>
        public string Shortcut { get; set; }
        /// <summary>
        /// Gets the operation key binding.
        /// </summary>
        /// <value>
        /// The operation key binding.
        /// </value>
        public KeyBinding OperationKeyBinding
        {
            get
            {
                // With no Key set, no binding is produced and callers receive null.
                KeyBinding retUnit = null;
                if (Key != Key.None)
                {
                    retUnit = new KeyBinding();
                    retUnit.Command = Command;
                    retUnit.CommandParameter = CommandParameter;
                    retUnit.Key = Key;
                    // When the modifier is None it is left unset, so a new KeyBinding keeps its
                    // default modifiers.
                    if (Modifiers != ModifierKeys.None)
                    {
                        retUnit.Modifiers = Modifiers;
                    }
                }
                return retUnit;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Operation"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public Operation(string item)
        {
            // Key starts as None, so OperationKeyBinding stays null until a key is assigned.
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Operation", "Begin");
            Text = item;
            Children = new List<Operation>();
            Key = Key.None;
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Operation", "Finish");
        }

        /// <summary>
        /// Adds the specified child operation to the current operation.
        /// </summary>
        /// <param name="childOperation">The child operation.</param>
        public void Add(Operation childOperation)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Add", "Begin");
            // Duplicate children are ignored. Contains uses Operation's reference equality unless
            // Equals is overridden.
            if (!Children.Contains(childOperation))
            {
                Children.Add(childOperation);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Add", "Finish");
        }

        /// <summary>
        /// Removes the specified child operation from the current operation.
        /// </summary>
        /// <param name="childOperation">The child operation.</param>
        /// <returns></returns>
        public bool Remove(Operation childOperation)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Remove", "Begin");
            bool _wasRemoved = false;
            // The Contains check is redundant with List.Remove, which already returns false when
            // the item is absent.
            if (Children.Contains(childOperation))
            {
                _wasRemoved = Children.Remove(childOperation);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "Operation", "Remove", "Finish");
            return _wasRemoved;
        }
    }
}
